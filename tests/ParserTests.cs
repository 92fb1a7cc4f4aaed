using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using DataManagerPro.DataAccess;
using DataManagerProfessional;
using DataManagerProfessional.Classes;
using Xunit;
using ZedGraph;

/// <summary>
/// 004's parsers of a recorder's channel files and CSV logs, and the import of channel files into
/// the archive. Paths are written with backslashes, as the parsers cut names at them.
/// </summary>
public class ParserTests
{
    static readonly DateTime T0 = new DateTime(2021, 3, 25, 10, 0, 0);

    /// <summary>A fresh database folder, structure.mdb's binary layouts, the read limit and the CSV layout the parsers read.</summary>
    internal static string Setup()
    {
        string folder = DataAccessTests.NewDatabaseFolder();
        GlobalData.binaryFileStructureDataTable = StructureDatabase.GetFileStructureDetailsFromDb();
        GlobalData.globalSettings.MaximumRecordsRead = 24000;
        GlobalData.xmlAppSetting = new XmlDocument();
        GlobalData.xmlAppSetting.Load(Path.Combine(ResourceTests.RepositoryRoot, "bin", "applicationconfiguration.xml"));
        return folder;
    }

    internal static string Row(DateTime time, params object[] fields) =>
        string.Join(",", new object[] { time.ToString("dd/MM/yy"), time.ToString("HH:mm:ss") }.Concat(fields));

    /// <summary>A CSV channel file (date format 0, dd/MM/yy) of two channels, FLOW and LEVEL, one row a minute.</summary>
    static string CsvChannelFile(string folder, string name)
    {
        var lines = new[] { "Instrument,TAG-1,S/N,SN123,Date Format,0", "", "Process Group,1,PG1", "",
            "CH1.1,FLOW,,,1,Low,0.0,High,100.0,m3/h", "CH1.2,LEVEL,,,2,Low,0.0,High,10.0,m", "", "", "", "", "", "",
            "Short Tag,,FL,LV", "Date,Time,CH1.1,CH1.2", "", "Units,,m3/h,m",
            Row(T0, "12.5", "3.25"), Row(T0.AddMinutes(1), "13.0", "3.50") };
        File.WriteAllLines(Path.Combine(folder, name), lines);
        return folder + "\\" + name;
    }

    /// <summary>
    /// A PRIDERIX digital channel file (schema 8) as structure.mdb's digital row lays it out: header 512, blocks
    /// of 512 with the daylight-saving marker at +0, the sample count less one at +6 and 12-byte samples (ticks
    /// from year 1600, state) from +16; the header and the 512-byte records sealed.
    /// </summary>
    static string DigitalFile(string folder, params (byte marker, (DateTime time, byte state)[] samples)[] blocks)
    {
        var bytes = new byte[512 + 512 * blocks.Length];
        bytes[0] = 1;
        bytes[1] = 8;
        BusinessLogicTests.Text(bytes, 126, "SN123");
        BusinessLogicTests.Text(bytes, 158, "TAG-1");
        BusinessLogicTests.Text(bytes, 200, "DOOR");
        BusinessLogicTests.Text(bytes, 208, "DOOR-1");
        BusinessLogicTests.Text(bytes, 250, "PG1");
        BitConverter.GetBytes(blocks.Length).CopyTo(bytes, 412);
        for (int n = 0; n < blocks.Length; n++)
        {
            bytes[512 + 512 * n] = blocks[n].marker;
            BitConverter.GetBytes((short)(blocks[n].samples.Length - 1)).CopyTo(bytes, 518 + 512 * n);
            for (int i = 0; i < blocks[n].samples.Length; i++)
            {
                BitConverter.GetBytes(blocks[n].samples[i].time.AddYears(-1600).Ticks).CopyTo(bytes, 528 + 512 * n + 12 * i);
                bytes[536 + 512 * n + 12 * i] = blocks[n].samples[i].state;
            }
        }
        for (int record = 0; record <= blocks.Length; record++)
            BusinessLogicTests.Seal(bytes, 512 * record);
        // The channel name stands at characters 31 to 36 of the name.
        string name = "TAG-1_SN123_PG1_20210325_100000Input1.DX1";
        File.WriteAllBytes(Path.Combine(folder, name), bytes);
        return folder + "\\" + name;
    }

    static string DigitalFile(string folder) => DigitalFile(folder,
        (0xC0, new[] { (T0, (byte)0), (T0.AddSeconds(10), (byte)1) }), (0xD0, new[] { (T0.AddSeconds(20), (byte)0) }));

