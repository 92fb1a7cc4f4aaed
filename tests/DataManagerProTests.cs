using System;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using DataManagerPro.DataAccess;
using DataManagerPro.DataAccess.DTO;
using DataManagerPro.DataAccess.Utility;
using DataManagerPro_Utility;
using DataManagerProfessional;
using FileTransferProtocol;
using LogManager;
using Xunit;

/// <summary>
/// The main program (004): its main window, created as Program.Main creates it, on a made
/// database folder that settings.mdb names.
/// </summary>
public class DataManagerProTests
{
    /// <summary>
    /// Runs in an application domain of its own that reads the main program's configuration
    /// (DataManagerPro.exe.config, built beside the tests) as the program does.
    /// </summary>
    public class MainWindowProbe : MarshalByRefObject
    {
        public string[] Open()
        {
            // As Program.Main does before it creates the window.
            var texts = new ResourceManager("DataManagerResources.ResourceDMP", Assembly.Load("DataManagerResources"));
            LanguageStringManager.resourceManager = FtpClient.resourceManager = ApplicationLog.resourceManager = texts;
            using (var window = new DataManagerProfessional.UI.DataManagerProfessional())
            {
                return new[]
                {
                    (GlobalData.mdiForm == window).ToString(), window.IsMdiContainer.ToString(), (window.Controls["panel1"] != null).ToString(),
                    DatabaseParameters.databaseLocation, DatabaseParameters.databaseBackupLocation, DatabaseParameters.databaseLocationUserName,
                    // structure.mdb's layouts of the PRIDERIX binary files (schema 8), analog and digital.
                    GlobalData.binaryFileStructureDataTable.Select("SchemaValue=8").Length.ToString(),
                    GlobalData.globalSettings.MaximumRecordsRead.ToString(), GlobalData.globalSettings.MaximumDataRange.ToString(),
                    GlobalData.assignedAdmin,
                    (GlobalData.globalCultureInfo == Thread.CurrentThread.CurrentUICulture).ToString(),
                    CultureSupport.GlobalMonthsList.Count.ToString(), CultureSupport.GlobalMonthsList["Jan"],
                };
            }
        }
    }

    [Fact]
    public void TheMainWindowLoadsTheStartUpValuesNothingElseSets()
    {
        string folder = DataAccessTests.NewDatabaseFolder();
        string settings = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "DataManagerPro", "settings.mdb");
        string kept = settings + ".kept";
        Directory.CreateDirectory(Path.GetDirectoryName(settings));
        if (File.Exists(settings))
            File.Move(settings, kept);
        File.Copy(Path.Combine(folder, "settings.mdb"), settings);
        // GetAllCulturesFromLanguages reads LanguageCultures.xml from Application.StartupPath,
        // which in a test is the test host's folder.
        string cultures = Path.Combine(Application.StartupPath, "LanguageCultures.xml");
        bool placed = !File.Exists(cultures);
        if (placed)
            File.Copy(Path.Combine(ResourceTests.RepositoryRoot, "bin", "LanguageCultures.xml"), cultures);
        string tests = Path.GetDirectoryName(new Uri(typeof(DataManagerProTests).Assembly.CodeBase).LocalPath);
        AppDomain program = AppDomain.CreateDomain("DataManagerPro", null,
            new AppDomainSetup { ApplicationBase = tests, ConfigurationFile = Path.Combine(tests, "DataManagerPro.exe.config") });
        try
        {
            DatabaseManager.SaveDBLocation(folder, folder + "/backup", "operator", "", "", "");
            var probe = (MainWindowProbe)program.CreateInstanceAndUnwrap(typeof(MainWindowProbe).Assembly.FullName, typeof(MainWindowProbe).FullName);

            // The read limits as the user settings' defaults, the administrator as 004's app.config ships it.
            Assert.Equal(new[] { "True", "True", "True", folder, folder + "/backup", "operator", "2", "24000", "100000", "admin", "True", "12", "Jan" },
                probe.Open());
        }
        finally
        {
            AppDomain.Unload(program);
            if (placed)
                File.Delete(cultures);
            File.Delete(settings);
            if (File.Exists(kept))
                File.Move(kept, settings);
        }
    }
}
