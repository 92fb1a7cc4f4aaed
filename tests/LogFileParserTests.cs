/*
 * Checks the log file parsers on sample files written to temporary folders. The samples are alarm,
 * audit, batch and totalizer CSV text, the same text in the recorder's encoded form, and binary
 * alarm logs with checksummed records. Each test writes a file, parses it with a valid flag passed
 * by reference, and compares column names and row values. First and Second are the times that
 * every sample's two records carry. WriteEncrypted produces the encoded form, and AlarmRecord
 * builds the binary records that the last test puts in a log file.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using LogFileParser;
using Xunit;

public class LogFileParserTests
{
    static readonly DateTime First = new DateTime(2021, 3, 25, 10, 11, 12), Second = new DateTime(2021, 3, 26, 8, 0, 0);

    // Config line with the date-format code (4 = dd/MM/yyyy) at field 7, header lines, records.
    static readonly string Alarm = "Alarm Log,TAG-1,SN123,1,2,3,4,4\r\n" + string.Concat(Enumerable.Range(1, 7).Select(i => "Header " + i + "\r\n")) +
        "25/03/2021,10:11:12,High process,EV1,SRC1,50.0,degC,On,Off\r\n26/03/2021,08:00:00,Low process,EV2,SRC2,10.0,bar,Off,On\r\n";

    static string Write(string folder, string name, string text)
    {
        string path = Path.Combine(folder, name);
        // Plain and encoded files both use Encoding.Default, so both give the parser the same
        // characters.
        File.WriteAllText(path, text, Encoding.Default);
        return path;
    }

    /// <summary>Writes the text as the recorder's encrypted CSV: four leading bytes, then each byte bit-reversed.</summary>
    static string WriteEncrypted(string folder, string name, string text)
    {
        var bytes = Encoding.Default.GetBytes(text).Select(b =>
        {
            int reversed = 0;
            for (int bit = 0; bit < 8; bit++)
                reversed |= ((b >> bit) & 1) << (7 - bit);
            return (byte)reversed;
        });
        string path = Path.Combine(folder, name);
        File.WriteAllBytes(path, new byte[] { 1, 2, 3, 4 }.Concat(bytes).ToArray());
        return path;
    }

    static string[] Columns(DataTable table) => table.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray();

    static object[][] Rows(DataTable table) => table.Rows.Cast<DataRow>().Select(r => r.ItemArray).ToArray();

    [Fact]
    public void AlarmLogInPlainCsvParsesIntoItsRowsAndColumns()
    {
        bool valid = false;
        var table = AlarmLogParser.ParseFile(Write(BusinessLogicTests.TempFolder(), "alarm.E01", Alarm), ref valid);

        Assert.Equal(new[] { "Date/Time", "Type", "Event Tag", "Source Tag", "Trip Value", "Units", "State", "Ack" }, Columns(table));
        Assert.Equal(new object[] { First, "High process", "EV1", "SRC1", "50.0", "degC", "On", "Off" }, Rows(table)[0]);
        Assert.Equal(new object[] { Second, "Low process", "EV2", "SRC2", "10.0", "bar", "Off", "On" }, Rows(table)[1]);
    }

    [Fact]
    public void AuditLogInPlainCsvParsesIntoItsRowsAndColumns()
    {
        string audit = "Audit Log,TAG-1,SN123,1,2,4\r\n" + string.Concat(Enumerable.Range(1, 5).Select(i => "Header " + i + "\r\n")) +
            "25/03/2021,10:11:12,Login,Operator logged in,OP1\r\nnot a date,10:11:12,Login,Skipped,OP1\r\n26/03/2021,08:00:00,Logout,Operator logged out,OP1\r\n";
        bool valid = false;
        var table = AuditLogParser.ParseFile(Write(BusinessLogicTests.TempFolder(), "audit.A01", audit), ref valid);

        Assert.Equal(new[] { "Date/Time", "Event", "Description", "Operator Id" }, Columns(table));
        // Only the two rows with valid dates remain; the row reading "not a date" is dropped.
        Assert.Equal(new[] { new object[] { First, "Login", "Operator logged in", "OP1" }, new object[] { Second, "Logout", "Operator logged out", "OP1" } }, Rows(table));
    }

    [Fact]
    public void BatchLogCsvParsesIntoTheColumnsOfItsHeaderLine()
    {
        // The batch parser reads the CSV only in its encrypted form (XE?); a plain-text batch file gives null.
        string batch = "Batch Log,TAG-1,SN123,1,2,4\r\n" + string.Concat(Enumerable.Range(1, 4).Select(i => "Header " + i + "\r\n")) +
            "Date,Time,Event,Batch,Operator,\r\n25/03/2021,10:11:12,Start,B001,OP1,\r\n26/03/2021,08:00:00,Stop,B001,OP1\r\n";
        string folder = BusinessLogicTests.TempFolder();
        bool valid = false;
        var table = BatchLogParser.ParseFile(WriteEncrypted(folder, "batch.XE1", batch), ref valid);

        // Date and Time merge into Date/Time, and the header line's trailing comma adds no column.
        Assert.Equal(new[] { "Date/Time", "Event", "Batch", "Operator" }, Columns(table));
        Assert.Equal(new[] { new object[] { First, "Start", "B001", "OP1" }, new object[] { Second, "Stop", "B001", "OP1" } }, Rows(table));
        Assert.Null(BatchLogParser.ParseFile(Write(folder, "batch.A01", batch), ref valid));
    }

    [Fact]
    public void TotalizerLogInPlainCsvParsesIntoTheColumnsOfItsHeaderLine()
    {
        // Fourteen header lines come before the column line here, against seven in the alarm
        // sample and five in the audit one.
        string totalizer = "Totalizer Log,TAG-1,SN123,1,2,3,4,4\r\n" + string.Concat(Enumerable.Range(1, 14).Select(i => "Header " + i + "\r\n")) +
            "Date,Time,Total1,Total2,\r\n25/03/2021,10:11:12,12.5,7,\r\n26/03/2021,08:00:00,13.0,8,\r\n";
        bool valid = false;
        var table = TotalizerLogParser.ParseFile(Write(BusinessLogicTests.TempFolder(), "totalizer.T01", totalizer), ref valid);

        Assert.Equal(new[] { "Date/Time", "Total1", "Total2" }, Columns(table));
        Assert.Equal(new[] { new object[] { First, "12.5", "7" }, new object[] { Second, "13.0", "8" } }, Rows(table));
    }

    [Fact]
    public void EncryptedCsvParsesToTheSameRowsAsThePlainFile()
    {
        string folder = BusinessLogicTests.TempFolder();
        bool valid = false;
        var plain = AlarmLogParser.ParseFile(Write(folder, "alarm.E01", Alarm), ref valid);
        // The decoded copy goes to the temp folder under the file's own name.
        var encrypted = AlarmLogParser.ParseFile(WriteEncrypted(folder, Path.GetFileName(folder) + ".EE1", Alarm), ref valid);

        Assert.Equal(2, encrypted.Rows.Count);
        Assert.Equal(Rows(plain), Rows(encrypted));
        // Naming the file after its random folder keeps the copy in the shared temp folder unique
        // to this run.
        Assert.True(File.Exists(Path.Combine(Path.GetTempPath(), Path.GetFileName(folder) + ".EE1")));
    }

    static byte[] AlarmRecord(DateTime time, string eventTag, ushort channel)
    {
        // A 512-byte record with fields at fixed offsets; Seal is applied once every field is
        // written.
        var record = new byte[512];
        BusinessLogicTests.LocalTime(record, time);
        BusinessLogicTests.Text(record, 96, eventTag);
        BusinessLogicTests.Text(record, 140, "50.0");
        BusinessLogicTests.Text(record, 156, "SRC1");
        BitConverter.GetBytes((short)2).CopyTo(record, 202);
        BitConverter.GetBytes((ushort)1).CopyTo(record, 282);
        BusinessLogicTests.Text(record, 284, "degC");
        record[308] = 1;
        BitConverter.GetBytes(channel).CopyTo(record, 330);
        BusinessLogicTests.Seal(record, 0);
        return record;
    }

    [Fact]
    public void PriderixAlarmLogSetsIsCheckSumValidFromItsRecordChecksums()
    {
        string folder = BusinessLogicTests.TempFolder();
        // Two records, on channels 3 and 4, in a log of one process group, PG1.
        var file = BusinessLogicTests.LogFile("TAG-1", "SN123", new[] { "PG1" }, AlarmRecord(First, "EV1", 3), AlarmRecord(Second, "EV2", 4));
        string good = Path.Combine(folder, "good.EX1"), broken = Path.Combine(folder, "broken.EX1");
        File.WriteAllBytes(good, file);
        // Changes one byte past the first 1024, giving a second file that differs from the good
        // one in just that place.
        file[1024 + 400]++;
        File.WriteAllBytes(broken, file);

        bool valid = false;
        var table = AlarmLogParser.ParseFile(good, ref valid);
        Assert.True(valid);
        // Binary records give the CSV columns plus three more, here PG1, channel 3 and 1.
        Assert.Equal(new object[] { First, "High process", "EV1", "SRC1", "50.0", "degC", "On", "Off", "PG1", "3", "1" }, Rows(table)[0]);
        // Columns 0, 2 and 9 of the second row are the time, the event tag and the channel.
        Assert.Equal(new object[] { Second, "EV2", "4" }, new[] { 0, 2, 9 }.Select(i => table.Rows[1][i]));

        // valid was true after the good file, so false here shows the parser clears it. The
        // altered file still yields both rows.
        Assert.Equal(2, AlarmLogParser.ParseFile(broken, ref valid).Rows.Count);
        Assert.False(valid);
    }
}