    static void AssertPoints(PointPairList points, params (DateTime time, double value, bool daylightSaving)[] expected)
    {
        Assert.Equal(expected.Select(e => (XDate.DateTimeToXLDate(e.time), e.value, e.daylightSaving)),
            points.Select(p => (p.X, p.Y, (bool)p.Tag)));
    }

    [Fact]
    public void ChannelFilesAreReadIntoPointListsWithTheirTimesValuesAndDaylightSavingFlags()
    {
        string folder = Setup();

        // A CSV file named ~DS holds daylight-saving time.
        var csvParser = new CsvAnalogFileParser();
        var dataManager = new DataManager { CSVParserInstance = csvParser };
        string csvFile = CsvChannelFile(folder, "TAG-1~DS.D01");
        csvParser.ReadFileHeader(csvFile);
        csvParser.ChannelStatus["FLOW"] = csvParser.ChannelStatus["LEVEL"] = "TRUE";
        var csv = dataManager.GetData(csvFile);
        Assert.Equal(new[] { "FLOW", "LEVEL" }, csv.dataFileHeader.ChannelHeaderData.Select(c => c.Tag));
        AssertPoints(csv.pointPairList[0], (T0, 12.5, true), (T0.AddMinutes(1), 13.0, true));
        AssertPoints(csv.pointPairList[1], (T0, 3.25, true), (T0.AddMinutes(1), 3.5, true));

        // A digital file's samples are steps: the old state is repeated 100 ms before each change. Its second
        // block is marked daylight saving.
        var digital = new DataManager().GetData(DigitalFile(folder));
        Assert.Equal("DOOR", digital.dataFileHeader.ChannelHeaderData[0].Tag);
        AssertPoints(digital.pointPairList[0], (T0, 0, false), (T0.AddSeconds(9.9), 0, false), (T0.AddSeconds(10), 1, false),
            (T0.AddSeconds(19.9), 1, true), (T0.AddSeconds(20), 0, true));

        // A batch from within the first to within the third of three files in a row holds the whole second file too.
        string[] parts = Enumerable.Range(0, 3).Select(i => DigitalFile(Directory.CreateDirectory(Path.Combine(folder, "part" + i)).FullName,
            (0xC0, new[] { (T0.AddSeconds(20 * i), (byte)0), (T0.AddSeconds(20 * i + 10), (byte)1) }))).ToArray();
        GlobalData.batchDetail = new DataManagerPro.BusinessLogic.DTO.BatchDetail { startDate = T0.AddSeconds(5).ToString("s"), endDate = T0.AddSeconds(45).ToString("s") };
        int loaded = 0;
        var batch = new DataManager().GetData(new System.Collections.ArrayList(parts), ref loaded);
        Assert.Contains(XDate.DateTimeToXLDate(T0.AddSeconds(30)), batch.pointPairList[0].Select(p => p.X));
    }

