// Stand-in for Galileo Desktop's terminal emulation (HostAccess.TerminalEmulation) and, behind it,
// the Galileo host. It is not the real product: it keeps the PCCs and PNRs of GalileoHost.xml in the
// working folder, answers the entries the queue manager sends in the forms its parsers read, and
// writes the file back after every entry that changes a PNR.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace HostAccess
{
    /// <summary>
    /// Terminal emulation session on the stand-in Galileo host.
    /// </summary>
    public class TerminalEmulation
    {
        #region Fields

        private const string HostFile = "GalileoHost.xml";
        private static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
        private readonly XDocument _host;
        private readonly List<string> _response = new List<string>();
        // Galileo Desktop keeps its host session while it runs: a later session finds it signed on
        private static bool _signedIn;
        private XElement _display;
        private string _workedQueue;
        private List<XElement> _queueList = new List<XElement>();
        private int _queuePos;
        private string _pendingTau;
        private readonly List<string> _pendingNotes = new List<string>();

        #endregion Fields

        /// <summary>
        /// Opens a session on the host held in GalileoHost.xml; a missing file is an empty host.
        /// </summary>
        public TerminalEmulation()
        {
            _host = File.Exists(HostFile) ? XDocument.Load(HostFile) : new XDocument(new XElement("GalileoHost"));
        }

        #region Members called by HostManager

        /// <summary>
        /// Number of lines of the last response, the closing prompt line included.
        /// </summary>
        public short NumResponseLines
        {
            get { return (short)_response.Count; }
        }

        /// <summary>
        /// One line of the last response.
        /// </summary>
        public string this[short index]
        {
            get { return _response[index]; }
        }

        /// <summary>
        /// Sends an entry, given as &lt;FORMAT&gt;entry&lt;/FORMAT&gt;, and keeps the host's response.
        /// </summary>
        public void MakeEntry(string entry)
        {
            _response.Clear();
            Answer(entry.Replace("<FORMAT>", string.Empty).Replace("</FORMAT>", string.Empty).Trim().ToUpperInvariant());
            _response.Add(">");
        }

        #endregion

        #region Entries

        private void Answer(string entry)
        {
            if (entry == "OP/W*")
                _response.Add(_signedIn ? "PROCEED" : "SIGN IN");
            else if (entry.StartsWith("SON/"))
            {
                _signedIn = entry.Length > 4;
                _response.Add(_signedIn ? " *GALILEO* AGENT " + entry.Substring(4) + " SIGNED ON" : "SIGN IN");
            }
            else if (!_signedIn)
                _response.Add("SIGN IN");
            else if (entry == "SEM/SU")
                _response.Add("PROCEED");
            else if (entry.StartsWith("SEM/") && entry.EndsWith("/AG"))
                _response.Add(IsKnownPcc(entry.Substring(4, entry.Length - 7)) ? "PROCEED" : "INVALID PCC");
            else if (entry == "QX+I" || entry == "QXI")
            {
                LeaveQueueMode();
                _response.Add("PROCEED");
            }
            else if (entry.StartsWith("QCB/"))
                CountQueue(entry.Substring(4));
            else if (entry.StartsWith("QCT/"))
                CountCategory(entry.Substring(4));
            else if (entry.StartsWith("QLD/") && entry.EndsWith("/TS"))
                ListQueue(entry.Substring(4, entry.Length - 7));
            else if (entry == "MR")
                _response.Add("END OF DISPLAY");
            else if (entry.StartsWith("Q/"))
                WorkQueue(entry.Substring(2));
            else if (entry == "*R")
                ShowDisplay();
            else if (entry == "IR")
            {
                ClearPending();
                ShowDisplay();
            }
            else if (entry == "I")
                Ignore();
            else if (entry.StartsWith("QEB/"))
                QueuePnr(entry.Substring(4));
            else if (entry.StartsWith("QPB*"))
                _response.Add("QUEUE " + entry.Substring(4) + " - BOOKING FILES");
            else if (entry.StartsWith("LD/"))
                ListUnticketed(entry.Substring(3));
            else if (_display == null && (entry.StartsWith("*") || entry.StartsWith("T.") || entry.StartsWith("NP.") || entry.StartsWith("R.")))
                _response.Add("NO B.F.");
            else if (entry == "*P")
                _response.Add(Text(_display, "Phone", "NO PHONE FIELD"));
            else if (entry == "*DI")
                ShowDocumentInvoice();
            else if (entry == "*CI")
                _response.Add(_display.Attribute("Customer") != null ? "CUST-" + Text(_display, "Customer", string.Empty) : "NO CUSTOMER ID");
            else if (entry == "*TD")
                ShowTicketing();
            else if (entry.StartsWith("T.T@AU/"))
            {
                string tau = entry.Substring(7).Split('*')[0];
                DateTime date;
                if (DateTime.TryParseExact(tau, "ddMMM", Invariant, DateTimeStyles.None, out date))
                {
                    _pendingTau = date.ToString("yyyy-MM-dd", Invariant);
                    _response.Add(" *");
                }
                else
                    _response.Add("INVALID DATE");
            }
            else if (entry.StartsWith("NP."))
            {
                _pendingNotes.Add(entry.Substring(3));
                _response.Add(" *");
            }
            else if (entry.StartsWith("R."))
                _response.Add(" *");
            else
                _response.Add("INVALID ENTRY");
        }

        private void CountQueue(string pccQueue)
        {
            string[] parts = pccQueue.Split('/');
            int queue;
            if (parts.Length != 2 || !IsKnownPcc(parts[0]) || !int.TryParse(parts[1], out queue))
            {
                _response.Add("INVALID PCC OR QUEUE");
                return;
            }
            string token = queue > 1 ? "BF/Q..." : queue == 1 ? "BF/GEN." : "BF/URG.";
            _response.Add(" QUEUE " + queue + " " + token + OnQueue(pccQueue).Count().ToString(Invariant).PadLeft(5));
        }

        private void CountCategory(string pccQueueCat)
        {
            int star = pccQueueCat.IndexOf('*');
            if (star < 0 || !IsKnownPcc(pccQueueCat.Split('/')[0]))
            {
                _response.Add("INVALID PCC OR CATEGORY");
                return;
            }
            _response.Add(" " + pccQueueCat.Substring(star + 1) + "....." + OnQueue(pccQueueCat).Count().ToString(Invariant));
        }

        private void ListQueue(string queue)
        {
            // a queue of more than 100 is listed by its first 100: <pcc>/<q>/F
            bool first = queue.EndsWith("/F");
            if (first)
                queue = queue.Substring(0, queue.Length - 2);
            else if (OnQueue(queue).Count() > 100)
            {
                _response.Add(" QUEUE " + queue + " MORE THAN 100 BFS<CARRIAGE_RETURN/>");
                _response.Add("TO SEE THE FIRST 100 BFS  >QLD/" + queue + "/F/TS");
                return;
            }
            _response.Add(" QUEUE " + queue + "   NBR RECLOC AGT SURNAME<CARRIAGE_RETURN/>");
            int nbr = 1;
            foreach (XElement pnr in OnQueue(queue).Take(100))
                _response.Add(" " + (nbr++).ToString(Invariant).PadLeft(3) + " " + Text(pnr, "RecordLocator", string.Empty) + " " + Text(pnr, "Sine", "  ") + "  " + Text(pnr, "Name", string.Empty) + "<CARRIAGE_RETURN/>");
            _response.Add("END OF DISPLAY");
        }

        private void WorkQueue(string queue)
        {
            string rloc = null;
            int idx = queue.IndexOf("+*RL-", StringComparison.Ordinal);
            if (idx > -1)
            {
                rloc = queue.Substring(idx + 5);
                queue = queue.Substring(0, idx);
            }
            if (!IsKnownPcc(queue.Split('/')[0]))
            {
                _response.Add("INVALID PCC");
                return;
            }
            ClearPending();
            List<XElement> list = OnQueue(queue).ToList();
            int pos = rloc == null ? 0 : list.FindIndex(p => Text(p, "RecordLocator", string.Empty) == rloc);
            if (pos < 0)
            {
                _response.Add("NOT ON THIS QUEUE");
                return;
            }
            _workedQueue = queue;
            _queueList = list;
            _queuePos = pos;
            ShowNextOnQueue();
        }

        private void Ignore()
        {
            ClearPending();
            if (_workedQueue == null)
            {
                _display = null;
                _response.Add("IGNORED");
                return;
            }
            _queuePos++;
            ShowNextOnQueue();
        }

        private void QueuePnr(string targets)
        {
            if (_display == null)
            {
                _response.Add(_workedQueue != null ? "QUEUE EMPTY" : "NO B.F.");
                return;
            }
            string[] queues = targets.Split('+');
            string unknown = queues.Select(q => q.Split('/')[0]).FirstOrDefault(p => !IsKnownPcc(p));
            if (unknown != null || queues.Any(q => q.Split('/').Length != 2))
            {
                _response.Add("INVALID PCC - " + unknown);
                return;
            }
            if (_pendingTau != null)
                _display.SetAttributeValue("Tau", _pendingTau);
            foreach (string note in _pendingNotes)
                _display.Add(new XElement("Note", note));
            ClearPending();
            if (_workedQueue != null)
                _display.Elements("Queue").Where(q => q.Value.ToUpperInvariant() == _workedQueue).Remove();
            foreach (string queue in queues.Where(q => !_display.Elements("Queue").Any(e => e.Value.ToUpperInvariant() == q)))
                _display.Add(new XElement("Queue", queue));
            _host.Save(HostFile);
            _response.Add("ON QUEUE- " + Text(_display, "RecordLocator", string.Empty));
            if (_workedQueue == null)
            {
                _display = null;
                return;
            }
            _queuePos++;
            ShowNextOnQueue();
        }

        private void ListUnticketed(string entry)
        {
            // <pcc>/UTK/[<al>.<al>/]<ddMMM>*<ddMMM>-D  or  ...-Q/<pcc>/<q>
            int utk = entry.IndexOf("/UTK/", StringComparison.Ordinal);
            int dash = entry.IndexOf('-');
            if (utk < 0 || dash < utk)
            {
                _response.Add("INVALID ENTRY");
                return;
            }
            string pcc = entry.Substring(0, utk);
            string body = entry.Substring(utk + 5, dash - utk - 5);
            string action = entry.Substring(dash + 1);
            string[] airlines = body.Contains("/") ? body.Substring(0, body.IndexOf('/')).Split('.') : new string[0];
            string[] dates = body.Substring(body.IndexOf('/') + 1).Split('*');
            DateTime from, to;
            if (!IsKnownPcc(pcc) || dates.Length != 2 || !DateTime.TryParseExact(dates[0], "ddMMM", Invariant, DateTimeStyles.None, out from)
                || !DateTime.TryParseExact(dates[1], "ddMMM", Invariant, DateTimeStyles.None, out to))
            {
                _response.Add("INVALID PCC OR DATE");
                return;
            }
            if (to < from)
                to = to.AddYears(1);
            List<XElement> found = Pnrs().Where(p => Text(p, "Pcc", string.Empty) == pcc && Text(p, "Ticketed", "N") != "Y"
                && (airlines.Length == 0 || airlines.Contains(Text(p, "Carrier", string.Empty)))
                && Date(p, "Departure") >= from && Date(p, "Departure") <= to).ToList();
            if (found.Count == 0)
                _response.Add("NO MATCHING BOOKING FILES FOUND");
            else if (action == "D")
            {
                _response.Add("B.F. COUNT " + found.Count);
                foreach (XElement p in found)
                    _response.Add("*" + Text(p, "RecordLocator", string.Empty) + "<TABSTOP/>" + Text(p, "Carrier", string.Empty) + "<TABSTOP/>" + Date(p, "Departure").Value.ToString("ddMMM", Invariant).ToUpperInvariant());
            }
            else if (action.StartsWith("Q/") && IsKnownPcc(action.Substring(2).Split('/')[0]))
            {
                string queue = action.Substring(2);
                foreach (XElement p in found.Where(p => !p.Elements("Queue").Any(q => q.Value.ToUpperInvariant() == queue)))
                    p.Add(new XElement("Queue", queue));
                _host.Save(HostFile);
                _response.Add(found.Count + " BOOKING FILES ON QUEUE");
            }
            else
                _response.Add("INVALID ENTRY");
        }

        #endregion

        #region Displays

        private void ShowNextOnQueue()
        {
            while (_queuePos < _queueList.Count && !_queueList[_queuePos].Elements("Queue").Any(q => q.Value.ToUpperInvariant() == _workedQueue))
                _queuePos++;
            _display = _queuePos < _queueList.Count ? _queueList[_queuePos] : null;
            ShowDisplay();
        }

        private void ShowDisplay()
        {
            if (_display == null)
            {
                _response.Add(_workedQueue != null ? "QUEUE EMPTY" : "NO B.F.");
                return;
            }
            _response.Add(Text(_display, "RecordLocator", string.Empty) + "/" + Text(_display, "Sine", "  ") + " " + Text(_display, "Pcc", string.Empty));
            if (_display.Attribute("Name") != null)
                _response.Add("  1.1" + Text(_display, "Name", string.Empty));
            if (_display.Attribute("Carrier") != null && Date(_display, "Departure") != null)
                _response.Add("  1. " + Text(_display, "Carrier", string.Empty) + " " + Date(_display, "Departure").Value.ToString("ddMMM", Invariant).ToUpperInvariant());
        }

        private void ShowDocumentInvoice()
        {
            int line = 1;
            if (_display.Attribute("DiAccount") != null)
                _response.Add("  " + line++ + ". AC ACCT-" + Text(_display, "DiAccount", string.Empty));
            if (_display.Attribute("DiQd") != null)
                _response.Add("  " + line++ + ". X*QD-" + Text(_display, "DiQd", string.Empty));
            if (line == 1)
                _response.Add("NO DI FIELD");
        }

        private void ShowTicketing()
        {
            DateTime? tau = _pendingTau != null ? DateTime.Parse(_pendingTau, Invariant) : Date(_display, "Tau");
            if (tau == null)
                _response.Add("NO TICKETING FIELD");
            else
                _response.Add("  1. TKTG-TAU/" + tau.Value.DayOfWeek.ToString().Substring(0, 2).ToUpperInvariant() + tau.Value.ToString("ddMMM", Invariant).ToUpperInvariant());
        }

        #endregion

        #region Host data

        private IEnumerable<XElement> Pnrs()
        {
            return _host.Root.Elements("Pnr");
        }

        private IEnumerable<XElement> OnQueue(string queue)
        {
            return Pnrs().Where(p => p.Elements("Queue").Any(q => q.Value.ToUpperInvariant() == queue));
        }

        private bool IsKnownPcc(string pcc)
        {
            return _host.Root.Elements("Pcc").Any(p => p.Value.ToUpperInvariant() == pcc);
        }

        private void LeaveQueueMode()
        {
            ClearPending();
            _workedQueue = null;
            _queueList = new List<XElement>();
            _display = null;
        }

        private void ClearPending()
        {
            _pendingTau = null;
            _pendingNotes.Clear();
        }

        private static string Text(XElement pnr, string name, string missing)
        {
            XAttribute attribute = pnr.Attribute(name);
            return attribute != null ? attribute.Value.ToUpperInvariant() : missing;
        }

        /// <summary>
        /// A date attribute: yyyy-MM-dd, or days from today written as +3 or -1.
        /// </summary>
        private static DateTime? Date(XElement pnr, string name)
        {
            XAttribute attribute = pnr.Attribute(name);
            if (attribute == null)
                return null;
            string value = attribute.Value.Trim();
            if (value.StartsWith("+") || value.StartsWith("-"))
                return DateTime.Today.AddDays(int.Parse(value, Invariant));
            return DateTime.Parse(value, Invariant).Date;
        }

        #endregion
    }
}
