/*
 * Exercises the queue manager's screens inside the test process: each test builds a form on a UI
 * thread through TestSupport.OnUiThread, edits its grids and text boxes through their private
 * fields, calls the click handlers directly, then checks the message box texts returned and the
 * files written. Grid fetches a form's grid by field name, and OpenForm fetches the latest open
 * form of a type, which is how the tests reach the mappings form that a click in the task grid
 * opens. The settings test restores the exe config afterwards.
 */
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Fenvato.QueueManager;
using Fenvato.QueueManager.AppCode;
using Fenvato.QueueManager.Gui;
using Xunit;

namespace Fenvato.Tests
{
    /// <summary>
    /// The screens of the queue manager's menu, driven through their own handlers.
    /// </summary>
    public class ScreenTests
    {
        private static DataGridView Grid(Form form, string name)
        {
            return TestSupport.Field<DataGridView>(form, name);
        }

        private static T OpenForm<T>() where T : Form
        {
            // Application.OpenForms keeps forms in the order they were opened, so Last picks the
            // one the preceding click opened; it throws when none of that type is open.
            return Application.OpenForms.OfType<T>().Last();
        }

        #region Settings, Search and About

        [Fact]
        public void SettingsScreenSavesAnEditedValue()
        {
            // The whole config file is kept as bytes and written back in finally, since saving
            // from the settings screen rewrites the exe config that later tests read.
            string configFile = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).FilePath;
            byte[] originalFile = File.ReadAllBytes(configFile);
            string original = ConfigurationManager.AppSettings["Subject"];
            try
            {
                var messages = TestSupport.OnUiThread(() =>
                {
                    FrmSettings settings = new FrmSettings();
                    settings.Show();
                    // Each settings row holds the key in its first cell and the value in its
                    // second; Single requires the Subject row to appear exactly once.
                    DataGridViewRow subject = Grid(settings, "dgSettings").Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "Subject");
                    Assert.Equal(original, subject.Cells[1].Value);
                    subject.Cells[1].Value = "Edited subject";
                    TestSupport.Handler(settings, "btnSave_Click");
                });

