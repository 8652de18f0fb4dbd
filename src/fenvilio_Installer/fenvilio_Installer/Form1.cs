/*
 * Runs a four-page Windows Forms wizard that installs, repairs or removes the program for the
 * current user. Page 0 offers repair or uninstall, page 1 takes the folder and options, page 2
 * shows agreements fetched from the web, and page 3 shows progress. Start runs Install or
 * Uninstall on the BackgroundWorker. Each job reports percentages tagged with the progress bar to
 * move, and returns a Language.Data code that becomes a message box, except in modes 1 and 3,
 * before the form closes. The install folder and language are kept under a current-user registry
 * key that later runs and Uninstall read back.
 */
using IWshRuntimeLibrary;
using Microsoft.Win32;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Windows.Forms;
using static norbeZo.Language.Data;

namespace norbeZo
{
    public class Form1 : Form
    {
        internal const string keyPath = @"SOFTWARE\fenvilio.net";
        internal const string runPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Run";
        internal static readonly string shortcutPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "fenvilio.net.lnk");
        /// <summary>
        /// Indexed 0 to 3 by Add's page argument; all are docked to fill the form, and ShowPage
        /// leaves exactly one of them visible.
        /// </summary>
        internal readonly Panel[] pages = { new Panel(), new Panel(), new Panel(), new Panel() };
        internal readonly TextBox folderBox = new TextBox();
        internal readonly CheckBox shortcutBox, startBox;
        internal readonly TextBox userBox, privacyBox;
        internal readonly Button repairButton, nextButton;
        private readonly Label downloadLabel, installLabel;
        private readonly ProgressBar downloadBar = new ProgressBar(), installBar = new ProgressBar();
        /// <summary>
        /// ReportProgress throws unless WorkerReportsProgress is set, and both Install and
        /// Uninstall report progress.
        /// </summary>
        private readonly BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true };
        private readonly Language language;
        /// <summary>
        /// 1 and 3 install at once with no wizard pages or result message, and 3 also skips the
        /// registry, shortcut and Run entry; 2 opens page 0, and any other value opens page 1.
        /// </summary>
        private readonly int mode;

        public Form1(int mode, Lang lan)
        {
            this.mode = mode;
            if (lan == Lang.Null)
            {
                // When no language is passed, Turkish is chosen only for a "tr" UI culture, and
                // English for every other culture.
                lan = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "tr" ? Lang.TR : Lang.EN;
            }
            language = new Language(lan);
            Text = getString(TITLE);
            ClientSize = new Size(480, 330);
            foreach (Panel page in pages)
            {
                page.Dock = DockStyle.Fill;
                Controls.Add(page);
            }

            repairButton = Add(0, new Button { Text = getString(repair) }, 20, 20, 120, 30);
            repairButton.Click += (s, e) => ShowPage(1);
            Add(0, new Label { Text = getString(repairDesc) }, 150, 27, 310);
            Add(0, new Button { Text = getString(uninstall) }, 20, 70, 120, 30).Click += (s, e) =>
            {
                downloadLabel.Text = getString(uninstallStatus);
                // Uninstall reuses the download label and bar for its own progress, so the second
                // label and bar are hidden.
                installLabel.Visible = installBar.Visible = false;
                Start(Uninstall);
            };
            Add(0, new Label { Text = getString(uninstallDesc) }, 150, 77, 310);

            Add(1, new Label { Text = getString(FolderPath) }, 20, 23, 90);
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath))
            {
                // A path recorded by an earlier install is preferred, so a repair reinstalls into
                // the same folder; otherwise it defaults to a subfolder of the local application
                // data folder.
                folderBox.Text = (string)key?.GetValue("path") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "fenvilio.net");
            }
            Add(1, folderBox, 110, 20, 230);
            Add(1, new Button { Text = getString(SelectFolder) }, 350, 18, 110, 27).Click += (s, e) =>
            {
                using (FolderBrowserDialog dialog = new FolderBrowserDialog())
                {
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        // The subfolder name is appended to the chosen folder, e.g. D:\Apps
                        // becomes D:\Apps\fenvilio.net, so the files get their own directory.
                        folderBox.Text = Path.Combine(dialog.SelectedPath, "fenvilio.net");
                    }
                }
            };
            shortcutBox = Add(1, new CheckBox { Text = getString(desktopShortcut), Checked = true }, 20, 60, 300);
            startBox = Add(1, new CheckBox { Text = getString(startWithWindows), Checked = true }, 20, 90, 300);
            nextButton = Add(1, new Button { Text = getString(Next) }, 340, 280, 120, 30);
            nextButton.Click += (s, e) => ShowAgreements();

            userBox = AddAgreement(userAgreement, 10);
            privacyBox = AddAgreement(privacyAgreement, 138);
            Add(2, new Button { Text = getString(acceptAndSetup) }, 300, 280, 160, 30).Click += (s, e) => StartInstall();

            downloadLabel = Add(3, new Label { Text = getString(downloadStatus) }, 20, 40, 440);
            Add(3, downloadBar, 20, 65, 440);
            installLabel = Add(3, new Label { Text = getString(installStatus) }, 20, 110, 440);
            Add(3, installBar, 20, 135, 440);

            // UserState carries the ProgressBar to move, which lets one handler serve both the
            // download bar and the extract bar.
            worker.ProgressChanged += (s, e) => ((ProgressBar)e.UserState).Value = e.ProgressPercentage;
            worker.RunWorkerCompleted += (s, e) =>
            {
                if (mode != 1 && mode != 3)
                {
                    // The job's Language.Data result comes back through e.Result and picks the
                    // message text, e.g. installSuccess or connError.
                    MessageBox.Show(getString((Language.Data)e.Result), getString(TITLE));
                }
                Close();
            };
            if (mode == 1 || mode == 3)
            {
                // Deferring the install to Load means the form and its progress page exist before
                // the worker begins.
                Load += (s, e) => StartInstall();
            }
            else
            {
                ShowPage(mode == 2 ? 0 : 1);
            }
        }

        private string getString(Language.Data d)
        {
            return language.getString(d);
        }

        /// <summary>
        /// Places the control on the given page and returns it with its own type, so callers can
        /// keep a typed reference; the height defaults to one text line.
        /// </summary>
        private T Add<T>(int page, T control, int x, int y, int width, int height = 23) where T : Control
        {
            control.SetBounds(x, y, width, height);
            pages[page].Controls.Add(control);
            return control;
        }

        private TextBox AddAgreement(Language.Data title, int y)
        {
            Add(2, new Label { Text = getString(title) }, 20, y, 440);
            // Each agreement is a 23-pixel label above a 95-pixel read-only box. With y at 10 and
            // 138, the boxes end at 128 and 256, above the buttons at 280.
            return Add(2, new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical }, 20, y + 23, 440, 95);
        }

        private void ShowPage(int page)
        {
            for (int i = 0; i < pages.Length; i++)
            {
                pages[i].Visible = i == page;
            }
        }

        private void ShowAgreements()
        {
            try
            {
                using (WebClient client = new WebClient { Encoding = Encoding.UTF8 })
                {
                    // Both agreement addresses come from the language strings. A WebException
                    // keeps the wizard on page 1 and shows connError instead.
                    userBox.Text = client.DownloadString(getString(userAgreementBody));
                    privacyBox.Text = client.DownloadString(getString(privacyAgreementBody));
                }
                ShowPage(2);
            }
            catch (WebException)
            {
                MessageBox.Show(getString(connError), getString(TITLE));
            }
        }

        private void StartInstall()
        {
            // The control values are read here on the UI thread, so the background job only
            // receives plain copies.
            string folder = folderBox.Text;
            bool shortcut = shortcutBox.Checked, start = startBox.Checked;
            Start(() => Install(folder, shortcut, start));
        }

        private void Start(Func<Language.Data> job)
        {
            ShowPage(3);
            // The job's return value becomes e.Result, which RunWorkerCompleted turns into the
            // closing message.
            worker.DoWork += (s, e) => e.Result = job();
            worker.RunWorkerAsync();
        }

        internal Language.Data Install(string folder, bool shortcut, bool start)
        {
            try
            {
                // The archive is downloaded to a new temporary file and deleted once it has been
                // extracted.
                string zip = Path.GetTempFileName();
                using (WebResponse response = WebRequest.Create("http://fenvilio.example/fenvilio.zip").GetResponse())
                using (Stream input = response.GetResponseStream(), output = File.Create(zip))
                {
                    byte[] buffer = new byte[8192];
                    long done = 0;
                    for (int n; (n = input.Read(buffer, 0, buffer.Length)) > 0;)
                    {
                        output.Write(buffer, 0, n);
                        done += n;
                        // The percentage is bytes so far over the response length, e.g. 8192 of
                        // 40960 bytes gives 20.
                        worker.ReportProgress((int)(done * 100 / response.ContentLength), downloadBar);
                    }
                }
                using (ZipArchive archive = ZipFile.OpenRead(zip))
                {
                    int done = 0;
                    foreach (ZipArchiveEntry entry in archive.Entries)
                    {
                        string target = Path.Combine(folder, entry.FullName);
                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        // An entry with an empty Name is a directory, so it only gets the
                        // CreateDirectory above; a file entry overwrites any existing file.
                        if (entry.Name != "")
                        {
                            entry.ExtractToFile(target, true);
                        }
                        // Progress counts entries rather than bytes, e.g. with 4 entries it
                        // reports 25, 50, 75 and 100.
                        worker.ReportProgress(++done * 100 / archive.Entries.Count, installBar);
                    }
                }
                File.Delete(zip);
                // Mode 3 only refreshes the files in the folder; the registry values, the shortcut
                // and the Run entry are left as they are.
                if (mode != 3)
                {
                    string exe = Path.Combine(folder, "fenvilio.exe");
                    using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyPath))
                    {
                        // The language is stored by its enum name, e.g. "TR".
                        key.SetValue("lang", language.language.ToString());
                        key.SetValue("path", folder);
                    }
                    if (shortcut)
                    {
                        IWshShortcut link = (IWshShortcut)new WshShell().CreateShortcut(shortcutPath);
                        link.TargetPath = exe;
                        link.WorkingDirectory = folder;
                        link.Description = getString(TITLE);
                        link.Save();
                    }
                    if (start)
                    {
                        using (RegistryKey run = Registry.CurrentUser.CreateSubKey(runPath))
                        {
                            run.SetValue("fenvilio.net", exe);
                        }
                    }
                }
                return installSuccess;
            }
            catch (WebException)
            {
                return connError;
            }
            catch (Exception)
            {
                return setupError;
            }
        }

        internal Language.Data Uninstall()
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(keyPath))
                {
                    // If the key is absent, key is null, and the resulting exception is caught
                    // below and turned into uninstallError.
                    Directory.Delete((string)key.GetValue("path"), true);
                }
                worker.ReportProgress(25, downloadBar);
                File.Delete(shortcutPath);
                worker.ReportProgress(50, downloadBar);
                using (RegistryKey run = Registry.CurrentUser.OpenSubKey(runPath, true))
                {
                    // Passing false makes a missing Run value a no-op rather than an error, and
                    // the null check covers an absent Run key.
                    run?.DeleteValue("fenvilio.net", false);
                }
                worker.ReportProgress(75, downloadBar);
                Registry.CurrentUser.DeleteSubKeyTree(keyPath);
                worker.ReportProgress(100, downloadBar);
                return uninstallSuccess;
            }
            catch (Exception)
            {
                return uninstallError;
            }
        }
    }
}
