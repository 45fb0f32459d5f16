/*
 * Checks that the application folder and its three PowerShell scripts exist and that none is a
 * reparse point, then either returns 0 in verify mode or runs the launcher script in Windows
 * PowerShell and returns that script's exit code. Any exception ends with exit code 1.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

internal static class Program {
    [STAThread]
    private static int Main(string[] args) {
        // Verify mode needs exactly one argument equal to "--verify-only"; any other non-empty
        // argument list is rejected just below.
        bool verifyOnly = args.Length == 1 && args[0] == "--verify-only";

        try {
            if (args.Length > 0 && !verifyOnly) {
                throw new ArgumentException("Unsupported argument.");
            }

            string root = AppDomain.CurrentDomain.BaseDirectory;
            string appRoot = Path.Combine(root, "app");
            string launcher = Path.Combine(appRoot, "Launcher.ps1");
            string app = Path.Combine(appRoot, "FixItUp-Pro-Ultimate.ps1");
            string trial = Path.Combine(appRoot, "TrialAccess.ps1");

            // The first two entries are folders and the rest are files, so a path passes if it
            // exists as either kind.
            string[] required = new string[] { root, appRoot, launcher, app, trial };
            for (int i = 0; i < required.Length; i++) {
                string path = required[i];
                if (!Directory.Exists(path) && !File.Exists(path)) {
                    throw new FileNotFoundException("Required application file is missing.", path);
                }

                FileAttributes flags = File.GetAttributes(path);
                // Symbolic links and junctions are refused so no checked path can redirect
                // elsewhere.
                if ((flags & FileAttributes.ReparsePoint) != 0) {
                    throw new IOException("Redirected application paths are not supported.");
                }
            }

            if (verifyOnly) {
                return 0;
            }

            string windows = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
            // PowerShell is taken from a full path under the Windows folder, not looked up on
            // PATH.
            string powerShell = Path.Combine(windows, "System32\\WindowsPowerShell\\v1.0\\powershell.exe");
            ProcessStartInfo info = new ProcessStartInfo(powerShell);
            // The launcher path is quoted so a folder with spaces stays one argument.
            info.Arguments = "-NoProfile -STA -File \"" + launcher + "\"";
            info.WorkingDirectory = appRoot;
            info.UseShellExecute = true;

            using (Process child = Process.Start(info)) {
                if (child == null) {
                    throw new IOException("Windows did not start PowerShell.");
                }
                // Waiting lets the script's exit code become this program's own.
                child.WaitForExit();
                return child.ExitCode;
            }
        } catch (Exception error) {
            // In verify mode, failure is reported only through exit code 1, with no dialog.
            if (!verifyOnly) {
                MessageBox.Show(
                    error.Message,
                    "FixItUp Trial could not start",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            return 1;
        }
    }
}
