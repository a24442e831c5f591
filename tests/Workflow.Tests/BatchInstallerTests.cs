using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using Xunit;

namespace Workflow.Tests
{
    public class BatchInstallerTests
    {
        private static string Run(string arguments)
        {
            string exe = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "WorkflowBatchInstaller.exe");
            bool mono = BraroTro.Utility.IsMono;
            var info = new ProcessStartInfo(mono ? "mono" : exe, (mono ? "\"" + exe + "\" " : string.Empty) + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardInput = true
            };
            using (var process = Process.Start(info))
            {
                process.StandardInput.Write("x");
                process.StandardInput.Close();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        [Fact]
        public void InstallsZipMovesInfoAndRemovesDeletedPlugin()
        {
            string root = Path.Combine(Path.GetTempPath(), "wfbi_" + System.Guid.NewGuid().ToString("N"));
            string content = Path.Combine(root, "content"), dl = Path.Combine(root, "dl");
            string plugins = Path.Combine(root, "plugins"), work = Path.Combine(root, "work");
            foreach (var dir in new[] { content, dl, Path.Combine(plugins, "Old"), work }) Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(content, "Demo.dll"), "dll");
            File.WriteAllText(Path.Combine(content, "WorkflowPlugin.dll"), "default");
            File.WriteAllText(Path.Combine(content, "Demo.nwf"), "<Workflow />");
            ZipFile.CreateFromDirectory(content, Path.Combine(dl, "Demo_1.0.zip"));
            File.WriteAllText(Path.Combine(dl, "Demo_1.0.plugininfo"), "info");
            File.WriteAllText(Path.Combine(dl, "Old.delete"), string.Empty);
            File.WriteAllText(Path.Combine(plugins, "Old", "Old.dll"), "old");

            string output = Run($"\"{dl}\" \"{plugins}\" \"{work}\"");

            Assert.Contains("- Demo wird installiert > OK", output);
            Assert.Contains("- Old wird entfernt > OK", output);
            Assert.Contains("Vorgang abgeschlossen.", output);
            Assert.True(File.Exists(Path.Combine(plugins, "Demo", "Demo.dll")));
            Assert.False(File.Exists(Path.Combine(plugins, "Demo", "WorkflowPlugin.dll")));
            Assert.True(File.Exists(Path.Combine(plugins, "Demo", "Demo_1.0.plugininfo")));
            Assert.True(File.Exists(Path.Combine(work, "Demo.nwf")));
            Assert.False(Directory.Exists(Path.Combine(plugins, "Old")));
            Assert.Empty(Directory.GetFiles(dl));
            Directory.Delete(root, true);
        }

        [Fact]
        public void TooFewArgumentsAborts()
        {
            Assert.Contains("Ungültige Anzahl Parameter. Installation wird abgebrochen.", Run("onlyOne"));
        }
    }
}
