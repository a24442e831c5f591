using System;
using System.Diagnostics;
using System.IO;
using BraroTro;
using WorkflowData;

namespace WorkflowCommon
{
	/// <summary>
	/// Installiert die heruntergeladenen Plugins (und entfernt die mit .delete markierten) mit WorkflowBatchInstaller.exe
	/// </summary>
	public static class PluginHelper
	{
		public static void InstallPlugins(bool WaitForExit)
		{
			string downloadFolder = Path.Combine(Path.GetTempPath(), Utility.PluginDownloadFolder);
			if (!Directory.Exists(downloadFolder))
			{
				Directory.CreateDirectory(downloadFolder);
			}
			string installer = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WorkflowBatchInstaller.exe");
			string arguments = $"\"{downloadFolder}\" \"{Settings.PluginFolder}\" \"{Settings.WorkingDirectory}\"";

			ProcessStartInfo startInfo = new ProcessStartInfo(installer, arguments);
			if (Utility.IsMono)
			{
				// unter Mono wird das Programm mit mono gestartet
				startInfo = new ProcessStartInfo("mono", $"\"{installer}\" {arguments}");
			}
			startInfo.UseShellExecute = false;

			using (Process process = Process.Start(startInfo))
			{
				if (WaitForExit)
				{
					process.WaitForExit();
				}
			}
		}
	}
}
