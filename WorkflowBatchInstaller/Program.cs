/*
 * Console entry point: expects the download folder and plugin folder as arguments, with an
 * optional working directory as the third. It runs the batch installer and pauses before exiting.
 */
using System;

namespace WorkflowBatchInstaller
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                Console.Title = "Plugin Installation";

                Console.WriteLine();

                // Without both folders it stops and waits for a key press so the message can be
                // read.
                if (args.Length<2)
                {
                    Console.WriteLine("Ungültige Anzahl Parameter. Installation wird abgebrochen.");
                    Console.ReadKey(true);
                    return;
                }

                Console.WriteLine("Änderungen an Plugins werden vorgenommen");

                var workingDirectory = args.Length > 2 ? args[2] : string.Empty;

                // Trimmed so that trailing blank lines do not count as errors.
                var errors = BatchInstaller.InstallPlugins(args[0], args[1], workingDirectory).Trim();

                Console.WriteLine();
                Console.WriteLine("Vorgang abgeschlossen.");

                // Waits three seconds instead of one when there were errors, so the failure lines
                // already printed can be read.
                System.Threading.Thread.Sleep(errors == string.Empty ? 1000 : 3000);

            }
            catch (Exception ex)
            {
                Console.WriteLine("Fehler:");
                Console.WriteLine(ex.Message);
                Console.ReadKey(true);
            }
        }
    }
}
