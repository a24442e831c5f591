using System;
using System.IO;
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
    }
}
