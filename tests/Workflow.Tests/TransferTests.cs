using System;
using System.IO;
using System.Linq;
using BraroTro;
using WorkflowData;
using Xunit;

namespace Workflow.Tests
{
    /// <summary>
    /// FTP, SFTP and HTTP through the engine against the servers of tests/setup-transfer.sh (127.0.0.1 only):
    /// the transfer functions in worker scripts and the download triggers, behind the licence gate.
    /// </summary>
    public class TransferTests
    {
        // as tests/setup-transfer.sh sets them up
        private const string User = "wftransfer";
        private const string Password = "wfpass";
        private const string ServerFolder = "/srv/wftransfer";
        private const string KeyFile = "/srv/wftransfer-key/id_ed25519";
        private const string Ftp = "ftp://127.0.0.1:2121/";
        private const string Sftp = "sftp://127.0.0.1:2222" + ServerFolder + "/";
        private const string Http = "http://127.0.0.1:8089/";

        private static readonly string Prefix = "wf" + Guid.NewGuid().ToString("N").Substring(0, 8);

        private static string Local(string name) => Path.Combine(EngineTests.Folder, name);

        private static string NewLocalFolder(string name) => Directory.CreateDirectory(Local(name)).FullName;

        /// <summary>Runs the script as the worker of a time trigger and returns what it wrote into result.txt.</summary>
        private static string RunScript(string script)
        {
            EngineTests.Run(EngineTests.SaveWorkflow(new Trigger { TriggerType = DataTypeEnum.Time }, new Worker { Title = "Transfer", Script = script }));
            string result = Local("result.txt");
            return File.Exists(result) ? File.ReadAllText(result) : null;
        }

        private static void OnServer(string name, string content) => File.WriteAllText(Path.Combine(ServerFolder, name), content);

        private static void CleanServer()
        {
            foreach (string file in Directory.GetFiles(ServerFolder, Prefix + "*", SearchOption.AllDirectories))
                File.Delete(file);
        }

        [Fact]
        public void FtpFunctionsUploadListDownloadAndDeleteOnFtpAndSftp()
        {
            try
            {
                foreach (var (url, secret) in new[] { (Ftp, Password), (Sftp, Password), (Sftp, KeyFile) })
                {
                    EngineTests.BehindLicenceGate();
                    string name = Prefix + Guid.NewGuid().ToString("N").Substring(0, 4) + ".txt";
                    File.WriteAllText(Local(name), "Hallo " + url);
                    // FTPDownload with a wrong password takes its error path (logged, false)
                    string down = NewLocalFolder("down");
                    string script = $@"Declare r as String
Declare files as Array
Declare folders as Array
r = FTPUpload(""{Local(name)}"", ""{url}"", ""{User}"", ""{secret}"")
r = r + "";"" + FTPFileExists(""{name}"", ""{url}"", ""{User}"", ""{secret}"") + FTPFileExists(""{name.Substring(1)}"", ""{url}"", ""{User}"", ""{secret}"")
files = FTPGetFiles(""{url}"", ""{User}"", ""{secret}"", ""{Prefix}*"")
folders = FTPGetFolders(""{url}"", ""{User}"", ""{secret}"", ""geschuetzt"")
r = r + "";"" + files[0] + "";"" + MaxIndex(files) + "";"" + folders[0] + "";"" + MaxIndex(folders)
r = r + "";"" + FTPDownload(""{url}{name}"", ""{down}"", ""{User}"", ""falsch"")
r = r + "";"" + FTPDownload(""{url}{name}"", ""{down}"", ""{User}"", ""{secret}"")
r = r + "";"" + FTPDelete(""{url}{name}"", ""{User}"", ""{secret}"")
r = r + "";"" + FTPFileExists(""{name}"", ""{url}"", ""{User}"", ""{secret}"")
FileWriteText(""{Local("result.txt")}"", r)";

                    Assert.Equal($"True;TrueFalse;{name};0;geschuetzt;0;False;True;True;False", RunScript(script));
                    Assert.Equal("Hallo " + url, File.ReadAllText(Path.Combine(down, name)));
                    Assert.False(File.Exists(Path.Combine(ServerFolder, name)));
                }
            }
            finally
            {
                CleanServer();
            }
        }

