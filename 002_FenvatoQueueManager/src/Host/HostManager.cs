/*
 * Drives one terminal emulation session through static methods that share the single `_te`
 * instance. Connect1G must run first: it creates the session and signs in, because the response
 * readers use `_te` without a null check. Each other method sends a command through SendCommand,
 * then scans the response lines the emulator holds. The scans pull record locators, queue names,
 * ticketing dates and customer or account lines out of that text. Most methods catch exceptions
 * and write them to Logger instead of rethrowing them.
 */
using System;
using System.Linq;
using System.Text;
using System.Configuration;
using System.Net.Mail;
using System.Xml.Linq;
using System.Windows.Forms;
using HostAccess;
using Fenvato.QueueManager.AppCode;

namespace Fenvato.QueueManager.Host
{
    class HostManager
    {
        /// <summary>
        /// Shared by every static method and replaced on each Connect1G call, so one session serves
        /// the whole process.
        /// </summary>
        private static TerminalEmulation _te;
        /// <summary>
        /// Copied from Settings.GIDS by the second constructor and left null by the parameterless
        /// one.
        /// </summary>
        private string _gids = null;

        public HostManager()
        { }

        public HostManager(Settings objSetting)
        {
            _gids = objSetting.GIDS;
        }

        #region Static Functions

        /// <summary>
        /// Wraps the command in FORMAT tags for the emulator. The timestamped command is still
        /// logged to HostEntry when no session exists. A failed send is only logged, so callers see
        /// no error.
        /// </summary>
        public static void SendCommand(string command)
        {
            try
            {
                if (_te != null)
                    _te.MakeEntry("<FORMAT>" + command + "</FORMAT>");
                Logger.MakeEntry(DateTime.Now.ToString("G") + ": " + command + Environment.NewLine, "HostEntry");
            }
            catch (Exception ex)
            {
                Logger.MakeEntry(ex.Message + " HostManager.cs ", false);
            }
            finally
            {
            }
        }

