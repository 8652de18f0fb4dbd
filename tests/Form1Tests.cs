/*
 * Tests Form1 in two ways: in-process through its internal members, and as a separate mono process
 * that gets its own HOME and a Turkish LANG. For the separate process, results are checked in
 * files and in Mono's file-based registry under that HOME. The in-process tests share one temp
 * folder and the real current-user key, and clean up through Uninstall or DeleteSubKeyTree.
 */
using Microsoft.Win32;
using norbeZo;
using System.Diagnostics;
using System.IO;
using Xunit;

public class Form1Tests
{
    private static readonly string folder = Path.Combine(Path.GetTempPath(), "fenvilio test");
    private static readonly string exe = Path.Combine(folder, "fenvilio.exe");

    [Fact]
    public void InstallWizardInTurkish()
    {
        using (Form1 form = new Form1(0, Lang.TR))
        {
            form.Show();
            // Clicking Next downloads both agreement texts into the boxes, so this assertion needs
            // network access.
            form.nextButton.PerformClick();
            Assert.Contains("Kullanıcı", form.userBox.Text);
            Assert.Equal(Language.Data.installSuccess, form.Install(folder, true, true));
            Assert.Equal("TR", Value(Form1.keyPath, "lang"));
            Assert.Equal(folder, Value(Form1.keyPath, "path"));
            Assert.Equal(exe, Value(Form1.runPath, "fenvilio.net"));
            Assert.True(File.Exists(Path.Combine(folder, "readme.txt")));
            Assert.StartsWith(exe, File.ReadAllText(Form1.shortcutPath));
            // Uninstall removes the folder, shortcut, Run value and key so that later tests start
            // clean.
            form.Uninstall();
        }
    }

    [Fact]
    public void UninstallerRemovesAll()
    {
        using (Form1 form = new Form1(2, Lang.EN))
        {
            form.Install(folder, true, true);
            Assert.Equal(Language.Data.uninstallSuccess, form.Uninstall());
        }
        Assert.False(Directory.Exists(folder) || File.Exists(Form1.shortcutPath));
        // Through the ?? both lookups must come back null: the Run value and the whole key.
        Assert.Null(Value(Form1.runPath, "fenvilio.net") ?? Registry.CurrentUser.OpenSubKey(Form1.keyPath));
    }

    [Fact]
    public void RepairOpensRecordedFolder()
    {
        // The path is recorded before construction because the constructor reads it into
        // folderBox.
        Registry.CurrentUser.CreateSubKey(Form1.keyPath).SetValue("path", folder);
        using (Form1 form = new Form1(2, Lang.EN))
        {
            form.Show();
            form.repairButton.PerformClick();
            Assert.True(form.pages[1].Visible);
            Assert.Equal(folder, form.folderBox.Text);
        }
        Registry.CurrentUser.DeleteSubKeyTree(Form1.keyPath);
    }

    [Fact]
    public void SilentInstallRecordsSystemLanguage()
    {
        string home = Run("--silent");
        // Mono keeps registry values in values.xml under HOME, so the language stored from LANG
        // appears as >TR<.
        Assert.Contains(">TR<", File.ReadAllText(home + "/.mono/registry/CurrentUser/software/fenvilio.net/values.xml"));
        Assert.True(File.Exists(home + "/Desktop/fenvilio.net.lnk"));
        Assert.True(File.Exists(home + "/.local/share/fenvilio.net/fenvilio.exe"));
    }

    [Fact]
    public void UpdateRestoresFilesOnly()
    {
        string home = Run("--silent"), readme = home + "/.local/share/fenvilio.net/readme.txt";
        File.WriteAllText(readme, "changed");
        File.Delete(home + "/Desktop/fenvilio.net.lnk");
        // Passing the same HOME makes the update run against the install done above.
        Run("--update", home);
        // The update is expected to restore the archive's readme but not recreate the deleted
        // shortcut.
        Assert.Equal("fenvilio.net\n", File.ReadAllText(readme));
        Assert.False(File.Exists(home + "/Desktop/fenvilio.net.lnk"));
    }

    private static object Value(string key, string name)
    {
        return Registry.GetValue(@"HKEY_CURRENT_USER\" + key, name, null);
    }

    private static string Run(string argument, string home = null)
    {
        // Without a given home, each run gets a fresh random directory, so runs stay isolated from
        // each other.
        home = home ?? Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + typeof(Form1).Assembly.Location + "\" " + argument) { UseShellExecute = false };
        info.EnvironmentVariables["HOME"] = home;
        info.EnvironmentVariables["LANG"] = "tr_TR.UTF-8";
        // Waiting for exit ensures the installer has finished writing before the assertions read
        // its output.
        Process.Start(info).WaitForExit();
        return home;
    }
}
