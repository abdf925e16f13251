/*
 * Checks the settings window that the main window opens, and the IniFile writer beneath it. The
 * first test saves the language, car caption and backup folder through the Save button. It then
 * reads them back from the settings file, from the main window's menu and header, and from a
 * backup window opened afterwards. The settings file's previous text is written back in finally.
 * The second test works on a temporary file to show how WriteValue edits sections.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Implementation;
using VehicleVideoPlayer;
using Xunit;

namespace Tests
{
    public class ConfigurationTests
    {
        private static readonly string SettingsPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, IniFile.SettingsFile);

        [Fact]
        public void SaveWritesTheSettingsAndAppliesThemToTheMainWindow()
        {
            string saved = File.ReadAllText(SettingsPath);
            string folder = Path.GetTempPath();
            try
            {
                using (MainBoard mainBoard = Ui.NewMainBoard())
                {
                    mainBoard.Show();
                    Priv.Call(mainBoard, "vbtn_Configure_Click", mainBoard, EventArgs.Empty);
                    Configuration configuration = Priv.Get<Configuration>(mainBoard, "_Configuration");
                    Priv.Get<ComboBox>(configuration, "cb_Language").SelectedItem = "English.ini";
                    Priv.Get<TextBox>(configuration, "txt_CarCaption").Text = "Car 42";
                    Priv.Get<TextBox>(configuration, "txt_BackupDir").Text = folder;
                    Priv.Get<Button>(configuration, "btn_Save").PerformClick();

                    // Chart(&T) and Save show that the English language file was applied to both
                    // windows when saving.
                    Assert.Equal("Chart(&T)", Priv.Get<ToolStripMenuItem>(mainBoard, "menu_Chart").Text);
                    Assert.Equal("Save", Priv.Get<Button>(configuration, "btn_Save").Text);
                    Assert.Equal("Car 42", Priv.Get<PlayerHeader>(mainBoard, "playerHeader1").TitleString);
                    IniFile settings = new IniFile();
                    // A default IniFile must see the three values just saved.
                    Assert.Equal(new[] { "English.ini", "Car 42", folder }, new[] { "Language", "CarCaption", "BackupDir" }.Select(settings.ReadValue));

                    Priv.Call(mainBoard, "vbtn_Backup_Click", mainBoard, EventArgs.Empty);
                    // A backup window opened after saving starts with the saved folder.
                    Assert.Equal(folder, Priv.Get<TextBox>(Priv.Get<BackupMedias>(mainBoard, "_BackupMedias"), "txt_BackupDir").Text);
                    Priv.Get<BackupMedias>(mainBoard, "_BackupMedias").Close();
                }
            }
            finally
            {
                File.WriteAllText(SettingsPath, saved);
            }
        }

        [Fact]
        public void WriteValueReplacesOrAddsTheKeyAndKeepsTheRest()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, "[Other]\nKey=other\n\n[Settings]\n; note\nKey=old\n\n[Last]\nKey=last\n");
            try
            {
                IniFile ini = new IniFile(path, "Settings");
                ini.WriteValue("key", "new");
                ini.WriteValue("Added", "yes");
                new IniFile(path, "Missing").WriteValue("Key", "made");

                // Key names match regardless of case and take the case just written. A new key
                // goes after the section's last line, before its blank line. The comment and the
                // other sections stay as they were. A missing section is appended at the end with
                // no blank line before it.
                Assert.Equal("[Other]\nKey=other\n\n[Settings]\n; note\nkey=new\nAdded=yes\n\n[Last]\nKey=last\n[Missing]\nKey=made\n", File.ReadAllText(path));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