    [Fact]
    public void AFileHeaderGivesTagsUnitAndDaylightSavingAndLeavesTheFileFree()
    {
        string folder = Setup();

        // A digital file: its long tag read after its tag, and its daylight-saving mark read without holding the file.
        string file = DigitalFile(folder);
        var header = new FileHeaderManager(file);
        Assert.Equal("DOOR", header.ChannelTag);
        Assert.Equal("DOOR-1", header.LongChannelTag);
        Assert.False(header.IsDaylightSavingFile);
        header.CloseFiles();
        File.Open(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();

        // A CSV channel file's header has no single unit.
        var csv = new FileHeaderManager(CsvChannelFile(folder, "TAG-1.D01"));
        Assert.True(string.IsNullOrEmpty(csv.Unit));
        csv.CloseFiles();
    }

    /// <summary>Writes a CSV log, or its encrypted form: a 4-byte prefix, then each byte with its bits in reverse order.</summary>
    static string LogFile(string folder, string name, bool encrypted, params string[] lines)
    {
        byte[] text = Encoding.UTF8.GetBytes(string.Join("\r\n", lines) + "\r\n");
        byte[] bytes = !encrypted ? text : new byte[4].Concat(text.Select(b => (byte)Enumerable.Range(0, 8).Sum(i => ((b >> i) & 1) << (7 - i)))).ToArray();
        File.WriteAllBytes(Path.Combine(folder, name), bytes);
        return folder + "\\" + name;
    }

    static string[] Cells(System.Data.DataTable table) =>
        table.Rows.Cast<System.Data.DataRow>().Select(r => string.Join("|", r.ItemArray.Select(v => v is DateTime d ? d.ToString("s") : v))).ToArray();

    [Fact]
    public void LogParsersReadTheirPlainAndEncryptedFilesIntoTables()
    {
        string folder = Setup();
        var header = Enumerable.Repeat("", 15);
        foreach (bool encrypted in new[] { false, true })
        {
            // Alarm log: the date format in field 7 of the first line, records from line 8.
            string alarms = LogFile(folder, encrypted ? "log.EE1" : "log.E01", encrypted, new[] { "Instrument,TAG-1,S/N,SN123,Group,PG1,Date Format,0" }
                .Concat(header.Take(7)).Concat(new[] { Row(T0, "Alarm", "HI-1", "FLOW", "90.0", "m3/h", "ON", "Unack") }).ToArray());
            Assert.Equal(new[] { "2021-03-25T10:00:00|Alarm|HI-1|FLOW|90.0|m3/h|ON|Unack" }, Cells(AlarmLogParser.ParseFile(alarms)));

            // Audit log: the date format in field 5, records from line 6.
            string audits = LogFile(folder, encrypted ? "log.AE1" : "log.A01", encrypted, new[] { "Instrument,TAG-1,S/N,SN123,Date Format,0" }
                .Concat(header.Take(5)).Concat(new[] { Row(T0, "Login", "User logged in", "OP1") }).ToArray());
            Assert.Equal(new[] { "2021-03-25T10:00:00|Login|User logged in|OP1" }, Cells(AuditLogParser.ParseFile(audits)));

            // Totalizer log: the columns named by the "Date,Time," line, records from line 16; the F0 table keeps
            // columns 2 to 5 and 15 of the logs of SM500 and A305 recorders (field 9 of the first line).
            string totals = LogFile(folder, encrypted ? "log.TE1" : "log.T01", encrypted, new[] { "Instrument,TAG-1,S/N,SN123,Group,PG1,Format,0,Type,SM500" }
                .Concat(header.Take(14))
                .Concat(new[] { "Date,Time,Batch Start,Source Tag,Total,Units," + string.Join(",", Enumerable.Range(6, 9).Select(i => "F" + i)) + ",Events,",
                    Row(T0, "09:00:00", "FLOW", "120.5", "m3", string.Join(",", Enumerable.Range(6, 9)), "Batch End") }).ToArray());
            Assert.Equal(new[] { "2021-03-25T10:00:00|09:00:00|FLOW|120.5|m3|6|7|8|9|10|11|12|13|14|Batch End|TAG-1 (SN123)|PG1" },
                Cells(new TotalizerLogParser().ParseFile(totals)));
            Assert.Equal(new[] { "2021-03-25T10:00:00|09:00:00|FLOW|120.5|m3|Batch End|TAG-1 (SN123)|PG1" },
                Cells(new F0TotalizerLogParser().ParseF0TotalizerFile(totals, out _)));
        }
    }

    [Fact]
    public void FileImporterArchivesChannelFilesAndRecordsThemInTheDatabase()
    {
        string folder = Setup();
        string source = Directory.CreateDirectory(Path.Combine(folder, "source")).FullName;

        foreach (string file in new[] { CsvChannelFile(source, "TAG-1.D01"), DigitalFile(source) })
        {
            Assert.True(new FileImporter { SourceFile = file }.CopyFileToDestination(out string error, out bool valid), error);
            Assert.True(valid);
        }

        // One row a channel: the CSV file's two and the digital file's one.
        Assert.Equal(new[] { "DOOR-1|Input1|TAG-1(SN123)\\PG1\\Input1\\TAG-1_SN123_PG1_20210325_100000Input1.DX1",
                "FLOW|CH1_1|TAG-1(SN123)\\PG1\\Ch All\\TAG-1.D01", "LEVEL|CH1_2|TAG-1(SN123)\\PG1\\Ch All\\TAG-1.D01" },
            DataManagerProDatabase.GetSelectedFileDetails("TAG-1", "SN123", "PG1").Rows.Cast<System.Data.DataRow>()
                .Select(r => r["ChannelTag"] + "|" + r["ChannelName"] + "|" + r["FileName"]).OrderBy(r => r));
        Assert.True(File.Exists(Path.Combine(folder, "TAG-1(SN123)", "PG1", "Ch All", "TAG-1.D01")));
        Assert.True(File.Exists(Path.Combine(folder, "TAG-1(SN123)", "PG1", "Input1", "TAG-1_SN123_PG1_20210325_100000Input1.DX1")));
        // The digital file's end date is its last sample's time, 20 s after its first.
        Assert.Empty(DataManagerProDatabase.GetFileList(T0.AddSeconds(19)).Rows);
        Assert.Single(DataManagerProDatabase.GetFileList(T0.AddSeconds(20)).Rows);
    }
}
