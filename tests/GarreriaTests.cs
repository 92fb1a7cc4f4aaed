/*
 * Drives the scheduling service's download, import and clock-sync jobs against a temporary
 * database folder, with an FTP server script serving made log files. The constructor copies the
 * folder's settings.mdb to the machine-wide location and points it at the folder. It also clears
 * the schedule tables and waits until early in a minute. Dispose restores any settings file the
 * constructor moved aside. Each test inserts a job due now and triggers the job reader. It then
 * polls the databases, the download folder or the log with WaitFor until the job's results appear.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Resources;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using DataManagerPro.DataAccess.Utility;
using Garreria;
using Xunit;

/// <summary>
/// The GarreriaPro service's jobs through its own classes, on the database folder settings.mdb
/// names, with the recorder FTP stand-in serving made PRIDERIX log files.
/// </summary>
public class GarreriaTests : IDisposable
{
    // DbReader reads the database location once per process, so all these tests share one folder.
    static readonly string Folder = DataAccessTests.NewDatabaseFolder();
    static readonly string Common = Path.Combine(Folder, "Common.mdb");
    /// <summary>
    /// This is the machine-wide path the program reads. The constructor moves any existing file to
    /// a .garreria name and Dispose moves it back.
    /// </summary>
    static readonly string Settings = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "DataManagerPro", "settings.mdb");
    static readonly DateTime Stamp = new DateTime(2021, 3, 26, 18, 31, 0);
    readonly DateTime now;

    public GarreriaTests()
    {
        var texts = new ResourceManager("DataManagerResources.ResourceDMP", Assembly.Load("DataManagerResources"));
        // Every class that reads message texts gets the same resource manager before any job runs.
        Garreria.Utility.resourceManager = FileTransferProtocol.FtpClient.resourceManager = LanguageStringManager.resourceManager = texts;
        Directory.CreateDirectory(Path.GetDirectoryName(Settings));
        if (File.Exists(Settings))
            File.Move(Settings, Settings + ".garreria");
        File.Copy(Path.Combine(Folder, "settings.mdb"), Settings);
        Sql(Settings, "update settings set DatabaseLocation=?", Folder);
        // Clears schedules and sync entries left by another test, because every test uses the same
        // Common.mdb.
        foreach (string table in new[] { "GARRERIA", "ScheduleTimeandDays", "RecorderTimeSync" })
            Sql(Common, "delete from " + table);
        // The jobs take what is due in the current minute: begin early enough in one.
        while (DateTime.Now.Second > 50)
            Thread.Sleep(1000);
        // Taken after the wait, so the times built from it fall in the minute the jobs look at. A
        // test beginning at 55 seconds sleeps into the next minute's first seconds.
        now = DateTime.Now;
    }

    public void Dispose()
    {
        File.Delete(Settings);
        if (File.Exists(Settings + ".garreria"))
            File.Move(Settings + ".garreria", Settings);
    }

    static void Sql(string database, string sql, params object[] values)
    {
        using (var connection = new Jet.OleDbConnection("Data Source=" + database))
        {
            connection.Open();
            var command = new Jet.OleDbCommand(sql, connection);
            // Each value is added under the name "?" in turn, so values must follow the order of
            // the placeholders in the SQL.
            foreach (object value in values)
                command.Parameters.AddWithValue("?", value);
            command.ExecuteNonQuery();
        }
    }

    static string[] Rows(string database, string sql)
    {
        var table = new DataTable();
        new Jet.OleDbDataAdapter(sql, new Jet.OleDbConnection("Data Source=" + database)).Fill(table);
        // Each row becomes its values joined by single spaces, the form the tests' expected
        // strings use.
        return table.Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray)).ToArray();
    }

    static void WaitFor(Func<bool> done)
    {
        // Polls up to 120 times, half a second apart (about a minute), then asserts once more so a
        // timeout fails the test.
        for (int i = 0; i < 120 && !done(); i++)
            Thread.Sleep(500);
        Assert.True(done());
    }

    /// <summary>Credentials as the main program stores them (its Utility.Encrypt).</summary>
    static string Encrypt(string text)
    {
        var key = new PasswordDeriveBytes(DecryptEncryptManager.encryptionPassword, new byte[13]);
        var rijndael = Rijndael.Create();
        // Key and then IV are drawn from one derived byte stream, so swapping the two calls
        // changes both values.
        rijndael.Key = key.GetBytes(32);
        rijndael.IV = key.GetBytes(16);
        byte[] plain = Encoding.Unicode.GetBytes(text);
        return Convert.ToBase64String(rijndael.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length));
    }

    /// <summary>A download schedule for the recorder at 127.0.0.1:port, due this minute today.</summary>
    void ScheduleNow(string name, int port)
    {
        // Adds schedule 1: not hourly, status 0, first transfer at the current hour and minute on
        // a fixed date, with the user name and password stored encrypted.
        Sql(Common, "insert into GARRERIA (ScheduleID, ScheduleName, InstrumentTag, UnitIPAddress, PortNumber, UserName, InstrumentPassword, Hourly, FirstTransfer, Status) values (1, ?, 'REC-1', '127.0.0.1', ?, ?, ?, False, ?, 0)",
            name, port, Encrypt("rec"), Encrypt("secret"), new DateTime(2000, 1, 1, now.Hour, now.Minute, 0));
        // Runs schedule 1 on today's weekday, stored as the DayOfWeek number in text (Sunday is
        // 0).
        Sql(Common, "insert into ScheduleTimeandDays values (1, 1, ?)", ((int)now.DayOfWeek).ToString(CultureInfo.InvariantCulture));
        // Calls the schedule reader once directly, passing null, so the new schedule is read now.
        DbReader.DBRecurringReader(null);
    }

    /// <summary>
    /// Single fails the test unless exactly one schedule row exists.
    /// </summary>
    static string Status() => Rows(Common, "select Status from GARRERIA").Single();

    /// <summary>
    /// An SM3000 recorder (its configuration file in Flash_Disk, its logs in SD_Card: an alarm
    /// log of two process groups and a batch log of two records), served by the stand-in.
    /// </summary>
    sealed class Recorder : IDisposable
    {
        public readonly string Root = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        public readonly int Port;
        readonly Process server;

        public Recorder(string serial)
        {
            // A zero-filled 512-byte file under Flash_Disk; the first test expects only the two
            // SD_Card logs in the download folder.
            File.WriteAllBytes(Path.Combine(Directory.CreateDirectory(Path.Combine(Root, "Flash_Disk")).FullName, "SM3000.cfg"), new byte[512]);
            string logs = Directory.CreateDirectory(Path.Combine(Root, "SD_Card")).FullName;
            File.WriteAllBytes(Path.Combine(logs, "alarm.EX1"), BusinessLogicTests.LogFile("REC-1", serial, new[] { "PG1", "PG2" }));
            File.WriteAllBytes(Path.Combine(logs, "batch.BX1"), BusinessLogicTests.LogFile("REC-1", serial, new[] { "PG1" }, BatchRecord("Start"), BatchRecord("Stop")));
            // Both logs carry Stamp as their last write time. The first test expects it on the
            // downloaded file, and the skip test gives its kept copy the same time.
            foreach (string file in Directory.GetFiles(logs))
                File.SetLastWriteTime(file, Stamp);
            string script = Path.Combine(ResourceTests.RepositoryRoot, "stubs", "RecorderFtp", "recorder_ftp.py");
            server = Process.Start(new ProcessStartInfo("/usr/bin/python3", $"\"{script}\" \"{Root}\" 0 rec secret") { UseShellExecute = false, RedirectStandardOutput = true });
            Port = int.Parse(server.StandardOutput.ReadLine().Split(' ')[1]);
        }

        static byte[] BatchRecord(string ev)
        {
            var record = new byte[512];
            // Start is two hours and Stop one hour before Stamp, so ordering by time puts Start
            // first.
            BusinessLogicTests.LocalTime(record, ev == "Start" ? Stamp.AddHours(-2) : Stamp.AddHours(-1));
            BusinessLogicTests.Text(record, 480, ev);
            return record;
        }

        public byte[] Log(string name) => File.ReadAllBytes(Path.Combine(Root, "SD_Card", name));

        public void Dispose()
        {
            server.Kill();
            server.WaitForExit();
            Directory.Delete(Root, true);
        }
    }

    [Fact]
    public void ADueScheduleDownloadsTheRecordersLogsImportsThemAndEndsIdle()
    {
        using (var recorder = new Recorder("SN123"))
        {
            ScheduleNow("Plant", recorder.Port);
            // The wait ends once both batch records are imported and the schedule is back at
            // status 0.
            WaitFor(() => Rows(Path.Combine(Folder, "BatchData.mdb"), "select Event from batchlog").Length == 2 && Status() == "0");

            string downloads = Path.Combine(Folder, "FTPDownload", "SN123");
            // Downloads go under FTPDownload, in a folder named by the serial number.
            Assert.Equal(new[] { "alarm.EX1", "batch.BX1" }, Directory.GetFiles(downloads).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal(recorder.Log("batch.BX1"), File.ReadAllBytes(Path.Combine(downloads, "batch.BX1")));
            Assert.Equal(Stamp, File.GetLastWriteTime(Path.Combine(downloads, "alarm.EX1")));
            // Expects one FileDetails row per process group of the alarm log. Each row's path is
            // built from tag(serial), group, log type and file name.
            Assert.Equal(new[] { @"SN123 REC-1 PG1 Alarm Log REC-1(SN123)\PG1\Alarm Log\alarm.EX1", @"SN123 REC-1 PG2 Alarm Log REC-1(SN123)\PG2\Alarm Log\alarm.EX1" },
                Rows(Path.Combine(Folder, "DataManagerPro.mdb"), "select InstrumentSerialNumber, InstrumentTag, ProcessGroup, ChannelName, FileName from FileDetails where InstrumentSerialNumber = 'SN123' order by ProcessGroup"));
            Assert.Equal(new[] { "REC-1(SN123) Start", "REC-1(SN123) Stop" }, Rows(Path.Combine(Folder, "BatchData.mdb"), "select Instrument, Event from batchlog order by DateTime1"));
            foreach (string copy in new[] { @"PG1/Alarm Log/alarm.EX1", @"PG2/Alarm Log/alarm.EX1", @"Batch Log/batch.BX1" })
                Assert.True(File.Exists(Path.Combine(Folder, "REC-1(SN123)", copy)), copy);
        }
    }

    [Fact]
    public void AFileAlreadyDownloadedWithTheSameSizeAndTimeIsNotFetchedAgain()
    {
        using (var recorder = new Recorder("SN456"))
        {
            string kept = Path.Combine(Directory.CreateDirectory(Path.Combine(Folder, "FTPDownload", "SN456")).FullName, "batch.BX1");
            // A zero-filled file of the same length as the batch log, and below given the same
            // time. A new download would replace the zeros with the real bytes.
            File.WriteAllBytes(kept, new byte[recorder.Log("batch.BX1").Length]);
            File.SetLastWriteTime(kept, Stamp);

            ScheduleNow("Line 2", recorder.Port);
            // The batch log is expected not to be imported, so the wait counts only the two alarm
            // rows.
            WaitFor(() => Rows(Path.Combine(Folder, "DataManagerPro.mdb"), "select * from FileDetails where InstrumentSerialNumber = 'SN456'").Length == 2 && Status() == "0");

            Assert.Equal(recorder.Log("alarm.EX1"), File.ReadAllBytes(Path.Combine(Folder, "FTPDownload", "SN456", "alarm.EX1")));
            Assert.All(File.ReadAllBytes(kept), b => Assert.Equal(0, b));
            Assert.Empty(Rows(Path.Combine(Folder, "BatchData.mdb"), "select * from batchlog where Instrument = 'REC-1(SN456)'"));
        }
    }

    [Fact]
    public void ARecorderThatDoesNotAnswerLeavesTheScheduleIdleWithALoggedError()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        string log = Path.Combine(Path.GetDirectoryName(Settings), "GarreriaProAuto.log");
        // The log's length before this test, so only text added afterwards is searched.
        long logged = File.Exists(log) ? new FileInfo(log).Length : 0;

        ScheduleNow("Silent", port);
        Func<string> added = () => File.Exists(log) ? File.ReadAllText(log).Substring((int)logged) : "";
        // The logged error holds the schedule name and the connect failure text.
        WaitFor(() => added().Contains("ERR-172435: Silent - Server is unable to respond"));
        Assert.Equal("0", Status());
    }

    [Fact]
    public void ARecorderClockDueNowIsSetWithItsAddressPortAndCredentials()
    {
        string calls = Path.Combine(Folder, "timesync-calls.txt");
        // The variable names the file where the sync call is expected to be written.
        Environment.SetEnvironmentVariable("TIMESYNCLIB_CALLS", calls);
        // Adds a weekly sync due on today's three-letter day name and at this hour and minute in
        // HHmm form, with user and password stored encrypted.
        Sql(Common, "insert into RecorderTimeSync values ('10.0.0.7', 2121, 'Weekly', ?, ?, ?, ?)",
            now.ToString("ddd", CultureInfo.InvariantCulture), now.ToString("HHmm", CultureInfo.InvariantCulture), Encrypt("clock"), Encrypt("tick"));

        TimeSynchronizer.DbDownloadTimerSyncDetails(null);

        WaitFor(() => File.Exists(calls));
        // The single call carries the address, the port and the decrypted credentials.
        Assert.Equal(new[] { "DoSync 10.0.0.7 2121 clock tick" }, File.ReadAllLines(calls));
    }
}
