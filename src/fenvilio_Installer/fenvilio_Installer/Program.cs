/*
 * Chooses a start-up mode and language, then runs the main form with both. If the per-user
 * registry key exists, mode becomes 2 and its "lang" value selects TR or EN. Command-line flags
 * then override mode, with --silent giving 1 and --update giving 3, and the last matching flag
 * wins. With neither key nor flags, mode stays 0 and language stays Null.
 */
using Microsoft.Win32;
using System;
using System.Windows.Forms;

namespace norbeZo
{
    public enum Lang { TR, EN, Null}
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            int mode = 0;
            Lang lan = Lang.Null;

            RegistryKey thisKey = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\fenvilio.net");
            if(thisKey != null)            
            {
                if((string)thisKey.GetValue("lang") == "TR")
                {
                    lan = Lang.TR;
                }
                else if((string)thisKey.GetValue("lang") == "EN")
                {
                    lan = Lang.EN;
                }
                // Mode 2 is set whenever the key exists, even if "lang" is missing or
                // unrecognized.
                mode = 2;
                thisKey.Close();
            }

            if (args.Length != 0)
            {
                foreach (String arg in args)
                {
                    if (arg == "--silent")
                    {
                        mode = 1;
                    }
                    else if (arg == "--update")
                    {
                        mode = 3;
                    }
                }
            }
            Application.Run(new Form1(mode, lan));
        }
    }
}
