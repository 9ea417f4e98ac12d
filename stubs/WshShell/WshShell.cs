// Plain stand-in for the Windows Script Host COM object model (IWshRuntimeLibrary), a host that is not
// rebuilt here: it holds the shortcut's settings, and Save() creates no shortcut but reports that the
// host is missing, so the caller gets its failure result.
using System;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string FullName { get; }

        string TargetPath { get; set; }

        string WorkingDirectory { get; set; }

        int WindowStyle { get; set; }

        string Description { get; set; }

        string IconLocation { get; set; }

        string Arguments { get; set; }

        void Save();
    }

    public class WshShell
    {
        public object CreateShortcut(string pathLink) => new WshShortcut { FullName = pathLink };

        private class WshShortcut : IWshShortcut
        {
            public string FullName { get; set; }

            public string TargetPath { get; set; }

            public string WorkingDirectory { get; set; }

            public int WindowStyle { get; set; }

            public string Description { get; set; }

            public string IconLocation { get; set; }

            public string Arguments { get; set; }

            public void Save() => throw new NotSupportedException("The Windows Script Host is not available: no shortcut was created at " + FullName + ".");
        }
    }
}
