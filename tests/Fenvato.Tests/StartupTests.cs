/*
 * Runs the queue manager's main window in this process on the XML files the launcher writes, then
 * checks what its start did: the action log, whether timer1 is enabled, the message boxes it
 * showed and the lines of AppLog.txt. Each test first lays files, either the shipped ones through
 * TestSupport.LayTaskFiles or a one-row task file through LayTaskRow, and then calls Start. The
 * tests share this program's folder, AppLog.txt and the process-wide appSettings, so they depend
 * on the assembly's disabled test parallelization.
 */
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Fenvato.QueueManager;
using Xunit;

namespace Fenvato.Tests
{
    /// <summary>
    /// The queue manager's start (FrmMainLoad) on the files the launcher writes, with the shipped settings.
    /// </summary>
    public class StartupTests
    {
        /// <summary>
        /// The tests delete this file before a start so that the lines they look for come from that
        /// start.
        /// </summary>
        private static string AppLog
        {
            get { return Path.Combine(Application.StartupPath, "AppLog.txt"); }
        }

        /// <summary>
        /// Starts the main window on the task files laid in this program's folder; returns its action log, whether the
        /// count down runs, and the message boxes it showed.
        /// </summary>
        private static List<string> Start(out bool countDownRuns, out List<string> messages, DialogResult answer = DialogResult.None)
        {
            // Out parameters cannot be used inside a lambda, so the results are caught in these
            // locals and copied out after the UI thread has ended.
            List<string> actionLog = null;
            bool running = false;
            messages = TestSupport.OnUiThread(() =>
            {
                FrmMain main = new FrmMain();
                // Show raises Load, so the whole start runs inside this call, and each message box
                // it opens is closed by OnUiThread's timer with the given answer.
                main.Show();
                // Read while the form is still open, because OnUiThread closes every open form
                // once the action returns.
                actionLog = TestSupport.Field<ListBox>(main, "lstActionLog").Items.Cast<string>().ToList();
                running = TestSupport.Field<Timer>(main, "timer1").Enabled;
            }, answer);
            countDownRuns = running;
            return actionLog;
        }

        /// <summary>
        /// Has the launcher convert a task file of this one row in the copy, and lays its output in this program's folder.
        /// </summary>
        private static void LayTaskRow(string outCopy, string row)
        {
            // The header is followed by the single row, so the launcher sees exactly one task.
            File.WriteAllText(Path.Combine(outCopy, "Launcher", "TaskMain.csv"),
                              "From PCC,From Queue,From Category,Mapping File,Add Note,Notepad\n" + row + "\n");
            TestSupport.RunLauncher(outCopy);
            // The copy is passed in, so LayTaskFiles does not run the launcher again and only
            // copies the XML it wrote.
            TestSupport.LayTaskFiles(outCopy);
        }

        [Fact]
        public void QueueManagerStartsOnTheShippedFilesAndLoadsThem()
        {
            TestSupport.LayTaskFiles();
            bool countDownRuns;
            List<string> messages;

            List<string> actionLog = Start(out countDownRuns, out messages);

            Assert.Empty(messages);
            // Each log line starts with a prefix ending in " - ", and the Substring keeps only the
            // text after those three characters.
            Assert.Equal(new[] { "Loading Queue Settings file ......", "Loading Queue Task Maint file ......", "Loading Queue mapping files ......", "Loaded completed." },
                         actionLog.Select(l => l.Substring(l.IndexOf(" - ") + 3)));
            Assert.True(countDownRuns);
        }

        [Fact]
        public void BadTaskFileStopsTheStartAndIsLogged()
        {
            string outCopy = TestSupport.CopyOut();
            // The PCC 7X@1 fails the check, so the start stops before the count down, with one
            // message and a FAIL line that names the row.
            LayTaskRow(outCopy, "7X@1,5,,AgentMapping.csv,N,");
            File.Delete(AppLog);
            bool countDownRuns;
            List<string> messages;

            Start(out countDownRuns, out messages);

            Assert.False(countDownRuns);
            Assert.Equal("Task Maintenance file contains invalid values for From PCC 7X@1", Assert.Single(messages));
            Assert.Contains(File.ReadAllLines(AppLog), l => l.Contains("|7X@1 |5 |") && l.EndsWith("invalid values for From PCC |FAIL"));

            // The same copy is reused, but Missing.csv is not among the files copied out, so the
            // start stops on the mapping lookup.
            LayTaskRow(outCopy, "7XQ1,5,,Missing.csv,N,");

            Start(out countDownRuns, out messages);

            Assert.False(countDownRuns);
            Assert.Equal("Error in TaskMain file! No mapping found for PCC/Queue 7XQ1/5", Assert.Single(messages));
            Assert.Contains(File.ReadAllLines(AppLog), l => l.EndsWith("|Error in TaskMain file! No mapping found for PCC/Queue 7XQ1/5 |FAIL"));
        }

        [Fact]
        public void AnInvalidCategoryIsLoggedAndTheStartGoesOnWhenTheUserSaysSo()
        {
            string outCopy = TestSupport.CopyOut();
            // X1 is not a valid category (see ValidationTests), so the start asks whether to go
            // on.
            LayTaskRow(outCopy, "7XQ1,5,X1,AgentMapping.csv,N,");
            File.Delete(AppLog);
            bool countDownRuns;
            List<string> messages;

            // Answering Yes makes the start carry on to the end and start the count down.
            List<string> actionLog = Start(out countDownRuns, out messages, DialogResult.Yes);

            Assert.StartsWith("Task Maintenance file contains invalid values for From Category", Assert.Single(messages));
            Assert.EndsWith("Would you like to continue?", messages[0]);
            Assert.Contains(File.ReadAllLines(AppLog), l => l.Contains("|7XQ1 |5 |X1 |") && l.EndsWith("|FAIL"));
            Assert.EndsWith("Loaded completed.", actionLog.Last());
            Assert.True(countDownRuns);
        }

        [Fact]
        public void AMissingSettingStopsTheStart()
        {
            TestSupport.LayTaskFiles();
            // The original value is kept so that the finally block can put it back; passing null
            // to SetSetting removes the key.
            string isMustMove = ConfigurationManager.AppSettings["IsMustMove"];
            TestSupport.SetSetting("IsMustMove", null);
            bool countDownRuns;
            List<string> messages;
            try
            {
                Start(out countDownRuns, out messages);
            }
            finally
            {
                TestSupport.SetSetting("IsMustMove", isMustMove);
            }

            Assert.False(countDownRuns);
        }
    }
}
