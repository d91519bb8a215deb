/*
 * Validates the settings, the task maintenance file and the mapping XML files when the form loads,
 * then sends host terminal command sequences that move PNRs between queues. In DEFAULT mode a
 * one-second timer counts down and then runs MoveQueue. MoveQueue first returns PNRs listed in the
 * fail-queue CSV to their source queues. It then opens each task line's queue and calls ReadPnr
 * repeatedly; ReadPnr maps each PNR to destinations through PnrMapping and re-queues it, falling
 * back to the configured fail queue. Other modes run MoveQueueUtk, which lists unticketed booking
 * files per PCC over a date window, queues them to ToQueue, and writes a summary log and email.
 * Static fields such as _hostCommand, _hostResponse, _currentRLoc, _totalInQueue and
 * _handledInQueue are shared by these methods, so calls must run in order on the UI thread, and
 * _endProgram is the stop signal checked between records and tasks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using Fenvato.QueueManager.AppCode;
using Fenvato.QueueManager.Gui;
using Fenvato.QueueManager.Host;
using Fenvato.QueueManager.Properties;

namespace Fenvato.QueueManager
{
    public partial class FrmMain : Form
    {
        /// <summary>
        /// Count of PNRs parsed from the queue-count reply by ReadQpnrCount. ProcessQueue treats
        /// zero as nothing to do, and ReadPnr leaves a queue once _handledInQueue exceeds this
        /// count.
        /// </summary>
        private static long _totalInQueue;
        /// <summary>
        /// Number of ReadPnr calls since ReadQpnrCount last reset it to zero. It is incremented
        /// before each record is read, so with _totalInQueue at 3 the fourth call ends the queue.
        /// </summary>
        private static long _handledInQueue;
        /// <summary>
        /// Last command sent to the host. Failure messages reuse it and take Substring(4) to drop
        /// the leading QEB/, so QEB/P1/50*C1 is shown as P1/50*C1.
        /// </summary>
        private static string _hostCommand = string.Empty;
        /// <summary>
        /// Summary text for an unticketed run: header lines, host commands and errors accumulate
        /// here until the finally block of MoveQueueUtk logs the text and clears it.
        /// </summary>
        private static readonly StringBuilder _headerUtk = new StringBuilder();
        private static readonly StringBuilder _statusUtk = new StringBuilder();
        /// <summary>
        /// CSV-shaped rows for PNRs moved to the fail queue. Three header lines are written on
        /// first use, then one row per PNR, each later row starting with a newline. Only appends
        /// are shown, so rows build up over every cycle while the process runs.
        /// </summary>
        private static readonly StringBuilder _FailPNRsLog = new StringBuilder();
        /// <summary>
        /// First reply line of the last host command whose outcome is checked; each such command
        /// overwrites it.
        /// </summary>
        private static string _hostResponse = string.Empty;
        /// <summary>
        /// Error text for the unticketed summary. A failed queuing step or the Cancel button sets
        /// it, and it is written into the summary when a run ends incomplete.
        /// </summary>
        private static string _errorResponse = string.Empty;
        /// <summary>
        /// First PNR in the current queue that could not be moved. When ReadPnr meets it again, the
        /// queue has wrapped round and that queue's processing ends; MoveQueue clears it before
        /// each queue.
        /// </summary>
        private static string _firstErrRLoc = string.Empty;
        /// <summary>
        /// Record locator of the PNR being handled. ReadPnr, ReadFailPnr and their log entries all
        /// share it.
        /// </summary>
        private static string _currentRLoc = string.Empty;
        /// <summary>
        /// Ticks counted since the last run; Timer1Tick resets it to zero once it reaches
        /// CounterToProceed.
        /// </summary>
        private static int _currentCounter = 0;
        /// <summary>
        /// Number of one-second ticks before a run starts, read once from the Timer setting when
        /// the type initializes. A blank or missing setting gives 0, so the first tick starts a
        /// run.
        /// </summary>
        private static int CounterToProceed = string.IsNullOrWhiteSpace(ConfigurationManager.AppSettings["Timer"]) ? 0 : Convert.ToInt16(ConfigurationManager.AppSettings["Timer"]);
        /// <summary>
        /// Stop flag set by the Stop and Cancel buttons. The queue loops check it between records
        /// and tasks; enableProcess and the non-default Start path clear it.
        /// </summary>
        private static bool _endProgram = false;
        /// <summary>
        /// PCC that the last agency sign-in switched to. SemAgency updates it only when the host
        /// reply contains PROCEED; it fills the PCC column of fail-log rows and the last-PCC line
        /// of the unticketed summary.
        /// </summary>
        private static string _currentPcc = string.Empty;
        private IContainer components = null;
        /// <summary>
        /// This and the next five counters are shown by RefreshCounter: normal moves that succeeded
        /// or failed, moves to the fail queue, and moves back from it. The shown code only
        /// increments them, so they grow for the life of the process.
        /// </summary>
        private static long _pnrMoveSuccess = 0;
        private static long _pnrMoveFail = 0;
        private static long _pnrMoveToFailQSuccess = 0;
        private static long _pnrMoveToFailQFail = 0;
        private static long _pnrMoveFromFailQSuccess = 0;
        private static long _pnrMoveFromFailQFail = 0;
        /// <summary>
        /// Lets MoveFailToSourceQ do its work only once per process: the flag starts true and is
        /// set false after the first attempt, whatever the outcome.
        /// </summary>
        private static bool MoveFailPNRs = true;
        /// <summary>
        /// Set when at least one PNR reached the fail queue during the current MoveQueue pass, and
        /// used to choose which summary email is sent. MoveQueue clears it at the start of each
        /// pass.
        /// </summary>
        private static bool blnFailedPNRMoved = false;
        
        /// <summary>
        /// Builds the controls declared in the designer part; all loading work happens in
        /// FrmMainLoad.
        /// </summary>
        public FrmMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reads ApplicationMode afresh on each call. A missing key yields null, so callers that
        /// call ToUpper or Equals on the result throw and land in their catch blocks.
        /// </summary>
        private string appMode()
        {
            return ConfigurationManager.AppSettings["ApplicationMode"];
        }

        /// <summary>
        /// Startup sequence in which each step runs only if the previous one passed; any failure
        /// ends in disableProcess, which leaves Start visible and the timer off. DEFAULT mode ends
        /// in enableProcess, which starts the countdown. Other modes either run the unticketed
        /// sweep at once or start the timer.
        /// </summary>
        private void FrmMainLoad(object sender, EventArgs e)
        {
            try
            {
                Logger.MakeEntry("");
                bool startMove = true;
                // An exception while counting processes is swallowed, which leaves startMove true
                // so startup continues.
                try
                {
                    startMove = CheckForExistingInstance();
                }
                catch
                {
                }
                if (startMove)
                {
                    // Replaces the designer's placeholder text in the counter labels with the
                    // current counter values, which are zero at startup.
                    RefreshCounter();
                    AddActionLog("Loading Queue Settings file ......", true);
                    if (ReadAppConfig())
                    {
                        AddActionLog("Loading Queue Task Maint file ......", true);
                        if (ReadTaskMaint())
                        {
                            AddActionLog("Loading Queue mapping files ......", true);

                            // The mode is compared after ToUpper here, whereas ReadTaskMaint and
                            // ReadAppConfig compare it with exact case.
                            if (appMode().ToUpper().Equals("DEFAULT"))
                            {
                                groupBox5.Visible = false;
                                if (ReadMappings())
                                {
                                    AddActionLog("Loaded completed.", true);
                                    // Mapping files are validated first, then the fail queue clash
                                    // check, then the optional PCC consistency prompt; each
                                    // failure stops at disableProcess.
                                    if (IsFailQCatUnique())
                                    {
                                        // IsDuplicatePCCCheck set to Y adds a prompt listing files
                                        // whose PCCs differ. Answering No keeps processing
                                        // disabled.
                                        if (ConfigurationManager.AppSettings["IsDuplicatePCCCheck"].ToUpper().Equals("Y"))
                                        {
                                            if (checkPCCList())
                                                enableProcess();
                                            else
                                                disableProcess();
                                        }
                                        else
                                            enableProcess();
                                    }
                                    else
                                        disableProcess();
                                }
                                else
                                    disableProcess();
                            }
                            else
                            {
                                // Non-default mode shows the progress panel and seeds the summary
                                // with a title line and the run time in the general date/time
                                // format.
                                groupBox5.Visible = true;
                                AddActionLog("Loaded completed.", true);

                                _headerUtk.Append("XML Queue Manager activity log,,," + Environment.NewLine);
                                _headerUtk.Append("Run date/time: " + DateTime.Now.ToString("G") + Environment.NewLine);
                                _statusUtk.Append(string.Empty);
                                _statusUtk.Append("PCC,PNR,Destination Queue," + Environment.NewLine + Environment.NewLine);
                                // With IsDebugMode set to N, the sweep runs straight away inside
                                // the Load handler, with the menu locked and Stop shown. Any other
                                // value waits for the timer countdown.
                                if (ConfigurationManager.AppSettings["IsDebugMode"].ToUpper().Equals("N"))
                                {
                                    btnStart.Visible = false;
                                    btnStop.Visible = true;
                                    QMmenuStrip.Enabled = false;
                                    MoveQueueUtk();
                                }
                                else
                                    timer1.Enabled = true;
                            }
                        }
                        else
                            disableProcess();
                    }
                    else
                        disableProcess();
                }
            }
            catch (Exception ex)
            {
                // Any exception during loading is only logged, so the controls stay in whatever
                // state they had reached.
                Logger.MakeEntry(ex.Message);
            }
        }

        /// <summary>
        /// Reads the fail-queue CSV log and, for each row, signs in to that row's PCC and calls
        /// ReadFailPnr to move the PNR from the fail queue back to the queue it came from. The work
        /// runs only when IsFailQueue is Y and MoveFailPNRs is still true. A stop request ends the
        /// loop after the current row.
        /// </summary>
        private void MoveFailToSourceQ()
        {   
            //Implementing the Fail Queue as for default process in FCL Approach
            if (ConfigurationManager.AppSettings["IsFailQueue"].ToUpper().Equals("Y") & MoveFailPNRs)
            {
                try
                {
                    // The CSV path is relative to the working directory, not to
                    // Application.StartupPath.
                    if (File.Exists(Path.Combine("LogFile", "Fail_Queue_Log.csv")))
                    {
                        List<string> lines = new List<string>(File.ReadAllLines(Path.Combine("LogFile", "Fail_Queue_Log.csv")));
                        if (lines.Any())
                        {
                            // The first three lines are dropped as headers, matching the three
                            // header lines ReadPnr writes at the top of _FailPNRsLog. A file with
                            // fewer than three lines throws here, and the catch below logs it.
                            lines.RemoveAt(0);
                            lines.RemoveAt(0);
                            lines.RemoveAt(0);
                            // Each remaining line is split on commas, and its first five fields
                            // become FromPCC, FromQueue, ToFailQueue, ToFailCat and PNR. This is
                            // the same order as the rows ReadPnr appends: PCC, source queue, fail
                            // queue number, fail category, PNR. A line with fewer than five fields
                            // throws and ends the whole pass.
                            XElement failLogDoc = new XElement("DocumentElement",
                                            from rec in lines
                                            let array = new { rec, fields = rec.Split(',') }
                                            select
                                                new XElement("Logs",
                                                new XElement("FromPCC", array.fields[0].Trim()),
                                                new XElement("FromQueue", array.fields[1].Trim()),
                                                new XElement("ToFailQueue", array.fields[2].Trim()),
                                                new XElement("ToFailCat", array.fields[3].Trim()),
                                                new XElement("PNR", array.fields[4].Trim())));
                            // Rebuilds the rows as TaskMain objects, with missing fail queue or
                            // PNR elements turned into empty strings. The query is lazy, so Any
                            // and the foreach each build their own objects.
                            var tasklist = from el in failLogDoc.Descendants("Logs")
                                           select new TaskMain
                                           {
                                               FromPCC = (string)el.Element("FromPCC"),
                                               FromQueue = (string)el.Element("FromQueue"),
                                               ToFailQueue = (string)el.Element("ToFailQueue") ?? string.Empty,
                                               ToFailCat = (string)el.Element("ToFailCat"),
                                               PNR = (string)el.Element("PNR") ?? string.Empty
                                           };
                            if (tasklist.Any())
                            {
                                AddActionLog("Start Retrieving in Fail Queue....", true);
                                foreach (TaskMain otaskMain in tasklist)
                                {
                                    // The fail queue becomes the source: fail queue 50 with
                                    // category C1 gives SourceQ 50*C1, and without a category it
                                    // is just 50.
                                    otaskMain.SourceQ = string.IsNullOrEmpty(otaskMain.ToFailCat) ? otaskMain.ToFailQueue : otaskMain.ToFailQueue + "*" + otaskMain.ToFailCat;
                                    // Each row starts with QXI and then a sign-in to the row's PCC
                                    // with SEM/PCC/AG, before ReadFailPnr issues its queue
                                    // commands.
                                    _hostCommand = "QXI";
                                    HostManager.SendCommand(_hostCommand);
                                    _hostCommand = "SEM/" + otaskMain.FromPCC + "/AG";
                                    HostManager.SendCommand(_hostCommand);

                                    if (!ReadFailPnr(otaskMain))
                                    {
                                        AddActionLog(otaskMain.PNR + ": Failed to move from failed Queue " + otaskMain.SourceQ + " to " + otaskMain.FromQueue, true);
                                    }
                                    if (_endProgram)
                                    {
                                        break;
                                    }
                                }//End of tasklist

                                AddActionLog("End Retrieving in Fail Queue....", true);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.MakeEntry(ex.Message);
                }
                MoveFailPNRs=false;
                Logger.InitializeLog("");
            }
            // MoveFailPNRs is cleared on every path, so later cycles skip this step even when it
            // failed or IsFailQueue was off.
            MoveFailPNRs = false;
        }

        /// <summary>
        /// Pulls one named PNR from the fail queue and re-queues it to its source queue, returning
        /// true only when the host reply is accepted as a move. Every failure path increments
        /// _pnrMoveFromFailQFail, refreshes the labels, logs a reason and returns false. The only
        /// retries are one repeat of the queue command and one repeat of the move command.
        /// </summary>
        private bool ReadFailPnr(TaskMain oTaskMain)
        {
            #region Read Fail Queue
            try
            {
                //1. Enter "I" to ignore what just had been retrieved
                _hostCommand = "I";
                HostManager.SendCommand(_hostCommand);
               
                //2. re-queue using SON target_pcc, temp_queue, category (to sweep)
                _hostCommand = "Q/" + oTaskMain.FromPCC + "/" + oTaskMain.SourceQ + "+*RL-" + oTaskMain.PNR;
                HostManager.SendCommand(_hostCommand);
                // Only the first reply line, passed through FormatStringIgnoreCr, is checked
                // against NOT ON THIS QUEUE, CHECK CITY and QUEUE EMPTY below, while the whole
                // formatted reply is searched for FINISH OR IGNORE.
                _hostResponse = HostManager.GetTeResponseLine(0);
                _hostResponse = Utilities.FormatStringIgnoreCr(_hostResponse);
                // If the host still holds a record waiting to be finished or ignored, the same
                // queue command is sent once more and its reply replaces the first one.
                if (HostManager.FormattedTeResponse().IndexOf("FINISH OR IGNORE", System.StringComparison.Ordinal) > -1)
                {
                    _hostCommand = "Q/" + oTaskMain.FromPCC + "/" + oTaskMain.SourceQ + "+*RL-" + oTaskMain.PNR;
                    HostManager.SendCommand(_hostCommand);
                    _hostResponse = HostManager.GetTeResponseLine(0);
                    _hostResponse = Utilities.FormatStringIgnoreCr(_hostResponse);
                }
                //3. Not on this queue, "NOT ON THIS QUEUE" = skip to next PNR
                //If (in case a PNR got accessed by someone and off the queue) a message return "PNR NOT ON 
                if (_hostResponse.Trim().IndexOf("NOT ON THIS QUEUE") > -1)
                {
                    _pnrMoveFromFailQFail++;
                    RefreshCounter();
                    Logger.MakeEntry(_currentRLoc, oTaskMain.FromPCC, oTaskMain.ToFailQueue, oTaskMain.ToFailCat, oTaskMain.FromPCC, oTaskMain.FromQueue, "", "", "", "BF NOT ON THIS QUEUE!", "", "false");
                    return false;
                }

                // Each of these three replies means the PNR cannot be taken from the fail queue
                // now, so it is counted as failed and no move is tried.
                if (_hostResponse.Trim().IndexOf("CHECK CITY") > -1)
                {
                    _pnrMoveFromFailQFail++;
                    RefreshCounter();
                    Logger.MakeEntry(_currentRLoc, oTaskMain.FromPCC, oTaskMain.ToFailQueue, oTaskMain.ToFailCat, oTaskMain.FromPCC, oTaskMain.FromQueue, "", "", "", "CHECK CITY!", "", "false");
                    return false;
                }

                if (_hostResponse.Trim().IndexOf("QUEUE EMPTY") > -1)
                {
                    _pnrMoveFromFailQFail++;
                    RefreshCounter();
                    Logger.MakeEntry(_currentRLoc, oTaskMain.FromPCC, oTaskMain.ToFailQueue, oTaskMain.ToFailCat, oTaskMain.FromPCC, oTaskMain.FromQueue, "", "", "", "QUEUE EMPTY!", "", "false");
                    return false;
                }
                //4. Display current file = *R
                string agentSine = string.Empty;
                // Reads the record locator now displayed; the agent sine output is not used here.
                // The move is attempted only if the locator equals the PNR from the CSV row, so a
                // different record counts as a failure.
                _currentRLoc = HostManager.GetRLocByTeCommand(out agentSine);
                if(_currentRLoc.Equals(oTaskMain.PNR))
                {
                    ReportStatus("RETRIEVEDATA");
                    AddActionLog(_currentRLoc + ": retrieved in Fail Q " + oTaskMain.FromPCC + "/" + oTaskMain.SourceQ, true);
                    ReportStatus("CHECKNEWDATA");
                //5. Identify whether in sweeping queue, by *RH     
                    string queueName = string.Empty;
                    if (oTaskMain.SourceQ.IndexOf("*C") > -1)
                    {
                        // QueueName is given the queue number alone: for SourceQ 50*C1 the text
                        // before *C, here 50, is passed, and without *C the whole SourceQ is used.
                        queueName = HostManager.QueueName(oTaskMain.SourceQ.Substring(0,oTaskMain.SourceQ.IndexOf("*C")));
                    }
                    else
                        queueName = HostManager.QueueName(oTaskMain.SourceQ);

                //6. Re-queue back to target queue by model (default) or fcl approach
                    _hostCommand = "QEB/" + oTaskMain.FromPCC + "/" + oTaskMain.FromQueue;
                    // Success means the reply holds ON QUEUE- followed by this PNR, or the reply
                    // text is contained in the queue name. Otherwise the command is sent once more
                    // and checked the same way before the method gives up.
                    HostManager.SendCommand(_hostCommand);
                    _hostResponse = HostManager.GetTeResponseLine(0);
                    _hostResponse = Utilities.FormatStringIgnoreCr(_hostResponse);
                    if (_hostResponse.IndexOf("ON QUEUE- " + _currentRLoc, System.StringComparison.Ordinal) < 0 && queueName.IndexOf(_hostResponse, System.StringComparison.Ordinal) < 0)
                    {
                        HostManager.SendCommand(_hostCommand);
                        _hostResponse = HostManager.GetTeResponseLine(0);
                        _hostResponse = Utilities.FormatStringIgnoreCr(_hostResponse);
                        if (_hostResponse.IndexOf("ON QUEUE- " + _currentRLoc, System.StringComparison.Ordinal) < 0 && queueName.IndexOf(_hostResponse, System.StringComparison.Ordinal) < 0)
                        {
                            _pnrMoveFromFailQFail++;
                            RefreshCounter();
                            Logger.MakeEntry(_currentRLoc, oTaskMain.FromPCC, oTaskMain.ToFailQueue, oTaskMain.ToFailCat, oTaskMain.FromPCC, oTaskMain.FromQueue, "", "", "", "PNR Failed to move from Fail Queue to Source Queue!", "", "false");
                            return false;
                        }
                    }
                    
                    // The success entry ends with true, in the same flag field that failure
                    // entries fill with false.
                    Logger.MakeEntry(_currentRLoc, oTaskMain.FromPCC, oTaskMain.ToFailQueue, oTaskMain.ToFailCat, oTaskMain.FromPCC, oTaskMain.FromQueue, "", "", "", "PNR Moved from Fail Queue to Source Queue!", "", "true");
                    AddActionLog(_currentRLoc + ": moved from failed Queue " + oTaskMain.SourceQ + " to " + oTaskMain.FromQueue, true);
                    _pnrMoveFromFailQSuccess++;
                    RefreshCounter();
                    return true;
                }
                else
                {
                    _pnrMoveFromFailQFail++;
                    RefreshCounter();
                    Logger.MakeEntry(_currentRLoc, oTaskMain.FromPCC, oTaskMain.ToFailQueue, oTaskMain.ToFailCat, oTaskMain.FromPCC, oTaskMain.FromQueue, "", "", "", "PNR Failed to move from Fail Queue to Source Queue!", "", "false");
                    return false;
                }
            }
            catch (Exception ex)
            {
                _pnrMoveFromFailQFail++;
                RefreshCounter();
                Logger.MakeEntry(ex.Message);
                return false;
            }
            #endregion
        }

        /// <summary>
        /// Builds a warning that lists each file whose PCC column holds more than one distinct
        /// value: the FPCC entries of the task maintenance file and the DestPCC entries of every
        /// referenced mapping file. With no such file it returns true without asking; otherwise it
        /// shows the list and returns the user's Yes or No. Any exception is logged and returns
        /// false, which keeps processing disabled.
        /// </summary>
        private bool checkPCCList()
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                string dispString = string.Empty;
                bool flag = false;

                sb.Append("Queue Manager has found PCC(s) entered in Task Maintenance/Mapping files to be different.");
                sb.Append(Environment.NewLine);
                sb.Append("The list below displays the different PCC(s) in Task Maintenance/Mapping file(s).");
                sb.Append(Environment.NewLine);
                sb.Append(Environment.NewLine);
                dispString = "File Name";
                // File names are padded to 50 characters so the PCC lists line up under the PCCs
                // heading.
                dispString = dispString.PadRight(50);
                dispString = dispString + "PCCs";
                sb.Append(dispString);
                sb.Append(Environment.NewLine);

                var xmlDoc = XElement.Load(ConfigurationManager.AppSettings["TaskMainFile"] + ".xml");
                var pcclist = from el in xmlDoc.Descendants("TaskMain_1")
                              select el.Element("FPCC").Value;
                // Example: FPCC values A, B, A reduce to A and B, a count of 2, so the line shows
                // the padded file name followed by A,B once the trailing comma is removed.
                pcclist = pcclist.Distinct();
                if (pcclist.Count() > 1)
                {
                    flag = true;
                    dispString = ConfigurationManager.AppSettings["TaskMainFile"] + ".xml";
                    dispString = dispString.PadRight(50);
                    sb.Append(dispString);
                    foreach (String lst in pcclist)
                    {
                        sb.Append(lst + ",");
                    }
                    sb.Remove(sb.Length - 1, 1);
                    sb.Append(Environment.NewLine);
                }

                // Each distinct mappingFile value is loaded as name plus .xml, resolved against
                // the working directory.
                var mappingFiles = from el in xmlDoc.Descendants("TaskMain_1")
                                   select el.Element("mappingFile").Value;
                mappingFiles = mappingFiles.Distinct();
                
                foreach (string mapfile in mappingFiles)
                {
                    xmlDoc = XElement.Load(mapfile + ".xml");
                    var mappingList = from el in xmlDoc.Descendants("Mapping_1")
                                      select el.Element("DestPCC").Value;
                    mappingList = mappingList.Distinct();
                    if (mappingList.Count() > 1)
                    {
                        flag = true;
                        dispString = mapfile + ".xml";
                        dispString = dispString.PadRight(50);
                        sb.Append(dispString);
                        foreach (String lst in mappingList)
                        {
                            sb.Append(lst + ",");
                        }
                        sb.Remove(sb.Length - 1, 1);
                        sb.Append(Environment.NewLine);
                    }
                }
                sb.Append(Environment.NewLine);
                sb.Append("Do you want the application to run with the defined settings?");
                if (flag)
                {
                    if (MessageBox.Show(sb.ToString(), Resources.App_Name, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                        return true;
                    else
                        return false;
                }
                else
                    return true;
            }
            catch (Exception ex)
            {
                Logger.MakeEntry(ex.Message);
            }
            return false;
        }

        /// <summary>
        /// Rejects the configured fail queue/category when a task line's source or any mapping line
        /// uses the same pair, shows where it clashes and returns false. Pairs are compared as
        /// trimmed queue/category text: FailQueNum 50 with no category gives 50/, which clashes
        /// with a task line whose FQueueN is 50 and FCat is empty, but not with 50/C1. IsFailQueue
        /// set exactly to N skips the check, and an exception is logged and still returns true, so
        /// loading continues.
        /// </summary>
        private bool IsFailQCatUnique()
        {
            try
            {
                if (ConfigurationManager.AppSettings["IsFailQueue"].Equals("N"))
                    return true;

                string strConfigFailQ = ConfigurationManager.AppSettings["FailQueNum"];
                string strConfigCatFailQ = ConfigurationManager.AppSettings["FailQueCategory"];
                string strConfigFailQCat = strConfigFailQ.Trim() + "/" + strConfigCatFailQ.Trim();
                if (strConfigFailQCat != "")
                {
                    XElement taskmaindoc = XElement.Load(ConfigurationManager.AppSettings["TaskMainFile"] + ".xml");
                    List<string> lstMappingFiles = new List<string>();
                    {
                        int i = 0;
                        string strMsg = "Queue/Category is already assigned as a Fail Queue and cannot be used in Task Maintenance and Mapping file. Please modify the following file(s) to continue \n\n";
                        strMsg += " File Name                       Queue/Category Number \n";
                        string strf = "";
                        bool boolErrfound = false;
                        var QueueCatconflict = from el in taskmaindoc.Descendants("TaskMain_1")
                                               select new TaskMain
                                               {
                                                   FromQueue = (string)el.Element("FQueueN"),
                                                   FromCategory = (string)el.Element("FCat") ?? string.Empty,
                                                   Mapping = (string)el.Element("mappingFile")
                                               };
                        foreach (TaskMain line in QueueCatconflict)
                        {
                            string strTaskqueuecat = line.FromQueue.Trim() + "/" + line.FromCategory.Trim();

                            // Collects each task line's mapping file name; the HashSet below keeps
                            // one of each, so a file named by several lines is read once.
                            lstMappingFiles.Insert(i, line.Mapping);
                            i++;
                            if (strConfigFailQCat.Equals(strTaskqueuecat))
                            {
                                strf = strf + "Task Maintenance File          " + strTaskqueuecat + "\n";
                                boolErrfound = true;
                            }
                        }
                        HashSet<string> lstUniqueMappingFiles = new HashSet<string>(lstMappingFiles);
                        foreach (string strMappingFile in lstUniqueMappingFiles)
                        {
                            // Mapping files are read from the startup folder as name plus .xml.
                            XElement mappingdoc = XElement.Load(Path.Combine(Application.StartupPath, strMappingFile + ".xml"));
                            IEnumerable<Mapping> mappinglist = Utilities.LoadMappingFile(mappingdoc);
                            foreach (Mapping mappingLine in mappinglist)
                            {
                                string strMappingqueuecat = mappingLine.QueueNo.Trim() + "/" + mappingLine.Category.Trim();
                                if (strConfigFailQCat.Equals(strMappingqueuecat))
                                {
                                    strf = strf + strMappingFile + "                         " + strMappingqueuecat + "\n";
                                    boolErrfound = true;
                                }
                            }
                        }

                        if (boolErrfound)
                        {
                            MessageBox.Show(strMsg + strf);
                            return false;
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.MakeEntry(ex.Message);
            }
            return true;
        }

        /// <summary>
        /// Validates every mapping file named in the task maintenance file. Structural errors show
        /// a message and return false at once: a non-zero prefix agent sine, a non-numeric queue,
        /// an invalid category, a non-alphanumeric destination PCC, a duplicate key, or an
        /// unreadable or missing file. Missing values are gathered per file and reported together
        /// at the end, and any exception is logged and returns false.
        /// </summary>
        private bool ReadMappings()
        {
            try
            {
                var xd = XElement.Load(ConfigurationManager.AppSettings["TaskMainFile"] + ".xml");
                var mappinglist = from el in xd.Descendants("TaskMain_1")
                                  select el.Element("mappingFile").Value;
                mappinglist = mappinglist.Distinct();

                string strMsg = "Queue Manager has found missing values in Mapping file(s). The list below displays Mapping \n files and columns for which values are missing. \n\n";
                strMsg += " FileName                     Columns with missing values \n";
                string strf = "";
                int i = 1;
                bool boolErrFound = false;
                // One flag per column. A flag is cleared when a row lacks a value it needs, and
                // all flags are set back to true after each file, so every file is reported with
                // its own columns.
                bool blnSine = true;
                bool blnAgentName = true;
                bool blnCI = true;
                bool blnDIAC = true;
                bool blnDIX = true;
                bool blnQno = true;
                bool blnPcc = true;
                bool blnDistBy = true;
                foreach (string strMappingFile in mappinglist)
                {
                    if (File.Exists(Path.Combine(Application.StartupPath, strMappingFile + ".xml")))
                    {
                        XElement mappingdoc = XElement.Load(Path.Combine(Application.StartupPath, strMappingFile + ".xml"));
                        IEnumerable<Mapping> mpglist = Utilities.LoadMappingFile(mappingdoc);

                        if (mpglist != null)
                        {
                            foreach (Mapping mappingLine in mpglist)
                            {
                                // 1. check for empty (nullACTUALLY) field
                                if (mappingLine.AgentSine == "" & mappingLine.DistributedBy == "SINE")
                                    blnSine = false;
                                // Sine, name, CI, DI.AC and DI.X values are required only on rows
                                // whose DistributedBy names that field. Queue number, destination
                                // PCC and DistributedBy are required on every row.
                                if (mappingLine.AgentName == "" & mappingLine.DistributedBy == "NAME")
                                    blnAgentName = false;
                                if (mappingLine.CI == "" & mappingLine.DistributedBy == "CI")
                                    blnCI = false;
                                if (mappingLine.DIAC == "" & mappingLine.DistributedBy == "DI.AC")
                                    blnDIAC = false;
                                if (mappingLine.DIX == "" & mappingLine.DistributedBy == "DI.X")
                                    blnDIX = false;
                                if (mappingLine.QueueNo == "")
                                    blnQno = false;
                                if (mappingLine.DestPCC == "")
                                    blnPcc = false;
                                if (mappingLine.DistributedBy == "")
                                    blnDistBy = false;
                                // PrefixAgentSine must be empty or 0 after trimming; anything else
                                // stops validation of all files.
                                if (mappingLine.PrefixAgentSine != "" & mappingLine.PrefixAgentSine.Trim() != "0")
                                {
                                    MessageBox.Show("Invalid values for Prefix agent sine entered.Please rectify the " + strMappingFile + " file to continue.");
                                    return false;
                                }
                                // 2. check for numeric queue number
                                if (mappingLine.QueueNo != "" & !Validation.IsNumeric(mappingLine.QueueNo))
                                {
                                    MessageBox.Show("Queue Number " + mappingLine.QueueNo + Resources.should_contain_numerals, Resources.App_Name);
                                    return false;
                                }

                                // 3. check for valid category
                                if (mappingLine.Category != "" & !Validation.ValidateCategory(mappingLine.Category))
                                {
                                    MessageBox.Show("Category " + mappingLine.Category + "in mapping file " + strMappingFile + "is not a valid category", Resources.App_Name);
                                    return false;
                                }
                                // 4. check for alpha numeric PCC
                                if (mappingLine.DestPCC != "" & !Validation.IsAlphaNumeric(mappingLine.DestPCC))
                                {
                                    MessageBox.Show("Destination PCC" + mappingLine.DestPCC + Resources.should_contain_alphanumeric_characters + "in mapping file" + strMappingFile);
                                    return false;
                                }
                                // 5. check duplicates keys between mapping files with similar matching condition eg: sine 10000 vs ci 10000
                                string uniqueKey;
                                // The key joins the trimmed queue number, destination PCC,
                                // DistributedBy and, when present, category with no separator:
                                // queue 50, PCC P1, SINE and category C1 give 50P1SINEC1.
                                if (mappingLine.Category != "")
                                    uniqueKey = mappingLine.QueueNo.Trim() + mappingLine.DestPCC.Trim() + mappingLine.DistributedBy.Trim() + mappingLine.Category.Trim();
                                else
                                    uniqueKey = mappingLine.QueueNo.Trim() + mappingLine.DestPCC.Trim() + mappingLine.DistributedBy.Trim();

                                if (Validation.IsDuplicateInMapping(uniqueKey, strMappingFile))
                                {
                                    MessageBox.Show("Duplicate mapping entries are found in mapping file: " + strMappingFile + ".xml \r\n Please check or contact administrator.");
                                    return false;
                                }
                            }
                            if (!blnSine)
                                strf = strf + "SINE/";
                            if (!blnAgentName)
                                strf = strf + "NAME/";
                            if (!blnDIAC)
                                strf = strf + "DI.AC-/";
                            if (!blnDIX)
                                strf = strf + "DI.X*QD/";
                            if (!blnCI)
                                strf = strf + "CI/";
                            if (!blnQno)
                                strf = strf + "QUEUE NUMBER/";
                            if (!blnPcc)
                                strf = strf + "DESTINATION PCC/";
                            if (!blnDistBy)
                                strf = strf + "DISTRIBUTED BY/";

                            // Example: a file with a SINE row missing its sine and a row missing
                            // its queue number builds strf as SINE/QUEUE NUMBER/. It is reported
                            // as line i with the last slash cut, and i then advances for the next
                            // file that has gaps.
                            if (strf != "")
                            {
                                //remove "/" at end of the string and append pcc
                                strMsg = strMsg + i + ") " + strMappingFile + "           " + strf.Substring(0, strf.Length - 1) + "\n";
                                strf = "";
                                i++;
                                boolErrFound = true;
                            }

                            blnSine = true;
                            blnAgentName = true;
                            blnDIAC = true;
                            blnDIX = true;
                            blnCI = true;
                            blnQno = true;
                            blnPcc = true;
                            blnDistBy = true;
                        }
                        else
                        {
                            // LoadMappingFile returning null is treated as a load error for that
                            // file.
                            MessageBox.Show("Error loading in Mapping file " + strMappingFile, Resources.App_Name);
                            return false;
                        }
                    }
                    else
                    {
                        MessageBox.Show("Mapping file" + strMappingFile + Resources.Mapping_file_not_found);
                        return false;
                    }
                }
                // Missing values block startup only after every file has been checked, so the user
                // sees all of them in one message.
                if (boolErrFound)
                {
                    MessageBox.Show(strMsg + "\n\n Please click ok to exit.", Resources.App_Name);
                    return false;
                }
            }
            catch (Exception ex)
            {
                Logger.MakeEntry("", "", "", "", "", "", "", "", "", "", ex.Message, "false");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks the task maintenance file line by line and stops at the first problem with a
        /// message, usually with a log entry as well, returning false. In DEFAULT mode (exact
        /// match) it validates PCC, queue, category, notepad and mapping file on each line and
        /// rejects repeated PCC+queue+category keys. Other modes validate PCC, airlines and days
        /// and reject repeated PCCs. Any exception shows a read error and returns false.
        /// </summary>
        private bool ReadTaskMaint()
        {
            try
            {
                string strCol = string.Empty;

                if (ConfigurationManager.AppSettings["ApplicationMode"] == "DEFAULT")
                {
                    if (!File.Exists(ConfigurationManager.AppSettings["TaskMainFile"] + ".xml"))
                    {
                        MessageBox.Show("Please check the location of the task maintenance file.", Resources.App_Name);
                        return false;
                    }

                    IEnumerable<TaskMain> tasklist = Utilities.LoadTaskMaintFile();
                    if (tasklist != null)
                    {
                        foreach (TaskMain tmlineobj in tasklist)
                        {
                            // The duplicate key joins the trimmed PCC, queue and category: P1 with
                            // queue 50 and category C1 gives P150C1, and without a category P150.
                            if (tmlineobj.FromCategory != "")
                                strCol = tmlineobj.FromPCC.Trim() + tmlineobj.FromQueue.Trim() + tmlineobj.FromCategory.Trim();
                            else
                                strCol = tmlineobj.FromPCC.Trim() + tmlineobj.FromQueue.Trim();
                            if (tmlineobj.FromPCC == "" || !Validation.IsAlphaNumeric(tmlineobj.FromPCC.Trim()))
                            {
                                MessageBox.Show(Resources.Task_Maintenance_file_contains_invalid_values_for_From_PCC + " " + tmlineobj.FromPCC, Resources.App_Name);
                                Logger.MakeEntry("", tmlineobj.FromPCC, tmlineobj.FromQueue, tmlineobj.FromCategory, "", "", "", "", "", "", Resources.Task_Maintenance_file_contains_invalid_values_for_From_PCC, "false");
                                return false;
                            }
                            if (tmlineobj.FromQueue == "" || !Validation.IsNumeric(tmlineobj.FromQueue.Trim()))
                            {
                                MessageBox.Show(Resources.Task_Maintenance_file_contains_invalid_values_for_From_Queue_Number + " " + tmlineobj.FromQueue, Resources.App_Name);
                                Logger.MakeEntry("", tmlineobj.FromPCC, tmlineobj.FromQueue, tmlineobj.FromCategory, "", "", "", "", "", "", Resources.Task_Maintenance_file_contains_invalid_values_for_From_Queue_Number, "false");
                                return false;
                            }
                            // An invalid category is the only error the user may continue past;
                            // choosing No calls Application.Exit and returns false.
                            if (tmlineobj.FromCategory != "" & !Validation.ValidateCategory(tmlineobj.FromCategory.Trim()))
                            {
                                Logger.MakeEntry("", tmlineobj.FromPCC, tmlineobj.FromQueue, tmlineobj.FromCategory, "", "", "", "", "", "", Resources.Task_Maintenance_file_contains_invalid_values_for_From_Category, "false");
                                if (MessageBox.Show(Resources.Task_Maintenance_file_contains_invalid_values_for_From_Category + " \n Would you like to continue?", Resources.App_Name, MessageBoxButtons.YesNo) == DialogResult.No)
                                {
                                    Application.Exit();
                                    return false;
                                }
                            }
                            // AddNote set to Y needs Notepad text, since ReadPnr sends NP.
                            // followed by that text.
                            if (tmlineobj.AddNote.ToUpper() == "Y" & tmlineobj.Notepad == "")
                            {
                                MessageBox.Show(Resources.Task_Maintenance_file_does_not_contain_Notepad_entries_for_from_pcc + tmlineobj.FromPCC + "from queue" + tmlineobj.FromQueue, Resources.App_Name);
                                Logger.MakeEntry("", tmlineobj.FromPCC, tmlineobj.FromQueue, tmlineobj.FromCategory, "", "", "", "", "", "", Resources.Task_Maintenance_file_contains_invalid_values_for_From_Category, "false");
                                return false;
                            }
                            // The mapping file must exist in the startup folder as name plus .xml.
                            if (tmlineobj.Mapping == "" || !File.Exists(Path.Combine(Application.StartupPath, tmlineobj.Mapping + ".xml")))
                            {
                                MessageBox.Show("Error in TaskMain file! No mapping found for PCC/Queue " + tmlineobj.FromPCC + "/" + tmlineobj.FromQueue, Resources.App_Name);
                                Logger.MakeEntry("", tmlineobj.FromPCC, tmlineobj.FromQueue, tmlineobj.FromCategory, "", "", "", "", "", "", "Error in TaskMain file! No mapping found for PCC/Queue " + tmlineobj.FromPCC + "/" + tmlineobj.FromQueue, "false");
                                return false;
                            }
                            if (Validation.IsDuplicate(strCol.Trim()))
                            {
                                MessageBox.Show("Repeated values in Task Maintenance file. Please correct the Task Maintenance file to continue.", Resources.App_Name);
                                Logger.MakeEntry("", tmlineobj.FromPCC, tmlineobj.FromQueue, tmlineobj.FromCategory, "", "", "", "", "", "", Resources.conatins_duplicate_values + tmlineobj.FromPCC + " and from queue " + tmlineobj.FromQueue, "false");
                                return false;
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show(Resources.Error_loading_in_Task_Maintenance_File, Resources.App_Name);
                        return false;
                    }
                }
                else
                {
                    if (!File.Exists(ConfigurationManager.AppSettings["TaskMainFile"] + ".xml"))
                    {
                        MessageBox.Show("Please check the location of the task maintenance file.", Resources.App_Name);
                        return false;
                    }

                    IEnumerable<TaskMain> tasklist = Utilities.LoadTaskMaintFileFCL();
                    if (tasklist != null)
                    {
                        foreach (TaskMain tmlineobj in tasklist)
                        {
                            if (tmlineobj.FromPCC == "" || !Validation.IsAlphaNumeric(tmlineobj.FromPCC.Trim()))
                            {
                                MessageBox.Show(Resources.Task_Maintenance_file_contains_invalid_values_for_From_PCC + " " + tmlineobj.FromPCC, Resources.App_Name);
                                Logger.MakeEntry("", tmlineobj.FromPCC, "", "", "", "", "", "", "", "", Resources.Task_Maintenance_file_contains_invalid_values_for_From_PCC, "false");
                                return false;
                            }
                            // Airlines are optional; when given, the text must pass IsAlphaNumeric
                            // and split into at most five items on commas.
                            if (tmlineobj.Airline.Trim() != string.Empty)
                            {
                                if (!Validation.IsAlphaNumeric(tmlineobj.Airline.Trim()))
                                {
                                    MessageBox.Show(Resources.Task_Maintenance_file_contains_invalid_values_for_Airline_ + tmlineobj.Airline, Resources.App_Name);
                                    Logger.MakeEntry("", tmlineobj.FromPCC, "", "", "", "", "", "", "", "", Resources.Task_Maintenance_file_contains_invalid_values_for_Airline_, "false");
                                    return false;
                                }
                                if (tmlineobj.Airline.Split(',').Count() > 5)
                                {
                                    MessageBox.Show("Errors are found in task maintenance." +Environment.NewLine+"Note a maximum of 5 airlines can be specified.", Resources.App_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    Logger.MakeEntry("", tmlineobj.FromPCC, "", "", "", "", "", "", "", "", "Errors are found in task maintenance. Note a maximum of 5 airlines can be specified.", "false");
                                    return false;
                                }
                            }
                            // Days is required and must be numeric; MoveQueueUtk adds it to
                            // today's date to set the end of the search window.
                            if (tmlineobj.Days == "")
                            {
                                MessageBox.Show("Errors are found in task maintenance." +Environment.NewLine+"Days is mandatory field in the record.", Resources.App_Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                Logger.MakeEntry("", tmlineobj.FromPCC, "", "", "", "", "", "", "", "", "Errors are found in task maintenance. Days is mandatory field in the record.", "false");
                                return false;
                            }
                            if (tmlineobj.Days != "" & !Validation.IsNumeric(tmlineobj.Days.Trim()))
                            {
                                MessageBox.Show(Resources.Task_Maintenance_file_contains_invalid_values_for_Days + tmlineobj.Days + " and pcc " + tmlineobj.FromPCC, Resources.App_Name);
                                Logger.MakeEntry("", tmlineobj.FromPCC, "", "", "", "", "", "", "", "", Resources.Task_Maintenance_file_contains_invalid_values_for_Days, "false");
                                return false;
                            }
                            if (Validation.IsDuplicate(tmlineobj.FromPCC.Trim()))
                            {
                                MessageBox.Show(Resources.conatins_duplicate_values + tmlineobj.FromPCC, Resources.App_Name);
                                Logger.MakeEntry("", tmlineobj.FromPCC, "", "", "", "", "", "", "", "", Resources.conatins_duplicate_values + tmlineobj.FromPCC, "false");
                                return false;
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show(Resources.Error_loading_in_Task_Maintenance_File, Resources.App_Name);
                        return false;
                    }
                }
                return true;
            }
            catch (Exception)
            {
                MessageBox.Show(Resources.Error_Read_Task_Maint, Resources.App_Name);
                return false;
            }
        }

        /// <summary>
        /// Checks that the program's .exe.config exists in the startup folder and that the required
        /// settings are present, showing the matching resource message and returning false at the
        /// first gap. Shared keys are checked first, then the DEFAULT-only keys (IsMustMove,
        /// IsFailQueue, and TAUValue when IsTAUCheck is Y), or ToQueue for other modes. A missing
        /// key makes Trim throw, and the catch logs it and returns false.
        /// </summary>
        private bool ReadAppConfig()
        {
            try
            {
                // The config file name is fixed here, so it must match the executable's name.
                string exePath = Path.Combine(Application.StartupPath, "Fenvato.QueueManager.exe.config");
                if (!File.Exists(exePath))
                {
                    MessageBox.Show(Resources.Application_launch_error, Resources.App_Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
                if (appMode().Equals(string.Empty))
                {
                    {
                        MessageBox.Show(Resources.Application_Mode_not_defined, Resources.App_Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return false;
                    }
                }

                if (ConfigurationManager.AppSettings["AgentID"].Trim() == "")
                {
                    MessageBox.Show(Resources.Agent_id_not_defined, Resources.App_Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
                if (ConfigurationManager.AppSettings["UserName"].Trim() == "")
                {
                    MessageBox.Show(Resources.User_Name_is_not_defined, Resources.App_Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
                if (ConfigurationManager.AppSettings["Timer"].Trim() == "")
                {
                    MessageBox.Show(Resources.Timer_not_defined, Resources.App_Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
                if (ConfigurationManager.AppSettings["LogFileSize"].Trim() == "")
                {
                    MessageBox.Show(Resources.Log_Size_not_defined, Resources.App_Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
                if (ConfigurationManager.AppSettings["TaskMainFile"].Trim() == "")
                {
                    MessageBox.Show(Resources.Task_Maintenance_file_name_not_found, Resources.App_Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }
                string str = Path.Combine(Application.StartupPath, ConfigurationManager.AppSettings["TaskMainFile"].Trim() + ".xml");
                if (!File.Exists(str))
                {
                    MessageBox.Show("Please check the location of the task maintenance file.", Resources.App_Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return false;
                }

                if (appMode().Equals("DEFAULT"))
                {
                    if (ConfigurationManager.AppSettings["IsMustMove"].Trim() == "")
                    {
                        MessageBox.Show(Resources.Must_move_not_defined, Resources.App_Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return false;
                    }
                    if (ConfigurationManager.AppSettings["IsFailQueue"].Trim() == "")
                    {
                        MessageBox.Show(Resources.IsFailQueue_not_defined, Resources.App_Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return false;
                    }

                    if (ConfigurationManager.AppSettings["IsTAUCheck"].Trim().ToUpper().Equals("Y") & ConfigurationManager.AppSettings["TAUValue"].Trim().Equals(string.Empty))
                    {
                        MessageBox.Show(Resources.FrmMain_ReadAppConfig_Error_Reading_TAU_Period_time_in_Setting_File_, Resources.App_Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return false;
                    }

                }
                else
                {
                    if (ConfigurationManager.AppSettings["ToQueue"].Trim() == "")
                    {
                        MessageBox.Show(Resources.To_Queue_is_not_defined, Resources.App_Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return false;
                    }
                }

                // The group box captions follow the configuration: queue and category both set
                // give the Category captions, queue alone gives the Queue captions, and neither
                // leaves the designer text.
                if (ConfigurationManager.AppSettings["FailQueNum"].Trim() != "" & ConfigurationManager.AppSettings["FailQueCategory"].Trim() != "")
                {
                    groupBox2.Text = "To Fail Category";
                    groupBox3.Text = "From Fail Category";
                }
                else if (ConfigurationManager.AppSettings["FailQueNum"].Trim() != "")
                {
                    groupBox2.Text = "To Fail Queue";
                    groupBox3.Text = "From Fail Queue";

                }

            }
            catch (Exception ex)
            {
                Logger.MakeEntry(ex.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Unticketed sweep used outside DEFAULT mode. For each task line it signs in to the PCC
        /// and lists unticketed booking files in a date window, optionally filtered by airline;
        /// when any are found it queues them to the ToQueue setting. Progress is shown in the
        /// panel, and Application.DoEvents lets the Cancel button set _endProgram between PCCs. The
        /// finally block writes the summary, sends the email when due and restores the buttons.
        /// </summary>
        private void MoveQueueUtk()
        {
            groupBox5.Visible = true;
            bool boolsendEmail = false;
            ConnectHost();
            int iCountHost = 0;
            IEnumerable<TaskMain> tasklist = Utilities.LoadTaskMaintFileFCL();
            // The task list is enumerated several times through Count and foreach, and the
            // progress bar maximum is its number of lines.
            progressBar1.Maximum = tasklist.Count();
            try
            {
                foreach (TaskMain otaskMain in tasklist)
                {
                    // Value runs from 1 to N, so with 4 tasks the label goes from Processing PCC 1
                    // of 4 to 4 of 4.
                    progressBar1.Value = iCountHost + 1;
                    label1.Text = "Processing PCC " + progressBar1.Value.ToString() + " of " + tasklist.Count();

                    ReportStatus("PEEKQUEUE");

                    // countPnr is true, but SemAgency counts only in DEFAULT mode, so here it just
                    // resets the terminal and signs in.
                    SemAgency(otaskMain, true);
                    DateTime currentDate = DateTime.Now;
                    // The window runs from today to today plus Days, each written as day and
                    // abbreviated month in the current culture; Days 7 gives an end one week after
                    // the start.
                    string dateStarts = currentDate.ToString("ddMMM");
                    currentDate = currentDate.AddDays(Convert.ToDouble(otaskMain.Days));
                    string dateEnds = currentDate.ToString("ddMMM");
                    // An ALL or empty airline gives a list over all carriers; otherwise commas
                    // become dots, so AA,BB is sent as AA.BB. With Days of 0 or less, no list
                    // command is sent for this task.
                    if ((otaskMain.Airline.Equals("ALL") || otaskMain.Airline.Equals("")) & Convert.ToInt16(otaskMain.Days) > 0)
                    {
                        _hostCommand = "LD/" + otaskMain.FromPCC + "/UTK/" + dateStarts + "*" + dateEnds + "-D";
                        HostManager.SendCommand(_hostCommand);
                    }
                    else if (otaskMain.Airline.Length > 0 & Convert.ToInt16(otaskMain.Days) > 0)
                    {
                        string temp = otaskMain.Airline.Replace(",", ".");
                        _hostCommand = "LD/" + otaskMain.FromPCC + "/UTK/" + temp + "/" + dateStarts + "*" + dateEnds + "-D";
                        HostManager.SendCommand(_hostCommand);
                    }

                    // Replies are tested in order: no matching files first, then a reply lacking
                    // B.F. COUNT as a failed command. Both add an error line to the summary and
                    // skip queuing.
                    if (HostManager.FormattedTeResponse().IndexOf("NO MATCHING BOOKING FILES", System.StringComparison.Ordinal) > -1)
                        _headerUtk.Append("Error message: NO MATCHING BOOKING FILES FOUND >> Host Command: " + _hostCommand + ",," + Environment.NewLine);
                    else if (HostManager.FormattedTeResponse().IndexOf("B.F. COUNT", System.StringComparison.Ordinal) < 0)
                        _headerUtk.Append("Error message: HOST Command Failed to retrieve record >> Host Command: " + _hostCommand + ",," + Environment.NewLine);
                    else
                    {
                        // Called before queuing, with the PCC, the ToQueue setting and the summary
                        // builder.
                        HostManager.CollectRloc(otaskMain.FromPCC, ConfigurationManager.AppSettings["ToQueue"], _headerUtk);

                        if ((otaskMain.Airline.Equals("ALL") || otaskMain.Airline.Equals("")) & Convert.ToInt16(otaskMain.Days) > 0)
                        {
                            // The same list command with -Q/PCC/ToQueue appended queues the
                            // booking files found; the command is recorded in the summary first.
                            _hostCommand = "LD/" + otaskMain.FromPCC + "/UTK/" + dateStarts + "*" + dateEnds + "-Q/" + otaskMain.FromPCC + "/" + ConfigurationManager.AppSettings["ToQueue"];
                            _headerUtk.Append("Host Command: " + _hostCommand + ",," + Environment.NewLine);
                            HostManager.SendCommand(_hostCommand);
                        }
                        else if (otaskMain.Airline.Length > 0 & Convert.ToInt16(otaskMain.Days) > 0)
                        {
                            string temp = otaskMain.Airline.Replace(",", ".");
                            _hostCommand = "LD/" + otaskMain.FromPCC + "/UTK/" + temp + "/" + dateStarts + "*" + dateEnds + "-Q/" + otaskMain.FromPCC + "/" + ConfigurationManager.AppSettings["ToQueue"];
                            _headerUtk.Append("Host Command: " + _hostCommand + ",," + Environment.NewLine);
                            HostManager.SendCommand(_hostCommand);
                        }
                        // Without BOOKING FILES ON QUEUE in the reply, the user is told to check
                        // that PCC and _errorResponse keeps the message for the summary. A success
                        // marks the run for an email.
                        if (HostManager.FormattedTeResponse().IndexOf("BOOKING FILES ON QUEUE", System.StringComparison.Ordinal) < 0)
                        {
                            _errorResponse = "Error message: Unable to move PNRs in PCC '" + otaskMain.FromPCC + "' please manually check PNRs.";
                            MessageBox.Show(_errorResponse, Resources.App_Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        else
                            boolsendEmail = true;
                    }

                    label1.Text = "Processed PCC " + progressBar1.Value.ToString() + " of " + tasklist.Count();
                    Application.DoEvents();

                    // A cancel leaves iCountHost below the task count, because the increment comes
                    // after this check.
                    if (_endProgram)
                        break;

                    iCountHost++;
                }
            }
            catch (Exception ex)
            {
                Logger.MakeEntry(ex.Message);
            }
            finally
            {
                // Example: with 5 tasks and a cancel during the third, iCountHost stays at 2, so
                // the summary records N with the last signed-in PCC and the error text; all 5
                // finished give Y. An exception mid-loop also gives N.
                if (tasklist.Any())
                {
                    if (tasklist.Count().Equals(iCountHost))
                    {
                        _headerUtk.Append("Run completed successfully: Y,,," + Environment.NewLine);
                    }
                    else
                    {
                        _headerUtk.Append("Run completed successfully: N,,," + Environment.NewLine);
                        _headerUtk.Append("Last PCC completed successfully: " + _currentPcc + ",,," + Environment.NewLine);
                        _headerUtk.Append("Error message: " + _errorResponse + Environment.NewLine);
                    }

                    Logger.MakeEntry(_headerUtk.ToString(), null);

                    // The email goes out when any PCC queued records, or when IsSendIterationEmail
                    // is Y in any letter case.
                    if (boolsendEmail || ConfigurationManager.AppSettings["IsSendIterationEmail"].ToUpper().Equals("Y"))
                    {
                        SendEmail.SendUtkEmail("Unticketed PNR Results", "UTK",null);
                        boolsendEmail = false;
                    }
                    
                    // Clearing here leaves both builders empty for the next run.
                    _headerUtk.Clear();
                    _statusUtk.Clear();
                    btnStart.Visible = true;
                    btnStop.Visible = false;
                    QMmenuStrip.Enabled = true;
                }
            }
        }


        /// <summary>
        /// Connects to the host. Any reply other than OK is shown to the user and two error lines
        /// go into the unticketed summary, but callers carry on either way.
        /// </summary>
        private void ConnectHost()
        {
            try
            {
                string value = HostManager.Connect1G();
                if (value != "OK")
                {
                    _headerUtk.Append("Host Command: SON/" + ConfigurationManager.AppSettings["AgentID"]);
                    _headerUtk.Append("Error message: Login to Galileo Desktop has failed. Please check that the login details in the Settings.ini file are correct.");
                    MessageBox.Show(value, Resources.App_Name);
                }
            }
            catch (Exception ex)
            {
                Logger.MakeEntry(ex.Message);
            }
        }

        /// <summary>
        /// Copies the six static counters into their labels; it is called after each counter change
        /// so the display stays current.
        /// </summary>
        private void RefreshCounter()
        {
            try {
                lblpnrMoveSuccess.Text = _pnrMoveSuccess.ToString();
                lblpnrMoveFail.Text = _pnrMoveFail.ToString();
                lblpnrMoveToFailQSuccess.Text = _pnrMoveToFailQSuccess.ToString();
                lblpnrMoveToFailQFail.Text = _pnrMoveToFailQFail.ToString();
                lblpnrMoveFromFailQSuccess.Text = _pnrMoveFromFailQSuccess.ToString();
                lblpnrMoveFromFailQFail.Text = _pnrMoveFromFailQFail.ToString();
            }
            catch (Exception ex)
            {
                Logger.MakeEntry(ex.Message);
            }
        }

        /// <summary>
        /// Runs one DEFAULT-mode cycle: connect, return fail-queue PNRs once per process, then for
        /// each task line count its queue and, if it holds anything, open it and call ReadPnr until
        /// the queue is reported finished. It ends with a summary email and restarts the countdown
        /// unless a stop was requested. An exception is logged and leaves the timer off, since
        /// Timer1Tick disabled it before calling.
        /// </summary>
        private void MoveQueue()
        {
            try
            {
                blnFailedPNRMoved = false;
                groupBox5.Visible = false;
                ConnectHost();

                MoveFailToSourceQ();

                IEnumerable<TaskMain> tasklist = Utilities.LoadTaskMaintFile();

                //serve this PCC until no more PNR (count = 0)
                //move this PCC to next PCC when total count of pnr in queue inside this PCC = handled pnr in queue inside this PCC
                bool Exit;
                foreach (TaskMain otaskMain in tasklist)
                {
                    ReportStatus("PEEKQUEUE");
                    
                    // SourceQ is the queue, or queue*category such as 50*C1, and is the form the
                    // host queue commands and the logs use.
                    otaskMain.SourceQ = string.IsNullOrEmpty(otaskMain.FromCategory) ? otaskMain.FromQueue : otaskMain.FromQueue + "*" + otaskMain.FromCategory;

                    AddActionLog("Q" + otaskMain.SourceQ + ". Start Retrieving....", true);

                    // ProcessQueue returns true only when the count is at least 1, so empty queues
                    // are skipped without being opened.
                    if (ProcessQueue(otaskMain))
                    {
                        // _firstErrRLoc is reset per queue, so a failure remembered in one queue
                        // cannot end another.
                        _firstErrRLoc = string.Empty;
                        _hostCommand = "Q/" + otaskMain.FromPCC + "/" + otaskMain.SourceQ;
                        HostManager.SendCommand(_hostCommand);
                        Exit = false;
                        // ReadPnr returns true when the queue is done; each move, whether it
                        // succeeded or failed, returns false, and the loop asks for the next PNR.
                        while (!Exit)
                        {
                            Exit = ReadPnr(otaskMain);
                            if (_endProgram)
                            {
                                break;
                            }
                        }
                    }

                    AddActionLog("Q"+otaskMain.SourceQ+". End Retrieving....", true);
                    
                    if (_endProgram)
                        break;
                }

                String mailBody = string.Empty;
                String mailSubject = string.Empty;
                // The subject lines carry the run time and the PCC list from Utilities.listPCC,
                // joined with a comma and a space.
                List<string> arrPCC = Utilities.listPCC();
                string pccString = String.Join(", ", arrPCC.ToArray());
                // When any PNR went to the fail queue, the accumulated fail log is written and
                // mailed; otherwise a no-fail notice is sent only when IsSendIterationEmail is
                // exactly Y.
                if (blnFailedPNRMoved)
                {
                    mailSubject = DateTime.Now.ToString("G") + " " + pccString + " PNR(s) moved to Fail Queue - Queue Manager";
                    mailBody = "Attached is the list of PNRs that have been moved to the Fail Queue. Please refer to the 'Reason for Failure' field and update the required files.<BR><BR>Queue Manager<BR>Support Team";
                    Logger.MakeFailPNREntry(_FailPNRsLog.ToString());
                    SendEmail.SendUtkEmail(mailBody, "FailQueueLog", mailSubject);
                }
                else if(ConfigurationManager.AppSettings["IsSendIterationEmail"].Equals("Y"))
                {
                    mailSubject = DateTime.Now.ToString("G") + " " + pccString + " PNR(s) not moved to Fail Queue - Queue Manager";
                    mailBody = "No PNRs have been moved to the Fail Queue." + Environment.NewLine + Environment.NewLine + "Queue Manager" + Environment.NewLine + "Support Team";
                    SendEmail.SendUtkEmail(mailBody, "", mailSubject);
                }
                
                // Restarting the timer makes DEFAULT mode repeat: countdown, cycle, countdown.
                if (_endProgram)
                {
                    timer1.Enabled = false;
                }
                else
                {
                    timer1.Enabled = true;
                }
            }
            catch (Exception ex)
            {
                Logger.MakeEntry(ex.Message);
            }
        }

        //Sine to Agent Queue
        private void SemAgency(TaskMain oTaskMain, bool countPnr = false)
        {
            try
            {
                QxiSemSu();
                if (appMode().ToUpper().Equals("DEFAULT"))
                {
                    if (countPnr) _totalInQueue = ReadQpnrCount(oTaskMain.FromPCC, oTaskMain.FromQueue, oTaskMain.FromCategory);
                }
                _hostCommand = "SEM/" + oTaskMain.FromPCC + "/AG";
                HostManager.SendCommand(_hostCommand);
                if (HostManager.FormattedTeResponse().IndexOf("PROCEED", System.StringComparison.Ordinal) > -1)
                    _currentPcc = oTaskMain.FromPCC;
            }
            catch (Exception ex)
            {
                Logger.MakeEntry(ex.Message);
            }
        }

        /// <summary>
        /// Prepares a queue for ReadPnr. If a stop was requested it first sends QX+I; it then
        /// resets the terminal, reads the PNR count (which also resets _handledInQueue), signs in
        /// to the PCC and writes the queue's PNR list to the log. With status true it counts the
        /// task's fail queue and category instead of its source queue. It returns true when the
        /// count is 1 or more, and an exception returns false.
        /// </summary>
        private bool ProcessQueue(TaskMain oTaskMain, bool status = false)
        {
            try
            {
                if (_endProgram)
                {
                    _hostCommand = "QX+I";
                    HostManager.SendCommand(_hostCommand);
                }

                QxiSemSu();

                if (status)
                {
                    _totalInQueue = ReadQpnrCount(oTaskMain.FromPCC, oTaskMain.ToFailQueue, oTaskMain.ToFailCat);
                    SemAgency(oTaskMain, false);
                    LogQueuePnrList(oTaskMain.FromPCC, oTaskMain.SourceQ);
                }
                else
                {
                    _totalInQueue = ReadQpnrCount(oTaskMain.FromPCC, oTaskMain.FromQueue, oTaskMain.FromCategory);
                    SemAgency(oTaskMain, false);
                    LogQueuePnrList(oTaskMain.FromPCC, oTaskMain.SourceQ);
                }
                return _totalInQueue >= 1;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Handles one PNR from the open queue and returns true only when the queue should be left:
        /// the count is exceeded, the queue is empty, or the first unmovable PNR comes round again.
        /// PnrMapping chooses destinations, T fields and notepad are optionally updated and saved,
        /// and the PNR is re-queued with up to three attempts, plus more when IsMustMove applies.
        /// On final failure it goes to the fail queue if one is configured.
        /// </summary>
        private bool ReadPnr(TaskMain oTaskMain, bool status = true)
        {
            #region recurring query to collect each of pnr and process

            try
            {
                // A pending record that must be finished or ignored is ignored, and ProcessQueue
                // recounts the queue, which restarts _handledInQueue at zero before the increment
                // below.
                if (HostManager.FormattedTeResponse().IndexOf("FINISH OR IGNORE", System.StringComparison.Ordinal) > -1)
                {
                    _hostCommand = "I";
                    HostManager.SendCommand(_hostCommand);

                    ProcessQueue(oTaskMain);
                }

                string agentSine = null;
                // Counted before reading, so with _totalInQueue at 3, calls one to three read PNRs
                // and the fourth returns true.
                _handledInQueue++;

                if (_handledInQueue > _totalInQueue)
                {
                    return true;
                }

                //4. After query a PNR via Qex, determine whether cog queue is empty
                _currentRLoc = HostManager.GetRLocByTeCommand(out agentSine);

                //Pnr is no forever 
                if (_currentRLoc.Equals("NO B.F."))
                {
                    if (_handledInQueue > _totalInQueue)
                    {
                        _hostCommand = "I";
                        HostManager.SendCommand(_hostCommand);
                        return true;
                    }
                    return false;
                }

                // A QUEUE EMPTY reply, or meeting the first failed PNR again after the queue
                // wrapped round, ends this queue.
                if (_currentRLoc.Equals("QUEUE EMPTY"))
                    return true;

                if (_currentRLoc.Equals(_firstErrRLoc))
                    return true;

                ReportStatus("RETRIEVEDATA");
                AddActionLog(_currentRLoc + ": retrieved in " + oTaskMain.FromPCC + "/" + oTaskMain.SourceQ, true);
                bool blnChangedTAU = false;


                //5. get pcc & queue from config needed to search / apply
                string fieldNotMatched;
                // strSearchtoQueue is the +-joined destination list from PnrMapping and is empty
                // when no rule matched. Line breaks in the unmatched values become spaces so they
                // stay within one log or CSV field.
                string strSearchtoQueue = PnrMapping(oTaskMain, agentSine, out fieldNotMatched);
                fieldNotMatched = fieldNotMatched.Replace("\n", " ");
                fieldNotMatched = fieldNotMatched.Replace("\r", " ");
                // Name of the source queue; a reply contained in this name is accepted as success
                // in the move checks below.
                string strQueueToVerify = HostManager.QueueName(oTaskMain.FromQueue);
                // The three report fields filled during mapping. PnrMapping cleared all three
                // first, so they are empty when nothing matched.
                String[] arrReportComponents = Utilities.LstToPccQueueCat;
                //6. In case pccqueue is missing -- means not found in mapping_var/no queues to forward PNR to (error)
                //Fail queue assigning portion, only one error is reported.
                if (strSearchtoQueue.Trim().Length < 1)
                {
                    AddActionLog(_currentRLoc + ": FAIL. No agent mapped", true);
                    Logger.MakeEntry(_currentRLoc, oTaskMain.FromPCC, oTaskMain.FromQueue, oTaskMain.FromCategory, "", "", "", "", "", "No agent mapped", "No agent matched - " + fieldNotMatched, "false");
                    _pnrMoveFail++;
                    // Only the first unmovable PNR of the queue is remembered.
                    if (_firstErrRLoc.Length.Equals(0))
                        _firstErrRLoc = _currentRLoc;
                    if (ConfigurationManager.AppSettings["IsFailQueue"].ToUpper().Equals("Y"))
                    {
                        //Check Category exists; if exists = q * category,otherwise = q
                        string hostCommandFailQ;
                        if (!ConfigurationManager.AppSettings["FailQueCategory"].Trim().Equals(string.Empty))
                        {
                            // The fail queue target is PCC/FailQueNum, plus *FailQueCategory when
                            // a category is set, for example QEB/P1/50*C1.
                            hostCommandFailQ = "QEB/" + oTaskMain.FromPCC + "/" + ConfigurationManager.AppSettings["FailQueNum"] + "*" + ConfigurationManager.AppSettings["FailQueCategory"].Trim();
                        }
                        else
                            hostCommandFailQ = "QEB/" + oTaskMain.FromPCC + "/" + ConfigurationManager.AppSettings["FailQueNum"];
                        _hostCommand = hostCommandFailQ;
                        HostManager.SendCommand(_hostCommand);
                        _hostResponse = HostManager.GetTeResponseLine(0);
                        _hostResponse = Utilities.FormatStringIgnoreCr(_hostResponse);
                        List<String> listPCC = Utilities.listPCC();
                        string pccString = String.Join(", ", listPCC.ToArray());
                        if (_hostResponse.IndexOf("ON QUEUE- " + _currentRLoc, System.StringComparison.Ordinal) < 0 && strQueueToVerify.IndexOf(_hostResponse, System.StringComparison.Ordinal) < 0)
                        {
                            //If failed to move to failed Q, email immediately
                            Logger.MakeEntry(_currentRLoc, oTaskMain.FromPCC, oTaskMain.FromQueue, oTaskMain.FromCategory, "", "", "", ConfigurationManager.AppSettings["FailQueNum"], ConfigurationManager.AppSettings["FailQueCategory"], "PNR Failed to Move Fail Queue!", "No Mapping found! " + fieldNotMatched, "false");
                            _pnrMoveToFailQFail++;
                            RefreshCounter();
                            string strSubFail = DateTime.Now.ToString("G") + " " + pccString + " PNR movement failed - Queue Manager";
                            SendEmail.SendUtkEmail("PNR " + _currentRLoc + " on Fail Queue could not be moved to Queue " + _hostCommand.Substring(4) + ", Please manually update this PNR." + Environment.NewLine + Environment.NewLine + "Queue Manager" + Environment.NewLine + "Support Team", null, strSubFail);
                            HostManager.SendCommand("I");
                            AddActionLog(_currentRLoc + ": failed to move fail queue/category -" + _hostCommand.Substring(4), true);
                            return false;
                        }
                        else
                        {
                            // Append log for fail PNR.
                            if (!(_FailPNRsLog.Length > 0))
                            {
                                // On first use the log gets three header lines (column names,
                                // start time, assigned fail queue). Each header line ends with a
                                // newline so the first row follows directly, and later rows start
                                // with one.
                                _FailPNRsLog.Append("From PCC, From Queue,To Queue,To Category,PNR,Failed PNRs Time,Reason for Failure,SINE,NAME,DI.AC,CI,DI.X");
                                _FailPNRsLog.Append(Environment.NewLine);
                                _FailPNRsLog.Append(DateTime.Now.ToString("G") + " - Started by Agent,,,,,,,,,,,");
                                _FailPNRsLog.Append(Environment.NewLine);
                                _FailPNRsLog.Append("Fail Queue assigned : ,," + ConfigurationManager.AppSettings["FailQueNum"] + "," + ConfigurationManager.AppSettings["FailQueCategory"] + ",,,,,,,,");
                                _FailPNRsLog.Append(Environment.NewLine);
                            }
                            else
                                _FailPNRsLog.Append(Environment.NewLine);
                            // Row order is PCC, source queue, fail queue, fail category, PNR,
                            // time, reason and unmatched values; MoveFailToSourceQ reads back the
                            // first five in this order.
                            _FailPNRsLog.Append(_currentPcc + "," + oTaskMain.SourceQ + "," + ConfigurationManager.AppSettings["FailQueNum"].Trim() + ","
                                                    + ConfigurationManager.AppSettings["FailQueCategory"].Trim() + "," + _currentRLoc + "," + DateTime.Now.ToString("G") +
                                                    ",No Mapping found!," + fieldNotMatched);

                            Logger.MakeEntry(_currentRLoc, oTaskMain.FromPCC, oTaskMain.FromQueue, oTaskMain.FromCategory, "", "", "", ConfigurationManager.AppSettings["FailQueNum"], ConfigurationManager.AppSettings["FailQueCategory"], "PNR Moved to Fail Queue", "No Mapping matched - " + fieldNotMatched, "true");
                            // The whole log so far is written after each fail-queue move, not just
                            // the new row.
                            Logger.MakeFailPNREntry(_FailPNRsLog.ToString());
                            AddActionLog(_currentRLoc + ": moved to fail queue -" + _hostCommand.Substring(4), true);
                            blnFailedPNRMoved = true;
                            _pnrMoveToFailQSuccess++;
                            RefreshCounter();
                            return false;
                        }
                    }
                    else
                    {
                        // Without a fail queue the PNR is ignored; it was already counted in
                        // _pnrMoveFail above.
                        HostManager.SendCommand("I");
                        RefreshCounter();
                        return false;
                    }
                }


                //7. Check if TAU is triggered
                if (ConfigurationManager.AppSettings["IsTAUCheck"].ToUpper().Equals("Y"))
                {
                    _hostCommand = "*TD";
                    // *TD is sent and checkTAU reports whether T fields were changed. Either this
                    // or a notepad reply containing * marks the record to be saved before
                    // re-queuing.
                    HostManager.SendCommand(_hostCommand);
                    if (HostManager.checkTAU())
                    {
                        AddActionLog(_currentRLoc + ": changes T fields.", true);
                        blnChangedTAU = true;
                    }
                }
                //8. Check if add notepad is triggered
                if (oTaskMain.AddNote.ToUpper().Equals("Y"))
                {
                    // Adds the task's notepad text with NP.; a * in the first reply line counts as
                    // a change that must be saved.
                    _hostCommand = "NP." + oTaskMain.Notepad;
                    HostManager.SendCommand(_hostCommand);
                    _hostResponse = HostManager.GetTeResponseLine(0);
                    if (_hostResponse.IndexOf("*") > -1)
                        blnChangedTAU = true;
                }

                ReportStatus("CHECKNEWDATA");

                //9. Save current file
                if (blnChangedTAU)
                {
                    // Changes are saved with R. followed by the UserName setting before the
                    // re-queue command is sent.
                    _hostCommand = "R." + ConfigurationManager.AppSettings["UserName"];
                    HostManager.SendCommand(_hostCommand);
                }
                //10. Re-queue
                _hostCommand = "QEB/" + strSearchtoQueue;
                // Success means the first reply line holds ON QUEUE- and this PNR, or the reply is
                // contained in the source queue name. Up to three identical attempts are made.
                HostManager.SendCommand(_hostCommand);
                _hostResponse = HostManager.GetTeResponseLine(0);
                _hostResponse = Utilities.FormatStringIgnoreCr(_hostResponse);
                if (_hostResponse.IndexOf("ON QUEUE- " + _currentRLoc, System.StringComparison.Ordinal) < 0 && strQueueToVerify.IndexOf(_hostResponse, System.StringComparison.Ordinal) < 0)
                {
                    HostManager.SendCommand(_hostCommand);
                    _hostResponse = HostManager.GetTeResponseLine(0);
                    _hostResponse = Utilities.FormatStringIgnoreCr(_hostResponse);
                    if (_hostResponse.IndexOf("ON QUEUE- " + _currentRLoc, System.StringComparison.Ordinal) < 0 && strQueueToVerify.IndexOf(_hostResponse, System.StringComparison.Ordinal) < 0)
                    {
                        HostManager.SendCommand(_hostCommand);
                        _hostResponse = HostManager.GetTeResponseLine(0);
                        _hostResponse = Utilities.FormatStringIgnoreCr(_hostResponse);
                        if (_hostResponse.IndexOf("ON QUEUE- " + _currentRLoc, System.StringComparison.Ordinal) < 0 && strQueueToVerify.IndexOf(_hostResponse, System.StringComparison.Ordinal) < 0)
                        {
                            bool blnFailedMove = true;
                            // Only when the record was changed and IsMustMove is Y: IR is sent and
                            // the move is tried up to three more times. blnFailedMove becomes true
                            // again only if all of those fail.
                            if (blnChangedTAU && ConfigurationManager.AppSettings["IsMustMove"].ToUpper().Equals("Y"))
                            {
                                blnFailedMove = false;
                                HostManager.SendCommand("IR");
                                HostManager.SendCommand(_hostCommand);
                                _hostResponse = HostManager.GetTeResponseLine(0);
                                _hostResponse = Utilities.FormatStringIgnoreCr(_hostResponse);
                                if (_hostResponse.IndexOf("ON QUEUE- " + _currentRLoc, System.StringComparison.Ordinal) < 0 && strQueueToVerify.IndexOf(_hostResponse, System.StringComparison.Ordinal) < 0)
                                {
                                    HostManager.SendCommand(_hostCommand);
                                    _hostResponse = HostManager.GetTeResponseLine(0);
                                    _hostResponse = Utilities.FormatStringIgnoreCr(_hostResponse);
                                    if (_hostResponse.IndexOf("ON QUEUE- " + _currentRLoc, System.StringComparison.Ordinal) < 0 && strQueueToVerify.IndexOf(_hostResponse, System.StringComparison.Ordinal) < 0)
                                    {
                                        HostManager.SendCommand(_hostCommand);
                                        _hostResponse = HostManager.GetTeResponseLine(0);
                                        _hostResponse = Utilities.FormatStringIgnoreCr(_hostResponse);
                                        if (_hostResponse.IndexOf("ON QUEUE- " + _currentRLoc, System.StringComparison.Ordinal) < 0 && strQueueToVerify.IndexOf(_hostResponse, System.StringComparison.Ordinal) < 0)
                                        {
                                            blnFailedMove = true;
                                        }
                                    }
                                }
                            }
                            else if (_firstErrRLoc.Length.Equals(0))
                                _firstErrRLoc = _currentRLoc;

                            if (blnFailedMove)
                            {
                                if (_firstErrRLoc.Length.Equals(0))
                                    _firstErrRLoc = _currentRLoc;

                                string strErrorResponse = _hostResponse;
                                // The locator is read again. Only if the same PNR is still shown
                                // is it sent to the fail queue or ignored; otherwise it is counted
                                // in _pnrMoveFail.
                                string temp = HostManager.GetRLocByTeCommand(out agentSine);
                                if (temp.Equals(_currentRLoc))
                                {
                                    if (ConfigurationManager.AppSettings["IsFailQueue"].ToUpper().Equals("Y"))
                                    {
                                        string hostCommandFailQ;
                                        //Check Category exists; if exists = q * category,otherwise = q
                                        if (!ConfigurationManager.AppSettings["FailQueCategory"].Trim().Equals(string.Empty))
                                        {
                                            hostCommandFailQ = "QEB/" + oTaskMain.FromPCC + "/" + ConfigurationManager.AppSettings["FailQueNum"] + "*" + ConfigurationManager.AppSettings["FailQueCategory"].Trim();
                                        }
                                        else
                                            hostCommandFailQ = "QEB/" + oTaskMain.FromPCC + "/" + ConfigurationManager.AppSettings["FailQueNum"];
                                        _hostCommand = hostCommandFailQ;
                                        HostManager.SendCommand(_hostCommand);
                                        _hostResponse = HostManager.GetTeResponseLine(0);
                                        _hostResponse = Utilities.FormatStringIgnoreCr(_hostResponse);
                                        // The fail-queue move is checked once with no retry.
                                        // strErrorResponse keeps the reply from the last normal
                                        // attempt as the failure reason.
                                        if (_hostResponse.IndexOf("ON QUEUE- " + _currentRLoc, System.StringComparison.Ordinal) < 0 && _hostResponse.IndexOf(strQueueToVerify, System.StringComparison.Ordinal) < 0)
                                        {
                                            HostManager.SendCommand("I");
                                            Logger.MakeEntry(_currentRLoc, oTaskMain.FromPCC, oTaskMain.FromQueue, oTaskMain.FromCategory, "", "", "", ConfigurationManager.AppSettings["FailQueNum"], ConfigurationManager.AppSettings["FailQueCategory"], "PNR Failed to Move Fail Queue!", strErrorResponse, "false");
                                            AddActionLog(_currentRLoc + ": failed to move fail queue/category -" + strSearchtoQueue, true);
                                            _pnrMoveToFailQFail++;
                                            RefreshCounter();
                                            return false;
                                        }
                                        else
                                        {
                                            AddActionLog(_currentRLoc + ": moved to fail queue -" + _hostCommand.Substring(4), true);
                                            _pnrMoveToFailQSuccess++;
                                            RefreshCounter();
                                            Logger.MakeEntry(_currentRLoc, oTaskMain.FromPCC, oTaskMain.FromQueue, oTaskMain.FromCategory, "", "", "", ConfigurationManager.AppSettings["FailQueNum"], ConfigurationManager.AppSettings["FailQueCategory"], "PNR Moved to Fail Queue!", strErrorResponse, "true");

                                            // Append log for fail PNR.
                                            if (_FailPNRsLog.Length.Equals(0))
                                            {
                                                _FailPNRsLog.Append("From PCC, From Queue,To Queue,To Category,PNR,Failed PNRs Time,Reason for Failure,SINE,NAME,DI.AC,CI,DI.X");
                                                _FailPNRsLog.Append(Environment.NewLine);
                                                _FailPNRsLog.Append(DateTime.Now.ToString("G") + " - Started by Agent,,,,,,,,,,,");
                                                _FailPNRsLog.Append(Environment.NewLine);
                                                _FailPNRsLog.Append("Fail Queue assigned : ,," + ConfigurationManager.AppSettings["FailQueNum"] + "," + ConfigurationManager.AppSettings["FailQueCategory"] + ",,,,,,,,");
                                                _FailPNRsLog.Append(Environment.NewLine);
                                            }
                                            else
                                                _FailPNRsLog.Append(Environment.NewLine);
                                            _FailPNRsLog.Append(_currentPcc + "," + oTaskMain.SourceQ + "," + ConfigurationManager.AppSettings["FailQueNum"].Trim() + "," +
                                                                    ConfigurationManager.AppSettings["FailQueCategory"].Trim() + "," + _currentRLoc + "," + DateTime.Now.ToString("G") +
                                                                    "," + strErrorResponse);
                                            blnFailedPNRMoved = true;
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        // Without a fail queue, the PNR is ignored and logged with
                                        // the report fields from mapping.
                                        HostManager.SendCommand("I");
                                        Logger.MakeEntry(_currentRLoc, oTaskMain.FromPCC, oTaskMain.FromQueue, oTaskMain.FromCategory, arrReportComponents[0], arrReportComponents[1], arrReportComponents[2], "", "", "Failed to move PNR!", strErrorResponse, "false");
                                        return false;
                                    }
                                }
                                _pnrMoveFail++;
                                RefreshCounter();
                                return false;
                            }
                        }
                    }
                }
                // The success entry ends with Success in the flag field, and the method then falls
                // through to return false so MoveQueue keeps reading.
                Logger.MakeEntry(_currentRLoc, oTaskMain.FromPCC, oTaskMain.FromQueue, oTaskMain.FromCategory, arrReportComponents[0], arrReportComponents[1], arrReportComponents[2], "", "", "PNR Moved Successfully!", "", "Success");
                AddActionLog(_currentRLoc + ": move to PCC/Queue " + strSearchtoQueue, true);
                _pnrMoveSuccess++;
                RefreshCounter();
            }
            catch (Exception ex)
            {
                // An exception is logged and the method returns false, so the queue loop continues
                // until the count is exceeded.
                Logger.MakeEntry(ex.Message);
            }
            return false;

            #endregion
        }

        /// <summary>
        /// Finds destinations for the current PNR by trying four rules in turn against the task's
        /// mapping file: the agent sine, the name from *P, the DI data from *DI and the CI data
        /// from *CI. Every match is kept and joined with +, so a sine match X and a CI match Y
        /// return X+Y, which ReadPnr sends as QEB/X+Y; no match returns an empty string. Values
        /// that did not match are gathered in fieldNotMatched, comma-separated, for the failure
        /// logs.
        /// </summary>
        private string PnrMapping(TaskMain oTaskMain, string agentsine, out string fieldNotMatched)
        {
            string hostResponse;
            string returnStr = string.Empty;
            fieldNotMatched = string.Empty;
            string strMapParam = string.Empty;

            // The three shared report fields are cleared before matching, so values from the
            // previous PNR are gone before this one is matched.
            Utilities.LstToPccQueueCat[0] = string.Empty;
            Utilities.LstToPccQueueCat[1] = string.Empty;
            Utilities.LstToPccQueueCat[2] = string.Empty;


            //try match sine
            var tempStr = Utilities.ReadMappingBySine(oTaskMain.Mapping, agentsine, "SINE");
            if (tempStr.Equals(string.Empty))
            {
                fieldNotMatched = agentsine;
            }
            else
            {
                strMapParam = "SINE";
                returnStr = tempStr;
            }

            //try match agent name
            _hostCommand = "*P";
            HostManager.SendCommand(_hostCommand);
            // The agent name is the first reply line of *P.
            string agentName = Utilities.FormatStringIgnoreCr(HostManager.GetTeResponseLine(0));
            string tempStrname = Utilities.ReadMappingByName(oTaskMain.Mapping, agentName, "NAME");
            if (tempStrname.Equals(string.Empty))
            {
                fieldNotMatched += "," + agentName;
            }
            else
            {
                strMapParam += ",NAME";
                if (returnStr.Equals(string.Empty))
                    returnStr += tempStrname;
                else
                    returnStr = returnStr + "+" + tempStrname;
            }

            //try match DI
            string matchedPart;
            string strExp1;
            string strExp2;
            _hostCommand = "*DI";
            HostManager.SendCommand(_hostCommand);
            // ReadMappingByDi returns the *DI reply through its own out parameter; strExp1 and
            // strExp2 are what gets added to fieldNotMatched when nothing matched.
            string tempdi = Utilities.ReadMappingByDi(oTaskMain.Mapping, "DI", out hostResponse, out strExp1, out strExp2);
            if (tempdi.Equals(string.Empty))
            {
                fieldNotMatched = fieldNotMatched + "," + strExp1 + "," + strExp2;
            }
            else
            {
                strMapParam += ",DI.";
                if (returnStr.Equals(string.Empty))
                    returnStr += tempdi;
                else
                    returnStr = returnStr + "+" + tempdi;
            }

            //try match CI
            _hostCommand = "*CI";
            HostManager.SendCommand(_hostCommand);
            string tempci = Utilities.ReadMappingByCi(oTaskMain.Mapping, out matchedPart, "CI");
            if (tempci.Equals(string.Empty))
            {
                fieldNotMatched = fieldNotMatched + "," + matchedPart;
            }
            else
            {
                strMapParam += ",CI.";
                if (returnStr.Equals(string.Empty))
                    returnStr += tempci;
                else
                    returnStr = returnStr + "+" + tempci;
            }

            return returnStr;
        }

        private void QxiSemSu()
        {
            try
            {
                _hostCommand = "QX+I";
                HostManager.SendCommand(_hostCommand);

                _hostCommand = "SEM/SU";
                HostManager.SendCommand(_hostCommand);
            }
            catch (Exception ex)
            {
                Logger.MakeEntry(ex.Message);
            }
        }

        /// <summary>
        /// Writes the queue's PNR list to the List PNR log between dashed lines. A reply offering
        /// the first 100 entries is paged with the command ReadPnrList builds, each page followed
        /// by MR until END OF DISPLAY or the next-100 prompt. A reply containing SURNAME is paged
        /// with MR until END OF DISPLAY, and any other reply logs only the separators.
        /// </summary>
        private void LogQueuePnrList(string frmPcc, string frmQueue)
        {
            try
            {
                _hostCommand = "QLD/" + frmPcc + "/" + frmQueue + "/TS";
                HostManager.SendCommand(_hostCommand);
                _hostResponse = HostManager.FormattedTeResponse();
                Logger.MakeEntry("List PNRs on Queue " + frmQueue + " in PCC " + frmPcc, "List PNR");
                Logger.MakeEntry(Environment.NewLine + "-------------------------------------------------------", "List PNR");
                // if "TO SEE THE FIRST 100 BFS" = more than 100 : 
                // Take note till the end of the list header
                if (_hostResponse.IndexOf("TO SEE THE FIRST 100 BFS", System.StringComparison.Ordinal) > -1)
                {
                    // take note till the end of the list header
                    _hostCommand = HostManager.ReadPnrList("TO SEE THE FIRST 100 BFS");
                    while (HostManager.FormattedTeResponse().IndexOf("END OF DISPLAY", System.StringComparison.Ordinal) <= -1 || _hostResponse.Equals(string.Empty))
                        // take note till the end of the list header
                    {
                        HostManager.SendCommand(_hostCommand);
                        Logger.MakeEntry(Environment.NewLine + HostManager.FormattedTeResponse(), "List PNR");
                        while (HostManager.FormattedTeResponse().IndexOf("END OF DISPLAY", System.StringComparison.Ordinal) <= -1 && HostManager.FormattedTeResponse().IndexOf("TO SEE THE NEXT 100 BFS", System.StringComparison.Ordinal) < 0)
                        {
                            _hostCommand = "MR";
                            HostManager.SendCommand(_hostCommand);
                            Logger.MakeEntry(Environment.NewLine + HostManager.FormattedTeResponse(), "List PNR");
                        }
                        _hostCommand = HostManager.ReadPnrList("TO SEE THE FIRST 100 BFS");
                    }
                }
                else if (_hostResponse.IndexOf("SURNAME", System.StringComparison.Ordinal) > -1)
                {
                    Logger.MakeEntry(Environment.NewLine + HostManager.FormattedTeResponse(), "List PNR");

                    while (HostManager.FormattedTeResponse().IndexOf("END OF DISPLAY", System.StringComparison.Ordinal) < 0)
                    {
                        _hostCommand = "MR";
                        HostManager.SendCommand(_hostCommand);
                        Logger.MakeEntry(Environment.NewLine + HostManager.FormattedTeResponse(), "List PNR");
                    }
                }
                Logger.MakeEntry(Environment.NewLine, "List PNR");
                Logger.MakeEntry(Environment.NewLine + "-------------------------------------------------------", "List PNR");
                Logger.MakeEntry(Environment.NewLine, "List PNR");
            }
            catch (Exception ex)
            {
                Logger.MakeEntry(ex.Message);
            }
        }

        /// <summary>
        /// Asks the host for a queue count (QCT with a category, QCB without) and parses the number
        /// from the reply, returning 0 when it cannot. It also resets _handledInQueue to 0, so
        /// every count starts a new pass.
        /// </summary>
        private long ReadQpnrCount(string frmPcc, string frmQueue, string frmCat)
        {
            try
            {
                _handledInQueue = 0;
                if (!string.IsNullOrEmpty(frmCat.Trim()))
                    HostManager.SendCommand("QCT/" + frmPcc + "/" + frmQueue + "*" + frmCat);
                else
                    HostManager.SendCommand("QCB/" + frmPcc + "/" + frmQueue);
                string returnStr = HostManager.FormattedTeResponse();
                // Carriage-return markers and CRLF pairs are removed so the text can be searched
                // as one line.
                returnStr = returnStr.Replace("<CARRIAGE_RETURN/>", string.Empty);
                returnStr = returnStr.Replace("\r\n", string.Empty);
                var index = 0;

                if (string.IsNullOrEmpty(frmCat.Trim()))
                {
                    // The queue number selects the label searched for: above 1 uses BF/Q, 1 uses
                    // BF/GEN and 0 uses BF/URG. A negative number finds nothing and returns 0.
                    if (Convert.ToInt16(frmQueue) > 1)
                    {
                        index = returnStr.IndexOf("BF/Q", System.StringComparison.Ordinal);
                    }
                    else if (Convert.ToInt16(frmQueue).Equals(1))
                    {
                        index = returnStr.IndexOf("BF/GEN", System.StringComparison.Ordinal);
                    }
                    else if (Convert.ToInt16(frmQueue).Equals(0))
                    {
                        index = returnStr.IndexOf("BF/URG", System.StringComparison.Ordinal);
                    }
                }
                else
                    index = returnStr.IndexOf(frmCat.ToUpper(), System.StringComparison.Ordinal);

                // Index 0 is treated like not found. Without a category, the count is the five
                // characters starting 7 past the label, with dots removed. With a category, it is
                // everything after the category text, with dots removed and trimmed. Text that
                // does not parse as a number gives 0.
                if (index > 0)
                {
                    returnStr = frmCat.Length > 0
                        ? returnStr.Substring(index + frmCat.Length).Replace(".", string.Empty).Trim()
                        : returnStr.Substring(index + 7, 5).Replace(".", "");
                    long returnInt;
                    if (long.TryParse(returnStr, out returnInt))
                        return returnInt;
                }
            }
            catch (Exception ex)
            {
                Logger.MakeEntry(ex.Message);
            }
            return 0;
        }

        /// <summary>
        /// Each of the Settings, TaskMaint, Search and About menu items opens its window
        /// modelessly, creating a new window on every click.
        /// </summary>
        private void SettingsToolStripMenuItemClick(object sender, EventArgs e)
        {
            FrmSettings frmSettings = new FrmSettings();
            frmSettings.Show();
        }

        private void TaskMaintToolStripMenuItemClick(object sender, EventArgs e)
        {
            FrmTaskMain frmTask = new FrmTaskMain();
            frmTask.Show();
        }

        private void SearchToolStripMenuItemClick(object sender, EventArgs e)
        {
            SearchLog searchLog = new SearchLog();
            searchLog.Show();
        }

        /// <summary>
        /// Runs each second while the timer is on, counting up and showing the seconds left. When
        /// the count reaches CounterToProceed it resets, stops the timer and runs a cycle:
        /// MoveQueue in DEFAULT mode, MoveQueueUtk otherwise. MoveQueue turns the timer back on
        /// itself, and a stop request disables processing. Example: Timer 60 shows (59) on the
        /// first tick and runs on the sixtieth.
        /// </summary>
        private void Timer1Tick(object sender, EventArgs e)
        {
            try
            {
                _currentCounter++;

                //update counter label
                ReportStatus("COUNTDOWN", " (" + Convert.ToString(CounterToProceed - _currentCounter) + ")");

                if (_currentCounter >= CounterToProceed)
                {
                    _currentCounter = 0;
                    timer1.Enabled = false;


                    if (!appMode().ToUpper().Equals("DEFAULT"))
                    {
                        btnStart.Visible = false;
                        btnStop.Visible = true;
                        timer1.Enabled = false;
                        QMmenuStrip.Enabled = false;
                        MoveQueueUtk();
                    }
                    else
                    {
                        MoveQueue();
                    }
                    // After a run the label shows the full period again, for example (60), because
                    // the counter is back at zero.
                    ReportStatus("COUNTDOWN", " (" + Convert.ToString(CounterToProceed - _currentCounter) + ")");

                    if (_endProgram)
                        disableProcess();
                }

                if (_endProgram)
                {
                    disableProcess();
                }
            }
            catch (Exception ex)
            {
                Logger.MakeEntry(ex.Message);
            }
        }

        /// <summary>
        /// Greys all four stage labels, then highlights the one named by stage; an unknown stage
        /// leaves all four grey. Only COUNTDOWN changes the label text, and only when suffixText is
        /// given.
        /// </summary>
        private void ReportStatus(string stage, string suffixText = null)
        {
            try
            {
                lblCountDown.BackColor = Color.Gray;
                lblPeekQueue.BackColor = Color.Gray;
                lblRetrieveDataFromQueue.BackColor = Color.Gray;
                lblMoveQueue.BackColor = Color.Gray;

                switch (stage)
                {
                    case "COUNTDOWN":
                        if (suffixText != null)
                            lblCountDown.Text = "Count Down " + suffixText;
                        lblCountDown.BackColor = Color.LightGreen;
                        break;
                    case "PEEKQUEUE":
                        lblPeekQueue.BackColor = Color.LightGreen;
                        break;
                    case "RETRIEVEDATA":
                        lblRetrieveDataFromQueue.BackColor = Color.LightGreen;
                        break;
                    case "CHECKNEWDATA":
                        lblMoveQueue.BackColor = Color.LightGreen;
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.MakeEntry(ex.Message);
            }
        }

        /// <summary>
        /// Adds a time-stamped line only when logAction is true. The oldest line is dropped once
        /// the list holds more than 100, so it settles at 101: at 101 items one is removed and one
        /// added.
        /// </summary>
        private void AddActionLog(string msg, bool logAction = false)
        {
            try
            {
                if (logAction)
                {
                    if (lstActionLog.Items.Count > 100)
                        lstActionLog.Items.RemoveAt(0);
                    lstActionLog.Items.Add(DateTime.Now.ToString("G") + " - " + msg);
                }
            }
            catch (Exception ex)
            {
                Logger.MakeEntry(ex.Message);
            }
        }

        /// <summary>
        /// In DEFAULT mode Start only begins the countdown through enableProcess. In other modes it
        /// clears the stop flag and runs the unticketed sweep at once, on the UI thread.
        /// </summary>
        private void btnStart_Click_1(object sender, EventArgs e)
        {
            if (appMode().ToUpper().Equals("DEFAULT"))
            {
                enableProcess();
            }
            else
            {
                QMmenuStrip.Enabled = false;
                btnStart.Visible = false;
                btnStop.Visible = true;
                _endProgram = false;
                MoveQueueUtk();
            }    
        }

        /// <summary>
        /// In DEFAULT mode Stop sets the stop flag and turns off the timer; loops check the flag
        /// between PNRs and tasks. Other modes restore the buttons and menu and set the flag that
        /// MoveQueueUtk checks after each PCC.
        /// </summary>
        private void btnStop_Click_1(object sender, EventArgs e)
        {
            try
            {
                if (appMode().ToUpper().Equals("DEFAULT"))
                {
                    AddActionLog("QueueManager will stop in 2 seconds. Please wait...", true);
                    _endProgram = true;
                    disableProcess();
                }
                else
                {
                    btnStart.Visible = true;
                    btnStop.Visible = false;
                    QMmenuStrip.Enabled = true;
                    _endProgram = true;

                }
            }
            catch (Exception ex)
            {
                Logger.MakeEntry(ex.Message);
            }
        }

        /// <summary>
        /// Puts the form in running state: Stop shown, menu locked, timer on and stop flag cleared,
        /// so the next tick starts the countdown.
        /// </summary>
        private void enableProcess()
        {
            btnStart.Visible = false;
            btnStop.Visible = true;
            timer1.Enabled = true;
            QMmenuStrip.Enabled = false;
            _endProgram = false;
        }

        /// <summary>
        /// Reverses enableProcess except for _endProgram, which it leaves unchanged.
        /// </summary>
        private void disableProcess()
        {
            btnStart.Visible = true;
            btnStop.Visible = false;
            timer1.Enabled = false;
            QMmenuStrip.Enabled = true;
        }

        private void aboutToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            AboutBox1 a = new AboutBox1();
            a.Show();
        }

        /// <summary>
        /// Cancel button of the progress panel. After a Yes it records who cancelled, and when, in
        /// _errorResponse for the summary, and sets the stop flag that MoveQueueUtk checks after
        /// each PCC.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if(MessageBox.Show("Are you sure you want to cancel this progress?"+Environment.NewLine+Environment.NewLine+"Click Yes to proceed with cancelling"+Environment.NewLine+Environment.NewLine+"Or"+Environment.NewLine+Environment.NewLine+"Click No to continuing process","Cancel queuing unticketed PNRs", MessageBoxButtons.YesNo,MessageBoxIcon.Asterisk) == DialogResult.Yes)
            {   
                
                string userName = WindowsIdentity.GetCurrent().Name;
                _errorResponse = "Error message: Processing cancelled at " + DateTime.Now.ToString("G") + " by " + userName + ".,,,";
                _endProgram = true;
            }
        }

        /// <summary>
        /// Counts running processes that share this process's name; more than one means another
        /// copy is running, so it warns, asks the application to exit and returns false.
        /// </summary>
        private bool CheckForExistingInstance()
        {
            if(Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length > 1)
            {
                MessageBox.Show("Another Instance of this process is already running", "Queue Manager", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                Application.Exit(); 
                return false;
            }
            return true;
        }
    }
}
