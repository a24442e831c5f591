using System;
using System.IO;
using BpApplication;
using WorkflowData;
using Xunit;

// WorkflowData.Settings is static: the tests share it and run one after the other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Workflow.Tests
{
    internal static class TestFiles
    {
        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "wftest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>Copies a file of tests/Workflow.Tests/Data into the folder and returns its new path.</summary>
        public static string CopyData(string name, string folder, string newName = null)
        {
            string target = Path.Combine(folder, newName ?? name);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name), target, true);
            return target;
        }

        /// <summary>
        /// Working directory on the folder with a copy of Data/Bp for the BüroPlus stand-in: company "Muster" with the
        /// clients "Haupt" (main connection, the settings' login) and "Filiale" (connection "Filiale").
        /// </summary>
        public static void BueroPlus(string folder)
        {
            string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Bp");
            foreach (string file in Directory.GetFiles(data, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(folder, "BpNexT", file.Substring(data.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }

            Settings.WorkingDirectory = folder;
            Settings.BPCompanyName = "Muster";
            Settings.BPLoginName = "Admin";
            Settings.BPPassword = "geheim";
            Settings.BPClientName = "Haupt";
            Settings.Connections = new System.Collections.Generic.List<ConnectionSetting>
            {
                new ConnectionSetting { Name = "Filiale", ConnectionType = ConnectionType.BueroPlus, ConnectionString = "Muster|Admin|geheim|Filiale" }
            };
            BPApplication.ReleaseBpApp();
        }
    }
}
