/*
 * Checks that the launcher, run in a fresh copy of the output folder, turns its ini settings and
 * CSV inputs into the queue manager's exe config and its XML task and mapping files. Each test
 * copies the output with CopyOut, edits the launcher's inputs in that copy, runs the launcher
 * there and reads the generated files back. Setting reads one appSettings value from the copy's
 * config.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace Fenvato.Tests
{
    /// <summary>
    /// The launcher, run from out/Launcher as its users run it.
    /// </summary>
    public class LauncherTests
    {
        private static string Setting(string outCopy, string key)
        {
            // Single throws unless exactly one add element has the key, so a missing or duplicated
            // setting fails the test as surely as a wrong value.
            return XDocument.Load(Path.Combine(outCopy, "Fenvato.QueueManager.exe.config")).Descendants("add")
                            .Single(a => (string)a.Attribute("key") == key).Attribute("value").Value;
        }

        [Fact]
        public void DefaultModeImportsSettingsAndConvertsTaskAndMappingFiles()
        {
            string outCopy = TestSupport.CopyOut();
            TestSupport.SetIni(outCopy, "AgentID", "TST99");
            TestSupport.SetIni(outCopy, "TAUValue", "5");
            TestSupport.SetIni(outCopy, "Subject", "Queue alert, test run");
            TestSupport.SetIni(outCopy, "FailQueCategory", "C8");
            TestSupport.SetIni(outCopy, "IsSendIterationEmail", "Y");
            TestSupport.SetIni(outCopy, "FromEmail", "queue-manager@example.com");
            // The password holds #, /, :, % and a backslash, and the config must keep it unchanged
            // through the import.
            TestSupport.SetIni(outCopy, "SMTPPassword", "p#ss-w/rd:50%\\x");

            string output = TestSupport.RunLauncher(outCopy);

            Assert.Contains("File(s) imported successfully", output);
            Assert.Equal("TST99", Setting(outCopy, "AgentID"));
            // No ini value is set for TaskMainFile here; it is expected as the task file's name
            // without its extension.
            Assert.Equal("TaskMain", Setting(outCopy, "TaskMainFile"));
            Assert.Equal("5", Setting(outCopy, "TAUValue"));
            Assert.Equal("Queue alert, test run", Setting(outCopy, "Subject"));
            Assert.Equal("queue-manager@example.com", Setting(outCopy, "FromEmail"));
            Assert.Equal("p#ss-w/rd:50%\\x", Setting(outCopy, "SMTPPassword"));
            Assert.Equal("C8", Setting(outCopy, "FailQueCategory"));
            Assert.Equal("Y", Setting(outCopy, "IsSendIterationEmail"));
            // Each task row becomes a TaskMain_1 element; the joined fields compare PCC, queue,
            // category, note flag and mapping file name, and an empty element reads as an empty
            // string between the bars.
            XElement[] tasks = XElement.Load(Path.Combine(outCopy, "TaskMain.xml")).Elements("TaskMain_1").ToArray();
            Assert.Equal(new[] { "7XQ1|5||N|AgentMapping", "7XQ1|6|C1|Y|AgentMapping" },
                         tasks.Select(t => string.Join("|", (string)t.Element("FPCC"), (string)t.Element("FQueueN"), (string)t.Element("FCat"), (string)t.Element("addNote"), (string)t.Element("mappingFile"))));
            // Only the second task carries a note text.
            Assert.Equal("QUEUE MANAGER CHECKED", (string)tasks[1].Element("Notepad"));
            XElement[] mappings = XElement.Load(Path.Combine(outCopy, "AgentMapping.xml")).Elements("Mapping_1").ToArray();
            // Mapping rows keep their CSV order, one element per row, and the third row carries
            // its category.
            Assert.Equal(new[] { "SINE", "NAME", "DI.AC", "CI", "DI.X" }, mappings.Select(m => (string)m.Element("DestributedBy")));
            Assert.Equal("C2", (string)mappings[2].Element("Category"));
        }

        [Fact]
        public void UtkModeKeepsFromPccAirlinesAndDays()
        {
            string outCopy = TestSupport.CopyOut();
            TestSupport.SetIni(outCopy, "ApplicationMode", "UTK");
            // In UTK mode the task CSV has three columns; the quoted airline list holds a comma
            // and must stay one field, and 8YR2's empty airline stays empty.
            File.WriteAllText(Path.Combine(outCopy, "Launcher", "TaskMain.csv"), "From PCC,Airline,Days\n7XQ1,\"BA,LH\",3\n8YR2,,5\n");

            Assert.Contains("File(s) imported successfully", TestSupport.RunLauncher(outCopy));

            // The mode itself is copied into the config from the ini.
            Assert.Equal("UTK", Setting(outCopy, "ApplicationMode"));
            Assert.Equal(new[] { "7XQ1|BA,LH|3", "8YR2||5" },
                         XElement.Load(Path.Combine(outCopy, "TaskMain.xml")).Elements("TaskMain_1")
                                 .Select(t => string.Join("|", (string)t.Element("FromPCC"), (string)t.Element("Airline"), (string)t.Element("Days"))));
        }

        [Fact]
        public void MissingMappingFileIsReportedAndTheOthersConvert()
        {
            string outCopy = TestSupport.CopyOut();
            // Missing.csv does not exist in the launcher folder, so only the second row's mapping
            // file can be converted.
            File.WriteAllText(Path.Combine(outCopy, "Launcher", "TaskMain.csv"),
                              "From PCC,From Queue,From Category,Mapping File,Add Note,Notepad\n7XQ1,5,,Missing.csv,N,\n7XQ1,6,C1,AgentMapping.csv,N,\n");

            string output = TestSupport.RunLauncher(outCopy);

            // The launcher reports the absent file yet still completes, converts the other mapping
            // file and writes no XML for the absent one.
            Assert.Contains("Mapping file - Missing.csv not found!", output);
            Assert.Contains("File(s) imported successfully", output);
            Assert.False(File.Exists(Path.Combine(outCopy, "Missing.xml")));
            // The existing mapping file still converts to all five rows, as in the default-mode
            // test.
            Assert.Equal(5, XElement.Load(Path.Combine(outCopy, "AgentMapping.xml")).Elements("Mapping_1").Count());
        }
    }
}
