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
            using (MainBoard mainBoard = new MainBoard())
            {
                IniFile language = new IniFile("Globalization/" + Program.GetSelectedIniFile(), "MainBoard");
                Assert.True(Program.IsStarted);
                Assert.Equal(new IniFile().ReadValue("CarCaption"), Priv.Get<PlayerHeader>(mainBoard, "playerHeader1").TitleString);
                Assert.Equal(language.ReadValue("vbtn_OpenVideos"), Priv.Get<ToolTip>(mainBoard, "toolTip1").GetToolTip(Priv.Get<Button>(mainBoard, "vbtn_OpenVideos")));
                Assert.Equal(language.ReadValue("menu_Chart"), Priv.Get<ToolStripMenuItem>(mainBoard, "menu_Chart").Text);
                Assert.NotEqual("", language.ReadValue("menu_Chart"));
            }
        }
    }
}
