/*
 * Tests the format window, opened either from the main window or on its own, against a temporary
 * card folder. Every expected title and message is read from the FormatDisk section of the
 * selected language file, so the tests hold in whichever language is chosen. PickCard adds the
 * card folder as the only drive and selects it.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Implementation;
using VehicleVideoPlayer;
using Xunit;

namespace Tests
{
    public class FormatTests
    {
        private static readonly IniFile Language = new IniFile("Globalization/" + Program.GetSelectedIniFile(), "FormatDisk");

        /// <summary>
        /// The card gets two top-level entries, a DCIM folder and readme.txt, which the No test
        /// counts later.
        /// </summary>
        private static string MakeCard()
        {
            string card = Path.Combine(Path.GetTempPath(), "format-card-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(card, "DCIM", "CAMA"));
            File.WriteAllText(Path.Combine(card, "DCIM", "CAMA", "0101A.avi"), "a");
            File.WriteAllText(Path.Combine(card, "readme.txt"), "b");
            return card;
        }

        private static void PickCard(FormatDisk form, string card)
        {
            ComboBox drivers = Priv.Get<ComboBox>(form, "cb_Driver");
            drivers.Items.Add(card);
            drivers.SelectedIndex = 0;
        }

        [Fact]
        public void FormatFromMainBoardEmptiesTheCardOnYes()
        {
            string card = MakeCard();
            using (MainBoard mainBoard = Ui.NewMainBoard())
            {
                Priv.Call(mainBoard, "vbtn_Format_Click", mainBoard, EventArgs.Empty);
                FormatDisk form = Priv.Get<FormatDisk>(mainBoard, "_FormatDisk");
                Assert.True(form.Visible);
                Assert.Equal(Language.ReadValue("formatDiskTitle"), form.Text);
                PickCard(form, card);

                // Answering Yes to the confirmation lets the format run, which then shows a second
                // message.
                var texts = Ui.AnswerMessageBoxes(DialogResult.Yes, () => Priv.Get<Button>(form, "btn_Format").PerformClick());

                Assert.Equal(new[] { Language.ReadValue("msg_Confirm"), Language.ReadValue("msg_Done") }, texts);
                Assert.NotEqual("", texts[0]);
                Assert.True(Directory.Exists(card));
                // Formatting removes everything inside the card folder but keeps the folder
                // itself.
                Assert.Empty(Directory.GetFileSystemEntries(card));
                form.Close();
            }
            Directory.Delete(card, true);
        }

        [Fact]
        public void NoLeavesTheCardAndNoCardChosenSaysSo()
        {
            string card = MakeCard();
            using (FormatDisk form = new FormatDisk())
            {
                form.Show();
                Button format = Priv.Get<Button>(form, "btn_Format");
                // Without a chosen drive, only the no-driver message appears.
                Assert.Equal(new[] { Language.ReadValue("msg_NoDriver") }, Ui.AnswerMessageBoxes(DialogResult.OK, () => format.PerformClick()));

                PickCard(form, card);
                Assert.Equal(new[] { Language.ReadValue("msg_Confirm") }, Ui.AnswerMessageBoxes(DialogResult.No, () => format.PerformClick()));
                // No stops after the confirmation, so both top-level entries and the clip remain.
                Assert.Equal(2, Directory.GetFileSystemEntries(card).Length);
                Assert.True(File.Exists(Path.Combine(card, "DCIM", "CAMA", "0101A.avi")));
            }
            Directory.Delete(card, true);
        }
    }
}
