/*
 * Checks that ApplicationLog writes each entry on a new line after a day, month-name, year and
 * time stamp, and that once the log file is over 2 MiB the next write moves it to
 * applogbackup.log, replacing any earlier backup, and starts a new log holding only that entry.
 */
using System;
using System.IO;
using LogManager;
using Xunit;

public class LogManagerTests
{
    static string Read(string path)
    {
        // FileShare.ReadWrite lets this read open the file even while another handle still has it
        // open for writing, as the log may between Write and CloseLogFile.
        using (var s = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            return new StreamReader(s).ReadToEnd();
    }

    [Fact]
    public void WritesTimestampedLinesAndMovesALogOverTwoMegabytesToItsBackup()
    {
        ApplicationLog.Write("first entry", true);
        Assert.Matches(@"\r?\n\d\d-\w{3}-\d{4} \d\d:\d\d:\d\d: first entry", Read(ApplicationLog.LogFileName));

        // The log is closed first so the test can overwrite its file directly.
        ApplicationLog.CloseLogFile();
        string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "DataManagerPro");
        string backup = Path.Combine(folder, "applogbackup.log");
        // The backup of an earlier rollover gives way to the new one.
        File.WriteAllText(backup, "an earlier backup");
        // 2 * 1024 * 1024 + 1 = 2,097,153 bytes, one byte over the limit.
        File.WriteAllText(ApplicationLog.LogFileName, new string('x', 2 * 1024 * 1024 + 1));

        ApplicationLog.Write("after rollover", true);
        ApplicationLog.CloseLogFile();

        // A backup of exactly the padded size shows that the earlier backup text was replaced, not
        // appended to.
        Assert.Equal(2 * 1024 * 1024 + 1, new FileInfo(backup).Length);
        Assert.EndsWith(": after rollover", Read(ApplicationLog.LogFileName));
    }
}
