/*
 * Exercises the static data-access classes against a private copy of the template Access
 * databases. NewDatabaseFolder copies the templates and points DatabaseParameters.databaseLocation
 * at the copy, so every test calls it before any database call. Because that location and the
 * resource manager are statics, the assembly attribute runs tests one at a time. Each test adds
 * rows, reads them back through the listing methods, then deletes them and checks the tables are
 * empty. NewSchedule, AddDays, Batch and ChannelFile build the rows those calls take.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using DataManagerPro.DataAccess;
using DataManagerPro.DataAccess.DTO;
using DataManagerPro.DataAccess.Utility;
using Xunit;

// The parts keep their state in statics (database location, resource managers), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DataAccessTests
{
    /// <summary>
    /// A fresh folder holding the template databases the build makes, set as the database location.
    /// </summary>
    internal static string NewDatabaseFolder()
    {
        // The resource manager is static state shared by every test; it is set here so each test
        // that starts with this call has it.
        LanguageStringManager.resourceManager = new ResourceManager("DataManagerResources.ResourceDMP", Assembly.Load("DataManagerResources"));
        // A random name gives each call a new, empty folder, so no test sees another's rows.
        string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Directory.CreateDirectory(folder);
        // Later tests open Common.mdb and settings.mdb from this copy by path.
        foreach (string template in Directory.GetFiles(Path.Combine(ResourceTests.RepositoryRoot, "bin", "Database Files"), "*.mdb"))
            File.Copy(template, Path.Combine(folder, Path.GetFileName(template)));
        // The location is set only after the copies exist; every database call that follows reads
        // from this folder.
        DatabaseParameters.databaseLocation = folder;
        return folder;
    }

    /// <summary>
    /// Fills one GARRERIA row in memory from the id, giving "Plant 1" and "REC1" for id 1. The
    /// other three transfer times share one fixed early value. Nothing is saved until
    /// UpdateGarreriaDetails is called with the table.
    /// </summary>
    static DataRow NewSchedule(DataTable garreria, int id, DateTime firstTransfer)
    {
        DataRow row = garreria.NewRow();
        row["ScheduleID"] = id;
        row["ScheduleName"] = "Plant " + id;
        row["InstrumentTag"] = "REC" + id;
        row["UnitIPAddress"] = "10.0.0." + id;
        // Port 21 is the port the instrument and download-status lookups pass later.
        row["PortNumber"] = 21;
        row["Hourly"] = false;
        row["FirstTransfer"] = firstTransfer;
        row["SecondTransfer"] = row["ThirdTransfer"] = row["FourthTransfer"] = new DateTime(1901, 1, 1);
        row["OnProgramStart"] = true;
        garreria.Rows.Add(row);
        return row;
    }

    /// <summary>
    /// Starts the new row ids at FindMaxID's result and adds one per day, with columns in the order
    /// id, schedule, day. With days "1" and "3" and a start of n, the rows are (n, s, "1") and (n +
    /// 1, s, "3").
    /// </summary>
    static void AddDays(int scheduleId, params string[] days)
    {
        DataTable table = CommonDatabase.GetScheduleTimeandDaysDetails(Mode.Add, 0);
        int id = CommonDatabase.FindMaxID("ScheduleTimeandDays", "ScheduleDayTimeID");
        foreach (string day in days)
            table.Rows.Add(id++, scheduleId, day);
        CommonDatabase.UpdateScheduleTimeandDaysDetails(Mode.Add, scheduleId, out bool saved, table);
        Assert.True(saved);
    }

    [Fact]
    public void ADownloadScheduleWithItsDaysIsAddedReadModifiedAndDeleted()
    {
        NewDatabaseFolder();
        int id = CommonDatabase.FindMaxID("GARRERIA", "ScheduleID");
        // In Add mode the returned table is used only for its columns; NewSchedule fills its rows.
        DataTable garreria = CommonDatabase.GetGarreriaDetails(Mode.Add, 0);
        NewSchedule(garreria, id, new DateTime(2000, 1, 1, 9, 30, 0));
        CommonDatabase.UpdateGarreriaDetails(Mode.Add, id, out bool saved, garreria);
        Assert.True(saved);
        AddDays(id, "1", "3");

        DataTable edit = CommonDatabase.GetGarreriaDetails(Mode.Edit, id);
        // The columns are read by position and expected back as boxed bools equal to NewSchedule's
        // Hourly false and OnProgramStart true.
        Assert.Equal(false, edit.Rows[0][8]);
        Assert.Equal(true, edit.Rows[0][15]);
        edit.Rows[0]["ScheduleName"] = "Renamed";
        CommonDatabase.UpdateGarreriaDetails(Mode.Edit, id, out saved, edit);
        Assert.True(saved);
        Assert.True(CommonDatabase.ValidateDuplicateScheduleName("Plant 9"));
        // The instrument is found by the address and port that NewSchedule stored.
        Assert.True(CommonDatabase.CheckIfInstrumentAlreadyExists("10.0.0." + id, 21));

        var schedules = new DataTable();
        CommonDatabase.GetSchedulesfromGarreria(ref schedules);
        // Single also shows that the edit replaced the row rather than adding a second one.
        Assert.Equal("Renamed", schedules.Rows.Cast<DataRow>().Single()["ScheduleName"]);
        Assert.Equal(new[] { "1", "3" }, CommonDatabase.GetScheduleTimeandDays(id).Rows.Cast<DataRow>().Select(r => r["DayOfWeek"]));
        // With the one schedule saved, FindMaxID now yields 2.
        Assert.Equal(2, CommonDatabase.FindMaxID("GARRERIA", "ScheduleID"));

        // The schedule and its days live in separate tables, so both deletes are needed for both
        // counts below to reach zero.
        CommonDatabase.DeleteGarreriaSchedules(id, ref schedules);
        CommonDatabase.DeleteDaysDetails(id);
        Assert.Equal(0, CommonDatabase.GetGarreriaSchedules().Rows.Count);
        Assert.Equal(0, CommonDatabase.GetScheduleTimeandDays(id).Rows.Count);
    }

    [Fact]
    public void ASchedulesTransferTimeIsFoundByJetDateLiteralsOnItsDaysWhileIdle()
    {
        string folder = NewDatabaseFolder();
        // This value falls on a Monday, so (int)now.DayOfWeek is 1, the day both schedules are
        // given.
        DateTime now = new DateTime(2026, 12, 14, 14, 30, 0);
        DataTable garreria = CommonDatabase.GetGarreriaDetails(Mode.Add, 0);
        // The two transfers differ by one minute, and their date part is not now's. Finding only
        // Plant 1 shows that the lookup matches the time of day.
        NewSchedule(garreria, 1, new DateTime(2000, 1, 1, 14, 30, 0));
        NewSchedule(garreria, 2, new DateTime(2000, 1, 1, 14, 31, 0));
        // One call saves both rows in the table.
        CommonDatabase.UpdateGarreriaDetails(Mode.Add, 1, out bool saved, garreria);
        AddDays(1, "1");
        AddDays(2, "1");

        DataTable due = CommonDatabase.GetGarreriaSchedules(now, (int)now.DayOfWeek, folder + @"\Common.mdb");
        Assert.Equal("Plant 1", due.Rows.Cast<DataRow>().Single()["ScheduleName"]);
        Assert.IsType<bool>(due.Rows[0]["Hourly"]);
        // Day 2 finds nothing because only day "1" was stored.
        Assert.Empty(CommonDatabase.GetGarreriaSchedules(now, 2, folder + @"\Common.mdb").Rows);

        // A status of 2 set by address and port hides schedule 1, and SetDownloadStatus(0) brings
        // it back, as the test's name says: due only while idle.
        CommonDatabase.SetDownloadStatus("10.0.0.1", 21, 2);
        Assert.Empty(CommonDatabase.GetGarreriaSchedules(now, 1, folder + @"\Common.mdb").Rows);
        CommonDatabase.SetDownloadStatus(0);
        Assert.Single(CommonDatabase.GetGarreriaSchedules(now, 1, folder + @"\Common.mdb").Rows);
    }

    [Fact]
    public void ATimeSyncEntryIsAddedListedAndDeleted()
    {
        NewDatabaseFolder();
        // The seven strings come back in the same order. The port alone returns as an int, 80.
        Assert.True(CommonDatabase.AddTimeSyncSchedule(new List<string> { "10.0.0.7", "80", "Weekly", "Mon,Wed", "0930", "user", "pwd" }));
        DataRow entry = CommonDatabase.GetTimeSyncDetails().Rows.Cast<DataRow>().Single();
        Assert.Equal(new object[] { "10.0.0.7", 80, "Weekly", "Mon,Wed", "0930", "user", "pwd" }, entry.ItemArray);

        // The delete takes the port first, then the address.
        CommonDatabase.DeleteTimeSyncDetails(80, "10.0.0.7");
        Assert.Empty(CommonDatabase.GetTimeSyncDetails().Rows);
    }

    [Fact]
    public void InstrumentsAreSavedWithTheDefaultOrGivenPortAndTheirCredentials()
    {
        NewDatabaseFolder();
        CommonDatabase.SaveInstruments("10.0.0.8");
        CommonDatabase.SaveInstruments("10.0.0.9:2121");
        CommonDatabase.SaveUserDetails("10.0.0.9", "secret", 2121, "operator", true);

        // An address without a port is stored with 21, and "host:port" is split. The address that
        // has no saved user ends in two spaces, because both credentials are empty when the
        // columns are joined.
        Assert.Equal(new[] { "10.0.0.8 21  ", "10.0.0.9 2121 operator secret" },
            CommonDatabase.PopulateInstruments().Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray)));
    }

    [Fact]
    public void AChartSignatureIsSavedWithItsPointAndTrace()
    {
        NewDatabaseFolder();
        var trace = new SignatureDetails { instrumentSerialNumber = "S1", instrumentTag = "REC", processGroupName = "PG1", channelTag = "TEMP" };
        // The point's time and value go in as strings and come back below as a DateTime and a
        // double.
        CommonDatabase.SaveChartSignature(CommonDatabase.FindMaxID("ChartSignature", "ChartSignatureID"), "operator",
            "2021-03-04 05:06:07", "12.5", "checked", trace);

        DataRow signature = CommonDatabase.GetApplicationChartSignature().Rows.Cast<DataRow>().Single();
        Assert.Equal(new DateTime(2021, 3, 4, 5, 6, 7), signature["PointDateTime"]);
        Assert.Equal(12.5, signature["PointValue"]);
        Assert.Equal("S1 REC PG1 TEMP", string.Join(" ", signature["InstrumentSerialNumber"], signature["InstrumentTag"], signature["ProcessGroup"], signature["ChannelTag"]));

        CommonDatabase.DeleteChartSignature("S1", "REC", "PG1", "TEMP");
        Assert.Empty(CommonDatabase.GetApplicationChartSignature().Rows);
    }

    /// <summary>
    /// Only the date, event and batch number vary; the unused field pairs are empty strings.
    /// </summary>
    static BatchFileDetailInfo Batch(DateTime date, string eventName, string batchNo) => new BatchFileDetailInfo
    {
        BatchLogDate = date, Instrument = "REC(S1)", Event = eventName, Group = "PG1", Field1Title = "Product", Field1 = "Milk",
        Field2Title = "", Field2 = "", Field3Title = "", Field3 = "", Batch = batchNo, Operator = "op", ScreenInterval = "60", DS = "0"
    };

    [Fact]
    public void BatchLogRecordsAreInsertedOnceReadAsStartsAndStopsAndDeletedUpToADate()
    {
        NewDatabaseFolder();
        var day = new DateTime(2021, 3, 4, 8, 0, 0);
        var records = new List<BatchFileDetailInfo> { Batch(day, "Start", "B1"), Batch(day.AddHours(2), "Stop", "B1"), Batch(day.AddDays(1), "Start", "B2") };
        BatchData.InsertBacthLogfiletoDb(records);
        // The second insert of the same records adds nothing, as the counts below show: two starts
        // and one stop.
        BatchData.InsertBacthLogfiletoDb(records);

        DataTable starts = BatchData.GetStartBatches();
        // Column 10 holds the batch number, column 0 the log date and column 14 a bool flag.
        Assert.Equal(new[] { "B1", "B2" }, starts.Rows.Cast<DataRow>().Select(r => r[10]));
        Assert.Equal(day, starts.Rows[0][0]);
        Assert.Equal(true, starts.Rows[0][14]);
        Assert.Single(BatchData.GetStopBatches().Rows);
        Assert.Equal("REC(S1) PG1", string.Join(" ", BatchData.GetBatchInstrumentfromDb().Rows[0].ItemArray));

        // The cutoff equals B1's stop time, and both of B1's records go, so the comparison
        // includes the cutoff itself.
        BatchData.DeleteOlderThanForBatch(day.AddHours(2));
        Assert.Equal("B2", BatchData.GetStartBatches().Rows.Cast<DataRow>().Single()[10]);
        Assert.Empty(BatchData.GetStopBatches().Rows);
    }

    static FileDetailInfo ChannelFile(string fileName, DateTime start, DateTime end) => new FileDetailInfo
    {
        InstrumentSerialNumber = "S1", InstrumentTag = "REC", ProcessGroup = "PG1", ChannelName = "CH1", ChannelTag = "TEMP",
        FileName = fileName, RecordStartDate = start, RecordEndDate = end, FileSignatureInfo = 0
    };

    [Fact]
    public void ImportedFilesAreRecordedOnceExtendedListedAndRemoved()
    {
        NewDatabaseFolder();
        var start = new DateTime(2021, 3, 4);
        // Files a, b and c share a channel and a start but end at 1, 3 and 2 hours.
        DataManagerProDatabase.ImportFileDetailToDataBase(new List<FileDetailInfo> { ChannelFile(@"REC(S1)\PG1\CH1\a.B01", start, start.AddHours(1)) }, false);
        DataManagerProDatabase.ImportFileDetailToDataBase(new List<FileDetailInfo> { ChannelFile(@"REC(S1)\PG1\CH1\b.B01", start, start.AddHours(3)) }, false);
        DataManagerProDatabase.ImportFileDetailToDataBase(new List<FileDetailInfo> { ChannelFile(@"REC(S1)\PG1\CH1\c.B01", start, start.AddHours(2)) }, false);
        DataManagerProDatabase.ImportFileDetailToDataBase(new List<FileDetailInfo> { ChannelFile(@"REC(S1)\PG1\CH1\d.B02", start.AddDays(1), start.AddDays(2)) }, false);

        // Only b and d are listed: the shared-start entry keeps b, the latest end, and c, imported
        // after it with an earlier end, does not replace it.
        Assert.Equal(new[] { @"REC(S1)\PG1\CH1\b.B01", @"REC(S1)\PG1\CH1\d.B02" },
            DataManagerProDatabase.GetFilesForSelectedChannel("REC", "S1", "PG1", "TEMP", "CH1").Rows.Cast<DataRow>().Select(r => r[0]));
        Assert.Equal(@"REC(S1)\PG1\CH1\b.B01", DataManagerProDatabase.GetSelectedFileDetails("REC", "S1", "PG1").Rows[0][4]);
        Assert.Single(DataManagerProDatabase.GetFileList(start.AddHours(3)).Rows);

        // The cutoff equals b's end and b's record is removed, leaving d as the one row that
        // DeleteFilesFromDatabase reports.
        DataManagerProDatabase.DeleteOlderThanSelectedTime(start.AddHours(3));
        Assert.Equal(1, DataManagerProDatabase.DeleteFilesFromDatabase("S1", "REC", "PG1", @"REC(S1)\PG1\CH1\d.B02", "CH1", "TEMP"));
        Assert.Empty(DataManagerProDatabase.GetInstrumentObjectTreefromDB("select * from FileDetails").Rows);
    }

    [Fact]
    public void SavedDatabaseLocationsAreStoredInTheSettingsDatabase()
    {
        NewDatabaseFolder();
        // The settings database sits at a fixed machine-wide path. Any existing file is moved
        // aside to .kept and restored in the finally block.
        string settings = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "DataManagerPro", "settings.mdb");
        string kept = settings + ".kept";
        Directory.CreateDirectory(Path.GetDirectoryName(settings));
        if (File.Exists(settings))
            File.Move(settings, kept);
        File.Copy(Path.Combine(DatabaseParameters.databaseLocation, "settings.mdb"), settings);
        try
        {
            // SaveDBLocation sets the DatabaseParameters statics as well as writing the six values
            // to the settings table.
            DatabaseManager.SaveDBLocation(@"\\server\data", @"\\server\backup", "user", "", "", "");
            Assert.Equal(@"\\server\data", DatabaseParameters.databaseLocation);
            Assert.Equal(@"\\server\backup", DatabaseParameters.databaseBackupLocation);

            var stored = new DataTable();
            new Jet.OleDbDataAdapter("select * from settings", DatabaseManager.OpenSettingsDatabase()).Fill(stored);
            Assert.Equal(new object[] { @"\\server\data", @"\\server\backup", "user", "", "", "" }, stored.Rows.Cast<DataRow>().Single().ItemArray);
        }
        finally
        {
            File.Delete(settings);
            if (File.Exists(kept))
                File.Move(kept, settings);
        }
    }

    [Fact]
    public void TheStructureDatabaseHoldsTheSchemaEightLayouts()
    {
        NewDatabaseFolder();
        DataTable structure = StructureDatabase.GetFileStructureDetailsFromDb();
        // Both values are read by column position from the first schema-8 row of each data type.
        Assert.Equal(512, structure.Select("SchemaValue=8 and DataType=0")[0][10]);
        Assert.Equal(12, structure.Select("SchemaValue=8 and DataType=1")[0][21]);
    }
}
