/*
 * Checks the FTP client against a local FTP server script, started once per test over a temporary
 * folder. It covers connecting, listing, downloading, a refused login and a port with nothing
 * listening. Recorder builds the folder, starts the script and reads the script's port from the
 * first line the script prints. Its Dispose ends the process before deleting the folder. Client
 * sets the client's shared resource manager before each construction, because message texts come
 * from it.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Resources;
using FileTransferProtocol;
using Xunit;

public class FtpClientTests
{
    /// <summary>
    /// Set as a.txt's last write time; the listing test expects it back as that file's CreatedDate.
    /// </summary>
    static readonly DateTime Stamp = new DateTime(2021, 3, 4, 15, 6, 0);

    /// <summary>Runs the recorder stand-in over a temp folder holding a.txt and Flash_Disk/big.log.</summary>
    sealed class Recorder : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        public readonly int Port;
        readonly Process server;

        public Recorder()
        {
            Directory.CreateDirectory(Path.Combine(Root, "Flash_Disk"));
            File.WriteAllText(Path.Combine(Root, "a.txt"), "hello");
            // These are 3000 bytes whose values wrap at 256 (byte 300 is 44), so a download that
            // drops or reorders data fails the byte comparison.
            File.WriteAllBytes(Path.Combine(Root, "Flash_Disk", "big.log"), Enumerable.Range(0, 3000).Select(i => (byte)i).ToArray());
            File.SetLastWriteTime(Path.Combine(Root, "a.txt"), Stamp);
            string script = Path.Combine(ResourceTests.RepositoryRoot, "stubs", "RecorderFtp", "recorder_ftp.py");
            server = Process.Start(new ProcessStartInfo("/usr/bin/python3", $"\"{script}\" \"{Root}\" 0 rec secret")
                { UseShellExecute = false, RedirectStandardOutput = true });
            // The port is the second space-separated word of the first output line. If it cannot
            // be read, Dispose stops the process and removes the folder before the exception goes
            // on.
            try { Port = int.Parse(server.StandardOutput.ReadLine().Split(' ')[1]); }
            catch { Dispose(); throw; }
        }

        public void Dispose()
        {
            if (!server.HasExited)
                server.Kill();
            // Waits for the process to end, so the folder is removed only once nothing serves it.
            server.WaitForExit();
            Directory.Delete(Root, true);
        }
    }

    static FtpClient Client(int port, string password = "secret")
    {
        FtpClient.resourceManager = new ResourceManager("DataManagerResources.ResourceDMP", Assembly.Load("DataManagerResources"));
        return new FtpClient(new FTPProperties { FTPServer = "127.0.0.1", UserID = "rec", Password = password, Port = port });
    }

    [Fact]
    public void ConnectsAndListsFilesAndFolders()
    {
        using (var recorder = new Recorder())
        {
            FtpClient client = Client(recorder.Port);
            Assert.Equal(1, client.Connect(out string message));
            Assert.Equal("Connection successful", message);
            DataTable list = client.GetList("/");
            // The folder comes first with type 2 and size 0, then the file with type 1 and size 5,
            // the length of "hello".
            Assert.Equal(new[] { "2 Flash_Disk /Flash_Disk 0", "1 a.txt /a.txt 5" },
                list.Rows.Cast<DataRow>().Select(r => $"{r["FileType"]} {r["FileName"]} {r["FilePath"]} {r["FileSize"]}"));
            Assert.Equal(Stamp, DateTime.Parse((string)list.Rows[1]["CreatedDate"], CultureInfo.InvariantCulture));
            Assert.Equal("big.log", client.GetList("/Flash_Disk").Rows[0]["FileName"]);
            Assert.Equal("", client.ErrorMessage);
            client.Disconnect();
        }
    }

    [Fact]
    public void DownloadsAFileAsItIs()
    {
        using (var recorder = new Recorder())
        {
            FtpClient client = Client(recorder.Port);
            string local = Path.Combine(recorder.Root, "copy.log");
            Assert.Equal(1, client.DownLoadFile("/Flash_Disk/big.log", local));
            Assert.Equal(File.ReadAllBytes(Path.Combine(recorder.Root, "Flash_Disk", "big.log")), File.ReadAllBytes(local));
            // A missing remote file on a reachable server gives 0, not the -2 seen when nothing
            // answers.
            Assert.Equal(0, client.DownLoadFile("/Flash_Disk/missing.log", local));
        }
    }

    [Fact]
    public void AWrongPasswordFailsWithAMessage()
    {
        using (var recorder = new Recorder())
        {
            FtpClient client = Client(recorder.Port, "wrong");
            string message = null;
            Assert.Equal(0, client.Connect(ref message));
            Assert.Equal("Login failed. Please check your user name or password.", message);
            Assert.Equal(message, client.ErrorMessage);
        }
    }

    [Fact]
    public void AClosedPortIsARecorderThatDoesNotAnswer()
    {
        // Binding port 0 lets the system pick a free port; stopping the listener leaves nothing
        // listening on it.
        var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        FtpClient client = Client(port);
        Assert.Equal(-2, client.DownLoadFile("/a.txt", Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())));
        Assert.Equal(0, client.Connect(out string message));
        Assert.Equal("Server is unable to respond", message);
        // With no connection the listing is null, and the error message keeps the connect failure
        // text.
        Assert.Null(client.GetList("/"));
        Assert.Equal(message, client.ErrorMessage);
    }
}
