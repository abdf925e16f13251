/*
 * Checks that the main window starts with the caption and texts from its ini files, and that the
 * header's close button closes the window.
 */
using System;
using System.Windows.Forms;
using Implementation;
using VehicleVideoPlayer;
using Xunit;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void MainBoardStartsWithItsLanguageTextsAndCaption()
        {
            using (MainBoard mainBoard = Ui.NewMainBoard())
            {
                // The language file is the one Program selects under Globalization, read from its
                // MainBoard section.
                IniFile language = new IniFile("Globalization/" + Program.GetSelectedIniFile(), "MainBoard");
                Assert.True(Program.IsStarted);
                Assert.Equal(new IniFile().ReadValue("CarCaption"), Priv.Get<PlayerHeader>(mainBoard, "playerHeader1").TitleString);
                Assert.Equal(language.ReadValue("vbtn_OpenVideos"), Priv.Get<ToolTip>(mainBoard, "toolTip1").GetToolTip(Priv.Get<Button>(mainBoard, "vbtn_OpenVideos")));
                Assert.Equal(language.ReadValue("menu_Chart"), Priv.Get<ToolStripMenuItem>(mainBoard, "menu_Chart").Text);
                // Guards against an empty value, which would let the menu text check pass on two
                // empty strings.
                Assert.NotEqual("", language.ReadValue("menu_Chart"));
            }
        }
    
        [Fact]
        public void HeaderCloseButtonClosesTheMainWindow()
        {
            MainBoard mainBoard = Ui.NewMainBoard();
            mainBoard.Show();
            ((Button)Priv.Get<PlayerHeader>(mainBoard, "playerHeader1").Controls["btn_Close"]).PerformClick();
            // Pumps for about 200 ms so the close is processed, then expects the window disposed,
            // which is why this test has no finally.
            Ui.PumpUntil(() => false, 200);
            Assert.True(mainBoard.IsDisposed);
        }
    }
}