                Assert.StartsWith("Settings have been saved successfully.", Assert.Single(messages));
                // The saved value is read from the file itself rather than ConfigurationManager,
                // whose AppSettings are cached once read.
                Assert.Equal("Edited subject", XDocument.Load(configFile).Descendants("add").Single(a => (string)a.Attribute("key") == "Subject").Attribute("value").Value);
            }
            finally
            {
                File.WriteAllBytes(configFile, originalFile);
            }
        }

        [Fact]
        public void SearchLogListsTheLinesThatHoldTheSearchedText()
        {
            // The activity log is deleted first so that only the three entries written here are
            // searched.
            File.Delete(Path.Combine(Application.StartupPath, ConfigurationManager.AppSettings["AppLogFile"] + ".txt"));
            Logger.MakeEntry("JS4K2P", "7XQ1", "5", "", "7XQ1", "10", "", "", "", "PNR Moved Successfully!", "", "Success");
            Logger.MakeEntry("UNM4P1", "7XQ1", "5", "", "", "", "", "9", "C9", "PNR Moved to Fail Queue", "No Mapping matched", "true");
            Logger.MakeEntry("JS4K2P", "7XQ1", "10", "", "7XQ1", "11", "", "", "", "PNR Moved Successfully!", "", "Success");
            string[] found = null;
            string[] foundForEmpty = null;

            var messages = TestSupport.OnUiThread(() =>
            {
                SearchLog search = new SearchLog();
                search.Show();
                // The search text is lower case and still finds the upper-case locator; it lists
                // both JS4K2P entries and not the UNM4P1 one.
                TestSupport.Field<TextBox>(search, "txtSearch").Text = "js4k2p";
                TestSupport.Handler(search, "btnSearch_Click");
                found = TestSupport.Field<ListBox>(search, "lstResults").Items.Cast<string>().ToArray();
                // An empty search raises a prompt and leaves the result list empty instead of
                // listing every line.
                TestSupport.Field<TextBox>(search, "txtSearch").Text = string.Empty;
                TestSupport.Handler(search, "btnSearch_Click");
                foundForEmpty = TestSupport.Field<ListBox>(search, "lstResults").Items.Cast<string>().ToArray();
            });

            Assert.Equal(2, found.Length);
            Assert.All(found, l => Assert.Contains("|JS4K2P |", l));
            Assert.Empty(foundForEmpty);
            Assert.Equal("Please enter a PNR, PCC or text to search for.", Assert.Single(messages));
        }

        [Fact]
        public void AboutBoxShowsTheVersion()
        {
            string version = null;
            // The about box is only constructed, not shown, and its version label is read straight
            // away.
            TestSupport.OnUiThread(() => version = TestSupport.Field<Label>(new AboutBox1(), "labelVersion").Text);

            Assert.Equal("Version 13.1.0.5", version);
        }

        #endregion

        #region Task Maintenance and Mappings

        [Fact]
        public void TaskMaintenanceLoadsAndSavesTheTaskFileInDefaultMode()
        {
            TestSupport.LayTaskFiles();

            var messages = TestSupport.OnUiThread(() =>
            {
                FrmTaskMain taskMain = new FrmTaskMain();
                taskMain.Show();
                DataGridView grid = Grid(taskMain, "dgTaskMain");
                // Three rows stand for the two tasks plus the grid's new row, since only two tasks
                // come back after the save.
                Assert.Equal(3, grid.Rows.Count);
                // The mapping column offers mapping names without the .xml extension.
                Assert.Contains("AgentMapping", ((DataGridViewComboBoxColumn)grid.Columns["mappingFile"]).Items.Cast<string>());
                Assert.Equal("C1", grid.Rows[1].Cells["FCat"].Value);
                grid.Rows[0].Cells["addNote"].Value = "Y";
                grid.Rows[0].Cells["Notepad"].Value = "SEEN BY QM";
                TestSupport.Handler(taskMain, "btnSaveSettings_Click");
            });

            Assert.Equal("Task Maintenance file has been saved successfully.", Assert.Single(messages));
            // Saving writes every task back; the untouched second task keeps its note text from
            // the file.
            Assert.Equal(new[] { "7XQ1|5||Y|SEEN BY QM|AgentMapping", "7XQ1|6|C1|Y|QUEUE MANAGER CHECKED|AgentMapping" },
                         Utilities.LoadTaskMaintFile().Select(t => string.Join("|", t.FromPCC, t.FromQueue, t.FromCategory, t.AddNote, t.Notepad, t.Mapping)));
        }

        [Fact]
        public void TaskMaintenanceLoadsAndSavesTheTaskFileInUtkMode()
        {
            TestSupport.InUtkMode(() =>
            {
                var messages = TestSupport.OnUiThread(() =>
                {
                    FrmTaskMain taskMain = new FrmTaskMain();
                    taskMain.Show();
                    DataGridView grid = Grid(taskMain, "dgTaskMainUTK");
                    Assert.Equal(3, grid.Rows.Count);
                    Assert.Equal("BA,LH", grid.Rows[0].Cells["Airline"].Value);
                    // Only Days of the second task changes; the first task's airline list must
                    // survive the save as one field.
                    grid.Rows[1].Cells["Days"].Value = "7";
                    TestSupport.Handler(taskMain, "btnSaveSettings_Click");
                });

                Assert.Equal("Task Maintenance file has been saved successfully.", Assert.Single(messages));
                Assert.Equal(new[] { "7XQ1|BA,LH|3", "8YR2||7" },
                             Utilities.LoadTaskMaintFileFCL().Select(t => string.Join("|", t.FromPCC, t.Airline, t.Days)));
            });
        }

        [Fact]
        public void MappingsScreenEditsAMappingAndCreatesANewOne()
        {
            TestSupport.LayTaskFiles();
            File.Delete("NEWMAP.xml");
            object newRowMapping = null;

            var messages = TestSupport.OnUiThread(() =>
            {
                FrmTaskMain taskMain = new FrmTaskMain();
                taskMain.Show();
                DataGridView tasks = Grid(taskMain, "dgTaskMain");
                // A click on the cell at column 6 of a task row opens frmMappings for that row's
                // mapping file.
                TestSupport.Handler(taskMain, "dgTaskMain_CellClick", new DataGridViewCellEventArgs(6, 0));
                frmMappings browse = OpenForm<frmMappings>();
                DataGridView mappings = Grid(browse, "dgMapping");
                // Six rows: the five mappings of the file and the grid's new row.
                Assert.Equal(6, mappings.Rows.Count);
                mappings.Rows[0].Cells["QueueNo"].Value = "17";
                TestSupport.Handler(browse, "btnSaveStng_Click");

                // The new task row has no mapping file yet, so the mapping created from its click
                // is written back into that row's mapping cell when it is saved.
                int row = tasks.Rows.Add("7XQ1", "7", "", "N", "", null);
                TestSupport.Handler(taskMain, "dgTaskMain_CellClick", new DataGridViewCellEventArgs(6, row));
                frmMappings create = OpenForm<frmMappings>();
                TestSupport.Handler(create, "btnNew_Click");
                TestSupport.Field<TextBox>(create, "txtMapping").Text = "NEWMAP";
                // Values follow the mapping grid's column order: agent name, queue 18, destination
                // PCC and the NAME rule are what the checks below read.
                Grid(create, "dgMapping").Rows.Add("", "", "ANNA LEE", "", "", "", "18", "", "7XQ1", "NAME");
                TestSupport.Handler(create, "btnSaveStng_Click");
                newRowMapping = tasks.Rows[row].Cells["mappingFile"].Value;
            });

            Assert.Equal(new[] { "Mapping file has been saved successfully", "Mapping file has been saved successfully" }, messages);
            // Only the first mapping's queue changed, to 17; the others keep 11 to 14.
            Assert.Equal(new[] { "17", "11", "12", "13", "14" }, Utilities.LoadMappingFile(XElement.Load("AgentMapping.xml")).Select(m => m.QueueNo));
            Mapping created = Utilities.LoadMappingFile(XElement.Load("NEWMAP.xml")).Single();
            Assert.Equal("ANNA LEE|18|7XQ1|NAME", string.Join("|", created.AgentName, created.QueueNo, created.DestPCC, created.DistributedBy));
            Assert.Equal("NEWMAP", newRowMapping);
        }

        [Fact]
        public void MappingsScreenUsesAnExistingFileFromAnotherFolder()
        {
            TestSupport.LayTaskFiles();
            // A folder with a unique name keeps the copied file apart from the working folder.
            string otherFolder = Path.Combine(Path.GetTempPath(), "fenvato-" + System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(otherFolder);
            // Any OTHERMAP.xml left in the working folder is removed, so the rows loaded can only
            // come from the other folder.
            File.Delete("OTHERMAP.xml");
            File.Copy("AgentMapping.xml", Path.Combine(otherFolder, "OTHERMAP.xml"));
            int rows = 0;
            string name = null;

            TestSupport.OnUiThread(() =>
            {
                FrmTaskMain taskMain = new FrmTaskMain();
                taskMain.Show();
                int row = Grid(taskMain, "dgTaskMain").Rows.Add("7XQ1", "7", "", "N", "", null);
                TestSupport.Handler(taskMain, "dgTaskMain_CellClick", new DataGridViewCellEventArgs(6, row));
                frmMappings mappings = OpenForm<frmMappings>();
                // Choosing the existing file loads all its rows and takes the mapping name from
                // the file name without its extension.
                TestSupport.Handler(mappings, "btnExisting_Click");
                rows = Grid(mappings, "dgMapping").Rows.Count;
                name = TestSupport.Field<TextBox>(mappings, "txtMapping").Text;
            }, DialogResult.None, Path.Combine(otherFolder, "OTHERMAP.xml"));

            Assert.Equal(6, rows);
            Assert.Equal("OTHERMAP", name);
        }

        [Fact]
        public void SaveRefusesAnInvalidRowInEachScreen()
        {
            TestSupport.LayTaskFiles();
            // Both files are kept as bytes so the end can check that neither refused save touched
            // them.
            byte[] taskFile = File.ReadAllBytes("TaskMain.xml");
            byte[] mappingFile = File.ReadAllBytes("AgentMapping.xml");

            var messages = TestSupport.OnUiThread(() =>
            {
                FrmTaskMain taskMain = new FrmTaskMain();
                taskMain.Show();
                TestSupport.Handler(taskMain, "dgTaskMain_CellClick", new DataGridViewCellEventArgs(6, 0));
                frmMappings browse = OpenForm<frmMappings>();
                // The first mapping uses the SINE rule, so blanking its sine must stop the save
                // with its own message.
                Grid(browse, "dgMapping").Rows[0].Cells["AgentSine"].Value = string.Empty;
                TestSupport.Handler(browse, "btnSaveStng_Click");

                // A PCC with a hyphen is refused as not alphanumeric.
                Grid(taskMain, "dgTaskMain").Rows[0].Cells["FPCC"].Value = "7X-1";
                TestSupport.Handler(taskMain, "btnSaveSettings_Click");
            });

            // Each refused save raises exactly one message, in the order the saves were tried.
            Assert.Equal(new[] { "SINE is a required field", "From PCC should contain alphanumeric characters." }, messages);
            Assert.Equal(mappingFile, File.ReadAllBytes("AgentMapping.xml"));
            Assert.Equal(taskFile, File.ReadAllBytes("TaskMain.xml"));
        }

        #endregion
    }
}
