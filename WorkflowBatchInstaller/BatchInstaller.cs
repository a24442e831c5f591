/*
 * Applies pending plugin changes found in a download folder to a plugin folder, in three fixed
 * passes: zip packages are extracted and copied into per-plugin subfolders, .plugininfo files are
 * moved next to them, and .delete markers remove whole plugin subfolders. Each processed download
 * file is deleted only after its step succeeds. A failing file is reported on the console and in
 * an error text, and processing continues with the next file. The combined error text is empty
 * when nothing failed.
 */
using System;
using System.Text;
using BraroTro;
using System.IO;

namespace WorkflowBatchInstaller
{
    /// <summary>
    /// batch installation of plugins functions
    /// </summary>
    public static class BatchInstaller
    {
        /// <summary>
        /// installs downloaded plugins
        /// </summary>
        public static string InstallPlugins(string downloadFolder, string pluginFolder, string workingDirectory)
        {
            // The passes run in this order, so a .delete marker can remove a folder that an
            // earlier zip or .plugininfo pass just filled.
            string result = string.Empty;

            result += InstallPlugins(downloadFolder, pluginFolder, workingDirectory, "*.zip");
            result += InstallPlugins(downloadFolder, pluginFolder, workingDirectory, "*.plugininfo");
            result += InstallPlugins(downloadFolder, pluginFolder, workingDirectory, "*.delete");
            return result;
        }

        /// <summary>
        /// Handles every file in the download folder that matches the pattern and returns one error
        /// block per failed file, or an empty string if none failed or none matched.
        /// </summary>
        private static string InstallPlugins(string downloadFolder, string pluginFolder, string workingDirectory, string extension)
        {
            string[] files = Directory.GetFiles(downloadFolder, extension);

            if (files.Length == 0)
            {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();

            // Declared outside the loop so that the catch block can name the folder in its error
            // text.
            string installFolder = string.Empty;

            foreach (string file in files)
            {
                try
                {
                    // The target folder name is the file name up to the first underscore, e.g.
                    // "Mail_2.1.zip" gives "Mail".
                    installFolder = Path.GetFileName(file).Split('_')[0];

                    if (extension == "*.delete")
                    {
                        // Delete markers use the whole name without extension instead, e.g.
                        // "Mail.delete" gives "Mail".
                        installFolder = Path.GetFileNameWithoutExtension(file);
                    }

                    Console.Write($"- {installFolder} ");

                    installFolder = Path.Combine(pluginFolder, installFolder);

                    if (!Directory.Exists(installFolder))
                    {
                        // This also runs for delete markers, so the folder exists briefly before
                        // being removed.
                        Directory.CreateDirectory(installFolder);
                    }

                    if (extension == "*.zip")
                    {
                        Console.Write("wird installiert ");

                        string extractFolder = Path.GetDirectoryName(file);

                        // Extraction goes to an "Extract" subfolder of the download folder.
                        extractFolder = Path.Combine(extractFolder, "Extract");

                        if (Directory.Exists(extractFolder))
                        {
                            // Cleared first because ZipFile.ExtractToDirectory throws when a file
                            // it would write already exists.
                            Directory.Delete(extractFolder, true);
                        }

                        System.IO.Compression.ZipFile.ExtractToDirectory(file, extractFolder);

                        //copy files
                        Utility.CopyFiles(extractFolder, installFolder, true);

                        //remove default plugin
                        foreach (var f in Directory.GetFiles(installFolder, "WorkflowPlugin.*"))
                        {
                            // Any WorkflowPlugin.* files that came with the package are removed
                            // from the plugin folder.
                            File.Delete(f);
                        }

                        //copy workflow files to the working directory if not present there


                        if (workingDirectory != string.Empty)
                        {
                            // Workflow files are copied only if the working directory was given.
                            CopyFiles(workingDirectory, installFolder, "*.nwf*");
                            CopyFiles(workingDirectory, installFolder, "*.wfo*");
                        }

                    }
                    else if (extension == "*.plugininfo")
                    {
                        Console.Write("wird installiert ");

                        //move
                        var newfile = Path.Combine(installFolder, Path.GetFileName(file));

                        // Removed first because File.Move throws when the target file already
                        // exists.
                        if (File.Exists(newfile))
                        {
                            File.Delete(newfile);
                        }

                        File.Move(file, newfile);

                    }
                    else if (extension == "*.delete")
                    {
                        Console.Write("wird entfernt ");

                        if (Directory.Exists(installFolder))
                        {
                            Directory.Delete(installFolder, true); 
                        }
                    }

                    // Reached only if the step above raised no exception, so a failed download
                    // file is kept and handled again on the next run.
                    Console.WriteLine("> OK");

                    //delete
                    File.Delete(file);

                }
                catch (Exception ex)
                {

                    Console.Write("> Fehler: ");
                    Console.WriteLine(ex.Message);

                    // The headline depends on the pass, followed by the folder and the exception
                    // message.
                    if (extension == "*.delete")
                    {
                        sb.AppendLine("Fehler beim Löschen von Plugins");
                    }
                    else
                    {
                        sb.AppendLine("Fehler bei Plugin Installation");
                    }
                    
                    sb.AppendLine("Verzeichnis: " + installFolder);
                    sb.AppendLine("Fehler: " + ex.Message);
                    sb.AppendLine();
                }
                
                    
            }

            return sb.ToString();
        }

        /// <summary>
        /// Copies files matching the filter from the plugin folder into the working directory,
        /// skipping any that already exist there, so existing files are never overwritten.
        /// </summary>
        private static void CopyFiles(string workingDirectory, string installFolder, string filter)
        {
            foreach (var file in Directory.GetFiles(installFolder, filter))
            {
                var target = Path.Combine(workingDirectory, Path.GetFileName(file));

                if (!File.Exists(target))
                {
                    File.Copy(file, target);
                }
            }
        }
    }
}
