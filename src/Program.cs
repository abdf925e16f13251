using System;
using System.Windows.Forms;

namespace VehicleVideoPlayer
{
    public static class Program
    {
        /// <summary>
        /// The loading window, created and shown by MainBoard's constructor on a pool thread.
        /// </summary>
        public static LoadingForm LoadingFrm;

        /// <summary>
        /// Set by MainBoard once its constructor is done; the loading window then closes itself.
        /// </summary>
        public static volatile bool IsStarted = false;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainBoard());
        }

        /// <summary>
        /// The name of the language file under Globalization/ chosen in the settings file.
        /// </summary>
        public static string GetSelectedIniFile()
        {
            return new Implementation.IniFile().ReadValue("Language");
        }
    }
}
