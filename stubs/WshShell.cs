// Stand-in for the Windows Script Host's WshShell COM class: a shortcut is saved as a text file.
using System.IO;

namespace IWshRuntimeLibrary
{
    public class WshShell
    {
        public object CreateShortcut(string path)
        {
            return new Shortcut { FullName = path };
        }

        private class Shortcut : IWshShortcut
        {
            public string FullName { get; set; }
            public string Description { get; set; }
            public string TargetPath { get; set; }
            public string WorkingDirectory { get; set; }

            /// <summary>
            /// Writes target, working folder and description as text lines, whereas the Windows
            /// Script Host writes a binary shell link.
            /// </summary>
            public void Save()
            {
                Directory.CreateDirectory(Path.GetDirectoryName(FullName));
                File.WriteAllLines(FullName, new[] { TargetPath, WorkingDirectory, Description });
            }
        }
    }
}
