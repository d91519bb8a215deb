/*
 * Runs the built queue manager end to end and clicks its main form's controls. Each run test
 * prepares a copy of the output folder, adjusts its ini and host file, converts them with the
 * launcher, then runs the queue manager in that copy until a condition holds, such as a mail
 * reaching SmtpListener or a line appearing in a log. Results are read from the Queue children of
 * each Pnr in GalileoHost.xml, from the activity and command logs and from mail attachments. The
 * two tests under Processing controls instead build FrmMain in this process on a UI thread and
 * call its handlers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using Fenvato.QueueManager;
using Fenvato.QueueManager.AppCode;
using Xunit;

namespace Fenvato.Tests
{
    /// <summary>
    /// Runs of the built queue manager on the stand-in host, started from a copy of out/ after the launcher,
    /// and its processing controls, clicked in this process.
    /// </summary>
    public class QueueManagerRunTests
    {
        /// <summary>
        /// Builds the default-mode setup shared by the first two run tests: Timer set to 1, the
        /// duplicate PCC check off, one extra mapping for sine QQ to queue 15, and a booking QQ8BAD
        /// on queue 5 whose sine only that mapping matches. The launcher runs last so the converted
        /// files include the edited CSV.
        /// </summary>
        private static string PrepareDefaultRun()
        {
            string outCopy = TestSupport.CopyOut();
            TestSupport.SetIni(outCopy, "Timer", "1");
            TestSupport.SetIni(outCopy, "IsDuplicatePCCCheck", "N");
            // a mapping to a PCC that the host does not know: its PNR cannot be placed
            File.AppendAllText(Path.Combine(outCopy, "Launcher", "AgentMapping.csv"), "0,QQ,,,,,15,,0BAD,SINE\n");
            // The host file is saved before the launcher and queue manager start, so the run sees
            // QQ8BAD.
            XDocument host = XDocument.Load(Path.Combine(outCopy, "GalileoHost.xml"));
            host.Root.Add(new XElement("Pnr", new XAttribute("RecordLocator", "QQ8BAD"), new XAttribute("Pcc", "7XQ1"), new XAttribute("Sine", "QQ"),
                                       new XElement("Queue", "7XQ1/5")));
            host.Save(Path.Combine(outCopy, "GalileoHost.xml"));
            TestSupport.RunLauncher(outCopy);
            return outCopy;
        }

        /// <summary>
        /// Returns a booking's queues joined by +, each as PCC/queue with *category when it has
        /// one, or an empty string when it is on no queue; Single throws if the locator is absent
        /// or repeated.
        /// </summary>
        private static string QueuesOf(string outCopy, string recordLocator)
        {
            XElement pnr = XDocument.Load(Path.Combine(outCopy, "GalileoHost.xml")).Root.Elements("Pnr").Single(p => (string)p.Attribute("RecordLocator") == recordLocator);
            return string.Join("+", pnr.Elements("Queue").Select(q => q.Value));
        }

        /// <summary>
        /// The text of a mail's attachment of that name.
        /// </summary>
        private static string Attachment(string mail, string name)
        {
            // Lines are split on LF after dropping CR, so the blank line that ends the attachment
            // headers becomes an empty string.
            string[] lines = mail.Replace("\r", string.Empty).Split('\n');
            // The attachment is located by the first line that carries a name= parameter with that
            // name.
            int start = Array.FindIndex(lines, l => l.Contains("name=") && l.Contains(name));
            Assert.True(start > -1, name + " is not attached");
            // The body starts after the first empty line following that header and runs until the
            // next MIME boundary line, which starts with --.
            start = Array.FindIndex(lines, start, l => l.Length == 0) + 1;
            string body = string.Concat(lines.Skip(start).TakeWhile(l => !l.StartsWith("--")));
            // The base64 lines are joined without separators before decoding, and the bytes are
            // read as UTF-8.
            return Encoding.UTF8.GetString(Convert.FromBase64String(body));
        }

        [Fact]
        public void DefaultCycleMapsEachPnrAndSendsTheRestToTheFailQueue()
        {
            string outCopy = PrepareDefaultRun();
            using (SmtpListener smtp = new SmtpListener())
            {
                // The run is awaited until the first mail reaches the listener; every check below
                // reads what that cycle left behind.
                TestSupport.RunQueueManager(outCopy, () => smtp.Messages.Count > 0);

                Assert.Equal("7XQ1/10", QueuesOf(outCopy, "JS4K2P"));
                Assert.Equal("7XQ1/11", QueuesOf(outCopy, "MJ7N3Q"));
                Assert.Equal("7XQ1/12*C2", QueuesOf(outCopy, "AC9D2R"));
                Assert.Equal("7XQ1/13", QueuesOf(outCopy, "CI5G8T"));
                Assert.Equal("7XQ1/14", QueuesOf(outCopy, "DX2T6W"));
                Assert.Equal("7XQ1/10", QueuesOf(outCopy, "TA3U8V"));
                // UNM4P1 matches no mapping and QQ8BAD's mapping points at a PCC the host does not
                // know; both end on queue 9 with category C9.
                Assert.Equal("7XQ1/9*C9", QueuesOf(outCopy, "UNM4P1"));
                Assert.Equal("7XQ1/9*C9", QueuesOf(outCopy, "QQ8BAD"));
                XElement[] pnrs = XDocument.Load(Path.Combine(outCopy, "GalileoHost.xml")).Root.Elements("Pnr").ToArray();
                XElement tau = pnrs.Single(p => (string)p.Attribute("RecordLocator") == "TA3U8V");
                // Only TA3U8V is expected to have its Tau rewritten to today, in yyyy-MM-dd form,
                // and the note added; JS4K2P gets no note.
                Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), (string)tau.Attribute("Tau"));
                Assert.Equal("QUEUE MANAGER CHECKED", (string)tau.Element("Note"));
                Assert.Empty(pnrs.Single(p => (string)p.Attribute("RecordLocator") == "JS4K2P").Elements("Note"));

                string[] activity = File.ReadAllLines(Path.Combine(outCopy, "AppLog.txt"));
                // Six bookings, JS4K2P through TA3U8V, move through their mappings, and each
                // writes one success line with fields separated by a space and a bar.
                Assert.Equal(6, activity.Count(l => l.EndsWith("|PNR Moved Successfully! | |SUCCESS")));
                Assert.Contains(activity, l => l.Contains("|UNM4P1 |") && l.Contains("|9 |C9 |PNR Moved to Fail Queue |"));
                // The two fail paths write different text: the QQ8BAD line carries an exclamation
                // mark, the UNM4P1 line does not.
                Assert.Contains(activity, l => l.Contains("|QQ8BAD |") && l.Contains("|9 |C9 |PNR Moved to Fail Queue!"));
                // The command log holds the attempted move to queue 15 of the unknown PCC.
                Assert.Contains("QEB/0BAD/15", TestSupport.ReadShared(Path.Combine(outCopy, "LogFile", "Log_HostCommands.txt")));
                Assert.Contains("JS4K2P", TestSupport.ReadShared(Path.Combine(outCopy, "LogFile", "PNR_Queue_List_1.txt")));

                // Exactly one mail is expected for the cycle; its attachment lists source PCC,
                // source queue, fail queue, category and locator for each failed booking.
                string mail = Assert.Single(smtp.Messages);
                Assert.Contains("queuealerts@example.com", mail);
                Assert.Contains("moved to Fail Queue", mail);
                string failLog = Attachment(mail, "Fail_Queue_Log.csv");
                Assert.Contains("7XQ1,5,9,C9,UNM4P1,", failLog);
                Assert.Contains("7XQ1,5,9,C9,QQ8BAD,", failLog);
            }
        }

        [Fact]
        public void SecondStartReturnsTheFailLogsPnrsToTheirSourceQueue()
        {
            string outCopy = PrepareDefaultRun();
            // The first run is stopped once QQ8BAD reaches the fail log, so both failed bookings
            // are recorded there before the new mapping is added.
            TestSupport.RunQueueManager(outCopy, () => TestSupport.ReadShared(Path.Combine(outCopy, "LogFile", "Fail_Queue_Log.csv")).Contains("QQ8BAD"));
            Assert.Equal("7XQ1/9*C9", QueuesOf(outCopy, "UNM4P1"));
            // the user maps the agent that had no mapping, then starts the queue manager again
            File.AppendAllText(Path.Combine(outCopy, "Launcher", "AgentMapping.csv"), "0,ZZ,,,,,16,,7XQ1,SINE\n");
            // The launcher is run again so the ZZ mapping to queue 16 reaches the converted
            // mapping file.
            TestSupport.RunLauncher(outCopy);

            // The second run is awaited until UNM4P1 is logged as moved from queue 5 to queue 16,
            // which happens only after it has been returned from the fail queue.
            TestSupport.RunQueueManager(outCopy, () => TestSupport.ReadShared(Path.Combine(outCopy, "AppLog.txt")).Contains("|UNM4P1 |7XQ1 |5 | |7XQ1 |16 |"));

            string[] activity = File.ReadAllLines(Path.Combine(outCopy, "AppLog.txt"));
            // Both bookings from the fail log are logged as moved from queue 9, category C9, back
            // to queue 5.
            Assert.Contains(activity, l => l.Contains("|UNM4P1 |7XQ1 |9 |C9 |7XQ1 |5 |") && l.EndsWith("PNR Moved from Fail Queue to Source Queue! | |SUCCESS"));
            Assert.Contains(activity, l => l.Contains("|QQ8BAD |7XQ1 |9 |C9 |7XQ1 |5 |") && l.EndsWith("PNR Moved from Fail Queue to Source Queue! | |SUCCESS"));
            // Each return opens the fail queue with its category and selects the booking by record
            // locator in one command.
            Assert.Contains("Q/7XQ1/9*C9+*RL-UNM4P1", TestSupport.ReadShared(Path.Combine(outCopy, "LogFile", "Log_HostCommands.txt")));
            Assert.Equal("7XQ1/16", QueuesOf(outCopy, "UNM4P1"));
        }

        [Fact]
        public void UtkRunQueuesTheUnticketedPnrsOfEachPcc()
        {
            string outCopy = TestSupport.CopyOut();
            TestSupport.SetIni(outCopy, "ApplicationMode", "UTK");
            TestSupport.SetIni(outCopy, "IsDebugMode", "N");
            // Three PCCs: 7XQ1 limited to BA and LH within 3 days, 8YR2 with any airline within 5,
            // and 5EMP, which the added Pcc element makes known to the host.
            File.WriteAllText(Path.Combine(outCopy, "Launcher", "TaskMain.csv"), "From PCC,Airline,Days\n7XQ1,\"BA,LH\",3\n8YR2,,5\n5EMP,,4\n");
            XDocument host = XDocument.Load(Path.Combine(outCopy, "GalileoHost.xml"));
            host.Root.AddFirst(new XElement("Pcc", "5EMP"));
            host.Save(Path.Combine(outCopy, "GalileoHost.xml"));
            TestSupport.RunLauncher(outCopy);
            using (SmtpListener smtp = new SmtpListener())
            {
                TestSupport.RunQueueManager(outCopy, () => smtp.Messages.Count > 0);

                // Matching unticketed bookings go to queue 20 of their own PCC; the other three
                // bookings are expected to stay on no queue.
                Assert.Equal("7XQ1/20", QueuesOf(outCopy, "BA1UTK"));
                Assert.Equal("7XQ1/20", QueuesOf(outCopy, "LH2UTK"));
                Assert.Equal("8YR2/20", QueuesOf(outCopy, "UA6UTK"));
                Assert.Equal(string.Empty, QueuesOf(outCopy, "AF3UTK"));
                Assert.Equal(string.Empty, QueuesOf(outCopy, "BA4TKT"));
                Assert.Equal(string.Empty, QueuesOf(outCopy, "BA5LTR"));
                // The run log holds a header line, one CSV line per PCC in the CollectRloc layout,
                // a note with the host command for 5EMP, where nothing was found, and the
                // completion flag.
                string log = File.ReadAllText(Path.Combine(outCopy, "LogFile", "Unticketed_PNR_Log_1.csv"));
                Assert.Contains("XML Queue Manager activity log", log);
                Assert.Contains("7XQ1,BA1UTK,20,7XQ1,LH2UTK,20,", log);
                Assert.Contains("8YR2,UA6UTK,20,", log);
                Assert.Contains("NO MATCHING BOOKING FILES FOUND >> Host Command: LD/5EMP/UTK/", log);
                Assert.Contains("Run completed successfully: Y", log);
                // The same run log goes out as the mail's attachment.
                Assert.Contains("8YR2,UA6UTK,20,", Attachment(Assert.Single(smtp.Messages), "Unticketed_PNR_Log_1.csv"));
            }
        }

        [Fact]
        public void WithoutAFailQueueAnUnmappedPnrStaysOnItsQueue()
        {
            string outCopy = TestSupport.CopyOut();
            TestSupport.SetIni(outCopy, "Timer", "1");
            TestSupport.SetIni(outCopy, "IsFailQueue", "N");
            TestSupport.SetIni(outCopy, "IsSendIterationEmail", "Y");
            TestSupport.RunLauncher(outCopy);
            using (SmtpListener smtp = new SmtpListener())
            {
                TestSupport.RunQueueManager(outCopy, () => smtp.Messages.Count > 0);

                // With IsFailQueue off, the unmapped booking stays on its source queue, its
                // activity line ends with the values it tried to match and FAIL, and no move to
                // queue 9 is sent.
                Assert.Equal("7XQ1/5", QueuesOf(outCopy, "UNM4P1"));
                Assert.Equal("7XQ1/10", QueuesOf(outCopy, "JS4K2P"));
                Assert.Contains(File.ReadAllLines(Path.Combine(outCopy, "AppLog.txt")), l => l.Contains("|UNM4P1 |") && l.EndsWith("|No agent mapped |No agent matched - ZZ,LON T 020 7946 0103,,, |FAIL"));
                Assert.DoesNotContain("QEB/7XQ1/9", TestSupport.ReadShared(Path.Combine(outCopy, "LogFile", "Log_HostCommands.txt")));
                // the cycle's mail when iteration mails are on and no PNR went to the fail queue
                Assert.Contains("No PNRs have been moved to the Fail Queue.", Assert.Single(smtp.Messages));
            }
        }

        [Fact]
        public void AQueueOfMoreThan100PnrsIsListedByItsFirst100AndWorked()
        {
            string outCopy = TestSupport.CopyOut();
            TestSupport.SetIni(outCopy, "Timer", "1");
            XDocument host = XDocument.Load(Path.Combine(outCopy, "GalileoHost.xml"));
            // One hundred extra bookings JS0000 to JS0099 on queue 5 take the queue past 100
            // entries.
            for (int i = 0; i < 100; i++)
                host.Root.Add(new XElement("Pnr", new XAttribute("RecordLocator", "JS" + i.ToString("D4")), new XAttribute("Pcc", "7XQ1"), new XAttribute("Sine", "JS"),
                                           new XElement("Queue", "7XQ1/5")));
            host.Save(Path.Combine(outCopy, "GalileoHost.xml"));
            TestSupport.RunLauncher(outCopy);

            // The run is awaited until TA3U8V appears in the activity log.
            TestSupport.RunQueueManager(outCopy, () => TestSupport.ReadShared(Path.Combine(outCopy, "AppLog.txt")).Contains("|TA3U8V |"));

            // The command log is expected to hold this listing command for the long queue.
            Assert.Contains("QLD/7XQ1/5/F/TS", TestSupport.ReadShared(Path.Combine(outCopy, "LogFile", "Log_HostCommands.txt")));
            // The queue list holds JS0095, and JS0099 is worked through the JS mapping to queue
            // 10, as JS4K2P is.
            Assert.Contains(" JS0095 JS", TestSupport.ReadShared(Path.Combine(outCopy, "LogFile", "PNR_Queue_List_1.txt")));
            Assert.Equal("7XQ1/10", QueuesOf(outCopy, "JS0099"));
        }

        [Fact]
        public void AnAlertReleasesTheLogItAttachesWhetherItIsSentOrNot()
        {
            // This test calls SendUtkEmail in this process, so the log it attaches is written in
            // the test folder first.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory("LogFile");
            string log = Path.Combine("LogFile", "Unticketed_PNR_Log_1.csv");
            File.WriteAllText(log, "XML Queue Manager activity log,,," + Environment.NewLine);

            using (SmtpListener smtp = new SmtpListener())
                Assert.True(SendEmail.SendUtkEmail("Unticketed PNR Results", "UTK"));
            // Appending after each call checks that SendUtkEmail has let go of the log, both after
            // a sent mail and, with the listener disposed, after a send that returns false; a file
            // still held open would make the append throw.
            File.AppendAllText(log, "Run completed successfully: Y,,," + Environment.NewLine);
            // no mail server listens now
            Assert.False(SendEmail.SendUtkEmail("Unticketed PNR Results", "UTK"));
            File.AppendAllText(log, "Run completed successfully: Y,,," + Environment.NewLine);
        }

        #region Processing controls

        [Fact]
        public void StopHoldsTheCycleAndStartRunsItAgain()
        {
            TestSupport.LayTaskFiles();
            string here = Environment.CurrentDirectory;
            string afterStop = null;
            string afterStart = null;
            // CounterToProceed is a private static field on FrmMain read by reflection; it is set
            // to 1 for this test and restored in finally, since a static keeps its value for later
            // tests in the same process.
            FieldInfo counterToProceed = typeof(FrmMain).GetField("CounterToProceed", BindingFlags.NonPublic | BindingFlags.Static);
            object shippedTimer = counterToProceed.GetValue(null);
            counterToProceed.SetValue(null, 1);
            try
            {
                TestSupport.OnUiThread(() =>
                {
                    FrmMain main = new FrmMain();
                    main.Show();
                    // The timer is already enabled once the form is shown.
                    Assert.True(TestSupport.Field<Timer>(main, "timer1").Enabled);
                    TestSupport.Handler(main, "btnStop_Click_1");
                    // The pump condition is never met, so messages are pumped up to the limit; the
                    // booking must still be on queue 5 after Stop.
                    TestSupport.Pump(() => false, 3);
                    afterStop = QueuesOf(here, "JS4K2P");
                    TestSupport.Handler(main, "btnStart_Click_1");
                    // After Start, messages are pumped until JS4K2P leaves queue 5 or the limit of
                    // 10 is reached.
                    TestSupport.Pump(() => QueuesOf(here, "JS4K2P") != "7XQ1/5", 10);
                    afterStart = QueuesOf(here, "JS4K2P");
                });
            }
            finally
            {
                counterToProceed.SetValue(null, shippedTimer);
            }

            Assert.Equal("7XQ1/5", afterStop);
            Assert.Equal("7XQ1/10", afterStart);
        }

        [Fact]
        public void CancelEndsAUtkRunBeforeItsLastPcc()
        {
            List<string> messages = null;
            TestSupport.InUtkMode(() =>
            {
                // The previous run log is deleted so the log read below holds only this run.
                File.Delete(Path.Combine("LogFile", "Unticketed_PNR_Log_1.csv"));
                // The DialogResult.Yes passed here answers the cancel prompt, whose text comes
                // back in messages.
                messages = TestSupport.OnUiThread(() =>
                {
                    FrmMain main = new FrmMain();
                    main.Show();
                    // the click is handled when the run first looks at the window's messages, after its first PCC
                    main.BeginInvoke(new Action(() => TestSupport.Handler(main, "button1_Click")));
                    TestSupport.Handler(main, "btnStart_Click_1");
                }, DialogResult.Yes);
            });

            Assert.StartsWith("Are you sure you want to cancel this progress?", Assert.Single(messages));
            // Only the first PCC, 7XQ1, is done before the cancel, so BA1UTK is queued and 8YR2's
            // UA6UTK is not; the log marks the run as incomplete and names the last completed PCC.
            Assert.Equal("7XQ1/20", QueuesOf(".", "BA1UTK"));
            Assert.Equal(string.Empty, QueuesOf(".", "UA6UTK"));
            string log = File.ReadAllText(Path.Combine("LogFile", "Unticketed_PNR_Log_1.csv"));
            Assert.Contains("Run completed successfully: N", log);
            Assert.Contains("Last PCC completed successfully: 7XQ1", log);
            Assert.Contains("Processing cancelled at", log);
        }

        #endregion
    }
}