        /// <summary>
        /// Sends *R and reads its reply, checking the first line for the two status texts, which
        /// are returned as they are. Otherwise it returns the first six characters of the first
        /// line that has '/' at index 6. For example, "ABC123/XY..." returns "ABC123" and sets
        /// agentsine to "XY". It returns an empty string when no line matches.
        /// </summary>
        public static string GetRLocByTeCommand(out string agentsine)
        {
            agentsine = string.Empty;
            SendCommand("*R");

            if (GetTeResponseLine(0).IndexOf("NO B.F.", StringComparison.Ordinal) > -1)
            {
                return "NO B.F.";
            }
            else if (GetTeResponseLine(0).IndexOf("QUEUE EMPTY", StringComparison.Ordinal) > -1)
            {
                return "QUEUE EMPTY";
            }
            else
            {
                for (short i = 0; i < GetTeResponseLineNum(); i++)
                {
                    if (GetTeResponseLine(i).IndexOf("/", StringComparison.Ordinal) == 6)
                    {
                        agentsine = GetTeResponseLine(i).Substring(7, 2);
                        return GetTeResponseLine(i).Substring(0, 6);
                    }
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Opens a new session and sends OP/W*, then decides from the first response line. A "SIGN
        /// IN" prompt triggers a SON/ sign-in with the configured AgentID. That sign-in succeeds
        /// only if the next reply starts with " *GALILEO*", including the leading space. An
        /// existing Galileo banner or a PROCEED reply counts as already connected. Every other
        /// result is returned as a message for the user, not thrown.
        /// </summary>
        public static string Connect1G()
        {
            string buffer = null;

            _te = new TerminalEmulation();
            if (_te == null) return "Failed to get response from Galileo HOST. Please contact administrator!";
            try
            {
                SendCommand("OP/W*");
            }
            catch (Exception ex)
            {
                Logger.MakeEntry(ex.Message + " HostManager.cs ", false);
            }

            if (GetTeResponseLineNum() > 0)
            {
                buffer = GetTeResponseLine(0);
            }

            if (buffer != null && buffer.StartsWith("SIGN IN"))
            {
                SendCommand("SON/" + ConfigurationManager.AppSettings["AgentID"].Trim());
                buffer = GetTeResponseLine(0);
                if (buffer != null && buffer.StartsWith(" *GALILEO*")) return "OK";
                else return "Failed to connect Galileo Host. Please contact administrator!";
            }
            else if (buffer != null && buffer.StartsWith("*APOLLO*"))
            {
                return "Keyboard Mode is Apollo. Please contact administrator!";
            }
            else if (buffer != null && buffer.StartsWith(" *GALILEO*"))
            {
                return "OK";
            }
            else if (buffer != null && buffer.IndexOf("PROCEED") >= 0)
            {
                return "OK";
            }
            return "Failed to connect Galileo Host. Please contact administrator!";
        }

        /// <summary>
        /// Finds the first TKTG-TAU/ line and reads a day and month from it. If the date meets the
        /// TAUValue window, it sends a T.T@AU/ command for today's date. It returns true after
        /// sending and false when no line matches or parsing throws.
        /// </summary>
        public static bool checkTAU()
        {
            try
            {
                for (short i = 0; i < GetTeResponseLineNum(); i++)
                {
                    if (GetTeResponseLine(i).IndexOf("TKTG-TAU/", StringComparison.Ordinal) > -1)
                    {
                        string optionalCString = string.Empty;

                        // Sets the earliest accepted date: TAUValue days before now. The else-if
                        // branch below can run only when TAUValue is negative, which puts this
                        // cutoff after the current time.
                        DateTime dtTauDate = DateTime.Now.AddDays(-(Convert.ToInt16(ConfigurationManager.AppSettings["TAUValue"])));

                        string str = Utilities.FormatString(GetTeResponseLine(i));
                        int idx = str.IndexOf("*", StringComparison.Ordinal);
                        // The text before the first '*' is parsed for the date. The text after
                        // that '*' is kept as the optional suffix for the command that gets sent.
                        string txTAU = idx > 0 ? str.Substring(0, idx) : str;

                        idx = txTAU.LastIndexOf("/", StringComparison.Ordinal);
                        if (idx > 0)
                        {
                            // The date sits two characters past the last '/'. For example,
                            // "TKTG-TAU/AB15MAR" gives dd "15" and mmm "MAR".
                            string dd = txTAU.Substring(idx + 3, 2);
                            string mmm = txTAU.Substring(idx + 5, 3);
                            string ticking = string.Empty;

                            idx = str.IndexOf("*", StringComparison.Ordinal);
                            if (idx > 0)
                            {
                                optionalCString = str.Substring(idx + 1).Trim();
                            }

                            // The year always comes from today, and the culture-dependent
                            // Convert.ToDateTime parses the result. A string it cannot parse is
                            // caught below and yields false.
                            DateTime tauDate = Convert.ToDateTime(DateTime.Today.Date.Year + " " + dd + " " + mmm);
                            // Matches a date within the last TAUValue days that is not later than
                            // now. The command then becomes "T.T@AU/" plus today's day and
                            // upper-case month, followed by "*" and the suffix when one exists.
                            if (tauDate.CompareTo(dtTauDate) >= 0 && tauDate.CompareTo(DateTime.Now) < 0)
                            {
                                ticking = "T.T@AU/" + DateTime.Now.ToString("dd") + DateTime.Now.ToString("MMM").ToUpper();
                                if (optionalCString.Length > 0) { ticking += "*" + optionalCString; }
                                SendCommand(ticking);
                                return true;
                            }
                            else if (dtTauDate.CompareTo(DateTime.Now) > 0)
                            {
                                if (tauDate.CompareTo(dtTauDate) >= 0 && !(DateTime.Now.CompareTo(tauDate) <= 0))
                                {
                                    ticking = "T.T@AU/" + DateTime.Now.ToString("dd") + DateTime.Now.ToString("MMM").ToUpper();
                                }
                                if (optionalCString.Length > 0) { ticking += "*" + optionalCString; }
                                SendCommand(ticking);
                                return true;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.MakeEntry(e.Message + " HostManager.cs", false);
            }
            return false;
        }

        /// <summary>
        /// Sends QPB* with the queue text and returns the joined formatted response.
        /// </summary>
        public static string QueueName(string fromQueue)
        {
            SendCommand("QPB*" + fromQueue);
            return FormattedTeResponse();
        }

        /// <summary>
        /// Returns an empty string for indexes past the last line, so callers can loop over the
        /// lines without their own bounds check.
        /// </summary>
        public static string GetTeResponseLine(short index)
        {
            return index > _te.NumResponseLines - 1 ? string.Empty : _te[index];
        }

        public static short GetTeResponseLineNum()
        {
            return _te.NumResponseLines;
        }

        public static void Disconnect()
        {

        }

        /// <summary>
        /// Takes the first formatted line that contains strSearch and removes its newlines and
        /// dots. It then drops the first 27 characters, so a 30-character cleaned line yields its
        /// last 3. When no line matches, it returns strSearch unchanged.
        /// </summary>
        public static string ReadPnrList(string strSearch)
        {
            for (short i = 0; i < GetTeResponseLineNum(); i++)
            {
                if (Utilities.FormatString(GetTeResponseLine(i)).IndexOf(strSearch, StringComparison.Ordinal) > -1)
                {
                    strSearch = Utilities.FormatString(GetTeResponseLine(i));
                    strSearch = strSearch.Replace(Environment.NewLine, string.Empty);
                    strSearch = strSearch.Replace(".", string.Empty);
                    strSearch = strSearch.Substring(26).Substring(1, strSearch.Substring(26).Length - 1);
                    break;
                }
            }
            return strSearch;
        }

        /// <summary>
        /// Scans the joined response for a '*' whose seventh following character is '·' and takes
        /// the six characters between them as a locator. For example, "*ABC123·" yields "ABC123"
        /// and appends "fmPCC,ABC123,toQueue,". After a match the scan resumes at the '·';
        /// otherwise it resumes one character past the '*'.
        /// </summary>
        public static void CollectRloc(string fmPCC, string toQueue, StringBuilder headerUtk)
        {
            try
            {
                string rLoc = string.Empty;
                string response = FormattedTeResponse();

                // Starting at 1 means a '*' at index 0 is never examined.
                int offset = 1;

                while (offset < response.Length)
                {
                    int idx = response.IndexOf("*", offset, StringComparison.Ordinal);
                    if (idx > -1)
                    {
                        // A '*' too close to the end makes this Substring throw. The exception is
                        // caught and logged, and entries already appended stay in headerUtk.
                        if (response.Substring(idx + 7, 1).Equals("·"))
                        {
                            rLoc = response.Substring(idx + 1, 6);

                            headerUtk.Append(fmPCC + "," + rLoc + "," + toQueue + ",");
                            offset = idx + 7;
                        }
                        else
                        {
                            offset = idx + 2;
                        }
                    }
                    else
                    {
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.MakeEntry(ex.Message + " HostManager.cs ", false);
            }
        }

        /// <summary>
        /// Concatenates the formatted response lines, except the last one, with no separator.
        /// </summary>
        public static string FormattedTeResponse()
        {
            string sbBuffer = string.Empty;
            for (short i = 0; i < GetTeResponseLineNum() - 1; i++)
            {
                sbBuffer += Utilities.FormatString(GetTeResponseLine(i));
            }
            return sbBuffer;
        }

        /// <summary>
        /// Returns the first formatted line that begins with "CUST-", or an empty string.
        /// </summary>
        public static string readCi()
        {
            string cust = string.Empty;

            for (short j = 0; j < GetTeResponseLineNum(); j++)
            {
                cust = Utilities.FormatString(GetTeResponseLine(j));
                if (cust.IndexOf("CUST-") == 0)
                {
                    return cust;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Looks for two lines, and passing true for a flag skips that search. The account line has
        /// "AC ACCT-" at index 5 and is returned. The DIX line has "X*QD" at index 5 and goes out
        /// through DIX. The method returns as soon as both are found.
        /// </summary>
        public static string readDIAC_DIX(bool isDiac, bool isDix, out string DIX)
        {
            string diac = string.Empty;
            string sbBuffer = string.Empty;
            DIX = string.Empty;
            for (short j = 0; j < GetTeResponseLineNum(); j++)
            {
                diac = Utilities.FormatString(GetTeResponseLine(j));
                if (diac.Length > 13)
                {
                    if (!isDiac && diac.Substring(5, 8).IndexOf("AC ACCT-", StringComparison.Ordinal) > -1)
                    {
                        sbBuffer = diac;
                        isDiac = true;
                    }
                }

                if (!isDix)
                {
                    if (diac.Length > 10)
                    {
                        if (diac.Substring(5, 5).IndexOf("X*QD-", StringComparison.Ordinal) > -1 || diac.Substring(5, 4).IndexOf("X*QD", StringComparison.Ordinal) > -1)
                        {
                            DIX = diac;
                            isDix = true;
                        }
                    }
                }

                if ((isDiac && isDix)) return sbBuffer;

                // When the fourteenth line contains ')', MR requests the next page. Setting j to
                // -1 makes the loop restart at 0 on the new lines.
                if (j == 13 && Utilities.FormatString(diac).IndexOf(")", StringComparison.Ordinal) > -1)
                {
                    SendCommand("MR"); j = -1;
                }

                // IndexOf(string.Empty) is always 0, so this returns whenever j is still 13, which
                // means after a fourteenth line with no ')'.
                if (j == 13 && Utilities.FormatString(diac).IndexOf(string.Empty, StringComparison.Ordinal) > -1)
                {
                    return sbBuffer;
                }
            }
            return sbBuffer;
        }

        #endregion Static Functions
    }
}