        [Fact]
        public void HttpDownloadWithAndWithoutCredentialsAndHttpRequestGetAndPost()
        {
            EngineTests.BehindLicenceGate();
            try
            {
                OnServer(Prefix + "_preise.csv", "Artikel;Preis\nA1;9,90\n");
                OnServer("geschuetzt/" + Prefix + "_geheim.csv", "nur;mit;Passwort\n");
                string dl = NewLocalFolder("dl");
                string script = $@"Declare r as String
r = HttpDownload(""{Http}{Prefix}_preise.csv"", ""{dl}"")
r = r + "";"" + HttpDownload(""{Http}geschuetzt/{Prefix}_geheim.csv"", ""{dl}"", ""{User}"", ""{Password}"", ""geheim.csv"")
r = r + "";"" + HttpDownload(""{Http}geschuetzt/{Prefix}_geheim.csv"", ""{dl}"", ""ohne.csv"")
r = r + ""|"" + HttpRequest(""{Http}{Prefix}_preise.csv"", """", ""text/plain"", """", """", ""GET"")
r = r + ""|"" + HttpRequest(""{Http}echo"", ""<Preis>9,90 €</Preis>"", ""xml"")
FileWriteText(""{Local("result.txt")}"", r)";

                Assert.Equal("True;True;False|Artikel;Preis\nA1;9,90\n|POST text/xml\n<Preis>9,90 €</Preis>", RunScript(script));
                Assert.Equal("Artikel;Preis\nA1;9,90\n", File.ReadAllText(Path.Combine(dl, Prefix + "_preise.csv")));
                Assert.Equal("nur;mit;Passwort\n", File.ReadAllText(Path.Combine(dl, "geheim.csv")));
                Assert.False(File.Exists(Path.Combine(dl, "ohne.csv")));
            }
            finally
            {
                CleanServer();
            }
        }

        [Fact]
        public void FtpSftpAndHttpTriggersHandEachDownloadedFileToTheWorker()
        {
            try
            {
                // FTP: files deleted on the server after the download, moved locally after the worker
                EngineTests.BehindLicenceGate();
                OnServer(Prefix + "_a.csv", "A1;x\nA2;y\n");
                OnServer(Prefix + "_b.csv", "B1;z\n");
                OnServer(Prefix + "_c.txt", "C1;nicht dabei\n");
                string download = NewLocalFolder("download"), archive = NewLocalFolder("archiv");
                var ftp = FileTrigger(DataTypeEnum.FTP, Ftp, Prefix + "_*.csv", Password, download);
                ftp.FTPDelete = true;
                ftp.FileMoveTo = archive;
                Assert.Equal("A1,A2,B1", RunTrigger(ftp));
                Assert.Equal(new[] { Prefix + "_c.txt" }, Directory.GetFiles(ServerFolder, Prefix + "*").Select(Path.GetFileName));
                Assert.Empty(Directory.GetFiles(download));
                Assert.Equal(new[] { Prefix + "_a.csv", Prefix + "_b.csv" }, Directory.GetFiles(archive).Select(Path.GetFileName).OrderBy(f => f));

                // SFTP with the key file as password: files stay on the server, the local copies are deleted
                EngineTests.BehindLicenceGate();
                OnServer(Prefix + "_d.csv", "D1;x\n");
                download = NewLocalFolder("download");
                var sftp = FileTrigger(DataTypeEnum.SFTP, Sftp, Prefix + "_*.csv", KeyFile, download);
                sftp.FileDelete = true;
                Assert.Equal("D1", RunTrigger(sftp));
                Assert.True(File.Exists(Path.Combine(ServerFolder, Prefix + "_d.csv")));
                Assert.Empty(Directory.GetFiles(download));

                // HTTP with credentials: the one file of the URL
                EngineTests.BehindLicenceGate();
                OnServer("geschuetzt/" + Prefix + "_h.csv", "H1;x\nH2;y\n");
                download = NewLocalFolder("download");
                var http = FileTrigger(DataTypeEnum.HTTP, Http + "geschuetzt/" + Prefix + "_h.csv", string.Empty, Password, download);
                Assert.Equal("H1,H2", RunTrigger(http));
                Assert.True(File.Exists(Path.Combine(download, Prefix + "_h.csv")));
            }
            finally
            {
                CleanServer();
            }
        }

        private static Trigger FileTrigger(DataTypeEnum type, string server, string file, string secret, string download) => new Trigger
        {
            TriggerType = type,
            FTPServer = server,
            FTPFile = file,
            FTPUser = User,
            FTPPassword = Utility.EasyEncrypt(secret),
            FTPDownloadFolder = download,
            FileType = FileTypeEnum.CSV,
            CSVSeparator = ";"
        };

        /// <summary>Runs the trigger with a worker that writes the first field of every line of each InputFile; returns them sorted.</summary>
        private static string RunTrigger(Trigger trigger)
        {
            string seen = Local("seen.txt");
            string script = $@"FileLoop(""InputFile"")
  FileWriteText(""{seen}"", FileGetText(""InputFile"", 0) + "","", true)
FileEndLoop";
            EngineTests.Run(EngineTests.SaveWorkflow(trigger, new Worker { Title = "Lesen", Script = script }));
            return File.Exists(seen) ? string.Join(",", File.ReadAllText(seen).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).OrderBy(s => s)) : null;
        }
    }
}
