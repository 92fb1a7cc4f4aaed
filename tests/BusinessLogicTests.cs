/*
 * Builds PRIDERIX log and channel files byte by byte and checks that the business-logic readers
 * parse them: the header's tag, serial, process groups and times, the file type named by each
 * extension, the batch records as batch details, and the daylight-saving region of a binary
 * channel file. LogFile, BatchRecord, Text, LocalTime and Seal write the layouts, and other test
 * classes reuse them.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using DataManagerPro.BusinessLogic.Classes;
using DataManagerPro.BusinessLogic.DTO;
using DataManagerPro.DataAccess.Utility;
using Xunit;

public class BusinessLogicTests
{
    /// <summary>
    /// Start and End are written into every LogFile header, so any header read back must report
    /// these two times.
    /// </summary>
    static readonly DateTime Start = new DateTime(2021, 3, 25, 10, 0, 0), End = new DateTime(2021, 3, 26, 18, 30, 0);

    internal static string TempFolder()
    {
        // Points LanguageStringManager at the ResourceDMP table before any reader runs, so each
        // test that calls TempFolder gets the same resources whatever ran before it.
        LanguageStringManager.resourceManager = new ResourceManager("DataManagerResources.ResourceDMP", Assembly.Load("DataManagerResources"));
        // A new random folder for each call keeps the tests from seeing each other's files.
        return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
    }

    /// <summary>
    /// Encoding.Unicode is UTF-16 little-endian, two bytes per character, so "TAG-1" fills the ten
    /// bytes from the offset.
    /// </summary>
    internal static void Text(byte[] bytes, int offset, string text) => Encoding.Unicode.GetBytes(text).CopyTo(bytes, offset);

    /// <summary>Stores the 16-bit sum of the 508 bytes from offset in the four bytes after them.</summary>
    internal static void Seal(byte[] bytes, int offset) =>
        BitConverter.GetBytes((uint)(ushort)bytes.Skip(offset).Take(508).Sum(b => b)).CopyTo(bytes, offset + 508);

    /// <summary>A PRIDERIX log file: the 512-byte header with its checksum, then the 512-byte records.</summary>
    internal static byte[] LogFile(string tag, string serial, string[] groups, params byte[][] records)
    {
        // One 512-byte header plus 512 bytes per record: two records give a 1536-byte file.
        var file = new byte[512 * (records.Length + 1)];
        Text(file, 130, tag);
        for (int i = 0; i < groups.Length; i++)
            Text(file, 172 + 42 * i, groups[i]);
        Text(file, 424, serial);
        // Times are stored as the ticks of the date moved back 1600 years, which counts from 1601
        // and not from year 1. The end time sits at 468, before the start time at 476.
        BitConverter.GetBytes(End.AddYears(-1600).Ticks).CopyTo(file, 468);
        BitConverter.GetBytes(Start.AddYears(-1600).Ticks).CopyTo(file, 476);
        BitConverter.GetBytes((uint)records.Length).CopyTo(file, 492);
        // The header is sealed last, after every field is written, or its checksum would not
        // match. With a byte sum of 70000, the stored value is 70000 mod 65536 = 4464.
        Seal(file, 0);
        for (int i = 0; i < records.Length; i++)
            records[i].CopyTo(file, 512 * (i + 1));
        return file;
    }

    /// <summary>
    /// Seconds since 1970 as a 64-bit value at offset 48: for 2021-03-25 10:00:00 that is
    /// 1616666400.
    /// </summary>
    internal static void LocalTime(byte[] record, DateTime time) =>
        BitConverter.GetBytes((long)(time - new DateTime(1970, 1, 1)).TotalSeconds).CopyTo(record, 48);

    static byte[] BatchRecord(DateTime time, string ev, string batch, byte ds)
    {
        var record = new byte[512];
        LocalTime(record, time);
        Text(record, 98, "PG1");
        Text(record, 140, "Product");
        Text(record, 182, "Milk");
        Text(record, 392, batch);
        Text(record, 434, "OP1");
        // The 30 at 476 comes back as ScreenInterval "30", and the byte at 478 comes back as DS.
        BitConverter.GetBytes((short)30).CopyTo(record, 476);
        record[478] = ds;
        Text(record, 480, ev);
        Seal(record, 0);
        return record;
    }

    [Fact]
    public void LogFileHeaderReadsTagSerialProcessGroupsAndTimes()
    {
        string folder = TempFolder();
        string file = Path.Combine(folder, "alarm.EX1"), noSerial = Path.Combine(folder, "other.EX1");
        File.WriteAllBytes(file, LogFile("TAG-1", "SN123", new[] { "PG1", "", "PG3" }));
        File.WriteAllBytes(noSerial, LogFile("TAG-1", "", new string[0]));

        var header = new PRIDERIXLogFileHeader(file);
        Assert.Equal("TAG-1", header.InstrumentTag);
        Assert.Equal("SN123", header.InstrumentSerialNumber);
        // The empty second slot is dropped, so only the named groups come back, in their order.
        Assert.Equal(new[] { "PG1", "PG3" }, header.GetProcessGroups());
        Assert.Equal(Start, new DateTime(header.FileStartTime));
        Assert.Equal(End, new DateTime(header.FileEndTime));
        Assert.Equal("Alarm Log", header.ChannelName);
        Assert.True(header.IsValidHeader);
        string why = null;
        Assert.True(Utility.IsPRIDERIXFileHeaderValid(header, ref why));
        // The same header with no serial number fails validation and reports why through the ref
        // string.
        Assert.False(Utility.IsPRIDERIXFileHeaderValid(new PRIDERIXLogFileHeader(noSerial), ref why));
        Assert.Equal("Serial number not found", why);
    }

    [Fact]
    public void CheckFileTypeMapsExtensionsToArchivedFileTypes()
    {
        var expected = new (string, ArchivedFileTypes)[]
        {
            ("D01", ArchivedFileTypes.CsvChannelDataFile), ("B01", ArchivedFileTypes.BinaryChannelDataFile),
            ("DX1", ArchivedFileTypes.BinaryChannelDataFile), ("V01", ArchivedFileTypes.BinaryBatchDataFile),
            ("A01", ArchivedFileTypes.CsvAuditLogFile), ("E01", ArchivedFileTypes.CsvAlarmLogFile),
            ("T01", ArchivedFileTypes.CsvTotalizerLogFile), ("AE1", ArchivedFileTypes.EncryptedAuditLogFile),
            ("EE1", ArchivedFileTypes.EncryptedAlarmLogFile), ("TE1", ArchivedFileTypes.EncryptedTotalizerLogFile),
            ("XE1", ArchivedFileTypes.EncryptedBatchLogFile), ("dat", ArchivedFileTypes.DatFile),
            ("S01", ArchivedFileTypes.SignatureFile), ("EX1", ArchivedFileTypes.EncryptedPRIDERIXAlarmLogFile),
            ("AX1", ArchivedFileTypes.EncryptedPRIDERIXAuditLogFile), ("TX1", ArchivedFileTypes.EncryptedPRIDERIXTotalizerLogFile),
            ("BX1", ArchivedFileTypes.EncryptedPRIDERIXBatchLogFile), ("txt", ArchivedFileTypes.UnknownArchiveFileType),
            ("E012", ArchivedFileTypes.UnknownArchiveFileType),
        };
        foreach (var (extension, type) in expected)
            Assert.Equal(type, Utility.CheckFileType("log." + extension));
        Assert.Equal(ArchivedFileTypes.UnknownArchiveFileType, Utility.CheckFileType("log"));
    }

    [Fact]
    public void BatchFileRecordGivesTheBatchDetailList()
    {
        string file = Path.Combine(TempFolder(), "batch.BX1");
        File.WriteAllBytes(file, LogFile("TAG-1", "SN123", new[] { "PG1" },
            BatchRecord(new DateTime(2021, 3, 25, 10, 0, 0), "Start", "B001", 0),
            BatchRecord(new DateTime(2021, 3, 25, 11, 30, 0), "Stop", "B001", 1)));

        var details = new PRIDERIXBatchFileRecord(file).ParsePRIDERIXLogFileToBatchDetailInfo();

        Assert.Equal(new[] { "Start", "Stop" }, details.Select(d => d.Event));
        // A daylight-saving record is moved back an hour.
        Assert.Equal(new[] { new DateTime(2021, 3, 25, 10, 0, 0), new DateTime(2021, 3, 25, 10, 30, 0) }, details.Select(d => d.BatchLogDate));
        // Instrument joins the header's tag and serial as "TAG-1(SN123)"; every other field comes
        // from each record.
        Assert.All(details, d => Assert.Equal("TAG-1(SN123)|PG1|Product|Milk|B001|OP1|30",
            string.Join("|", d.Instrument, d.Group, d.Field1Title, d.Field1, d.Batch, d.Operator, d.ScreenInterval)));
        Assert.Equal(new[] { "0", "1" }, details.Select(d => d.DS));
    }

    [Fact]
    public void DayLightSavingFindsTheRegionOfMarkedBlocksInABinaryFile()
    {
        // structure.mdb (with the other template databases) in a fresh folder set as the database location.
        string folder = DataAccessTests.NewDatabaseFolder();

        // An analog file (first byte 0) of three blocks; the offsets are schema 8's from structure.mdb.
        var file = new byte[512 * 4];
        // The block count, 3, goes at offset 412 of the header block, and the blocks follow from
        // 512.
        BitConverter.GetBytes(3).CopyTo(file, 412);
        var blocks = new[] { (0xC0, new DateTime(2021, 3, 28, 0, 0, 0), 60), (0xD0, new DateTime(2021, 3, 28, 2, 0, 0), 60), (0xD0, new DateTime(2021, 3, 28, 2, 1, 0), 120) };
        for (int i = 0; i < blocks.Length; i++)
        {
            int block = 512 + 512 * i;
            file[block] = (byte)blocks[i].Item1;
            BitConverter.GetBytes((short)blocks[i].Item3).CopyTo(file, block + 6);
            BitConverter.GetBytes(blocks[i].Item2.AddYears(-1600).Ticks).CopyTo(file, block + 8);
            BitConverter.GetBytes(1000).CopyTo(file, block + 20);
        }
        string fileName = Path.Combine(folder, "channel.DX1");
        File.WriteAllBytes(fileName, file);

        ArrayList starts = new ArrayList(), ends = new ArrayList();
        bool isNewCycle = true;
        // The 0xC0 block is not part of the region. The region starts at the first 0xD0 block,
        // 02:00, and ends at 02:03, which is the last block's 02:01 plus two minutes. That matches
        // the 120 written at +6 of the last block, which MaxSamples reports back as the largest
        // value.
        PRIDERIXDayLightSaving.CalculateDayLightSavingRegionsPRIDERIX(ref starts, ref ends, fileName, 8, DateTime.MaxValue, ref isNewCycle);

        Assert.Equal(new object[] { new DateTime(2021, 3, 28, 2, 0, 0) }, starts.ToArray());
        Assert.Equal(new object[] { new DateTime(2021, 3, 28, 2, 3, 0) }, ends.ToArray());
        Assert.False(isNewCycle);
        Assert.Equal(512, PRIDERIXDayLightSaving.BlockSize);
        Assert.Equal(120, PRIDERIXDayLightSaving.MaxSamples);
    }
}
