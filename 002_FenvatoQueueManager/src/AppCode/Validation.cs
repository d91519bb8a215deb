/*
 * Static checks for user-entered text and for duplicate queue task and mapping entries. Format
 * checks match a whole string against a regex or parse it as an Int32, and ValidateCategory builds
 * on IsNumeric and IsAlphabetic. Duplicate checks trim and concatenate fields into one key per
 * record and report whether any key repeats. The records come either from files loaded through
 * Utilities or from DataTable rows.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Configuration;
using System.Data;
using System.IO;
using System.Xml.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Fenvato.QueueManager.AppCode
{
    /// <summary>
    /// Validation class, Data validation .
    /// </summary>
    class Validation
    {
        /// <summary>
        /// Local part allows no leading, trailing or doubled dots; the domain needs at least two
        /// dot-separated labels, each starting with a letter.
        /// </summary>
        public static Boolean CheckEmail(String emailAddress)
        {
            Regex myEmailCheck = new Regex(@"^[-!#$%&'*+/0-9=?A-Z^_a-z{|}~](\.?[-!#$%&'*+/0-9=?A-Z^_a-z{|}~])*@[a-zA-Z](-?[a-zA-Z0-9])*(\.[a-zA-Z](-?[a-zA-Z0-9])*)+$");
            return myEmailCheck.IsMatch(emailAddress);
        }
        /// <summary>
        /// The star quantifier lets an empty string match, so empty input returns true here and in
        /// the other regex checks.
        /// </summary>
        public static bool IsAlphaNumeric(string strToCheck)
        {
            Regex objAlphaNumericPattern = new Regex("^[a-zA-Z0-9\\s,]*$");
            return objAlphaNumericPattern.IsMatch(strToCheck);
        }
        /// <summary>
        /// Int32.TryParse accepts a leading sign and surrounding whitespace, so " 7" and "-3" pass
        /// while "3.5" and out-of-range values fail.
        /// </summary>
        public static Boolean IsNumeric(string strToTest)
        {
            int i;
            return Int32.TryParse(strToTest, out i);
        }
        /// <summary>
        /// Any count and order of digits, dots, whitespace and commas passes, e.g. "1..2".
        /// </summary>
        public static Boolean IsNumericDot(string strToTest)
        {
            Regex objAlphaNumericPattern = new Regex("^[0-9.\\s,]*$");
            return objAlphaNumericPattern.IsMatch(strToTest);
        }

        public static bool IsDotAlphaNumeric(string strToCheck)
        {
            Regex objAlphaNumericPattern = new Regex("^[a-zA-Z0-9.\\s,]*$");
            return objAlphaNumericPattern.IsMatch(strToCheck);
        }
        public static bool IsAlphabetic(string strToCheck)
        {
            Regex objAlphaPattern = new Regex("^[a-zA-Z,]*$");
            return objAlphaPattern.IsMatch(strToCheck);
        }

        /// <summary>
        /// Needs C or c followed by one digit, or by two characters that IsNumeric or IsAlphabetic
        /// accepts: "C5", "c12" and "CAB" pass; "CA", "C1A", "C" and "C1234" fail, and empty input
        /// reaches the final else and fails.
        /// </summary>
        public static bool ValidateCategory(string strTocheck)
        {
            if (strTocheck.Length == 1 || strTocheck.Length > 3)
                return false;
            else if (strTocheck.Length == 2)
                return (strTocheck.Substring(0, 1) == "c" || strTocheck.Substring(0, 1) == "C") & IsNumeric(strTocheck.Substring(1, 1));
            else if (strTocheck.Length == 3)
                return (strTocheck.Substring(0, 1) == "c" || strTocheck.Substring(0, 1) == "C") & (IsNumeric(strTocheck.Substring(1, 2)) || IsAlphabetic(strTocheck.Substring(1, 2)));
            else
                return false;
        }

        /// <summary>
        /// DEFAULT mode keys records by PCC, queue, category (left out when empty) and mapping; any
        /// other mode, including a missing setting, compares FromPCC alone.
        /// </summary>
        public static Boolean IsDuplicate(string strTocheck)
        {
            int count_dupl = 0;
            if (ConfigurationManager.AppSettings["ApplicationMode"] == "DEFAULT")
            {
                IEnumerable<TaskMain> record = Utilities.LoadTaskMaintFile();

                foreach (TaskMain r in record)
                {
                    if (r.FromCategory != "" & strTocheck.Equals(r.FromPCC.Trim() + r.FromQueue.Trim() + r.FromCategory.Trim() + r.Mapping.Trim()))
                        count_dupl++;
                    else if (r.FromCategory == "" & strTocheck.Equals(r.FromPCC.Trim() + r.FromQueue.Trim() + r.Mapping.Trim()))
                        count_dupl++;
                }
            }
            else
            {
                IEnumerable<TaskMain> record = Utilities.LoadTaskMaintFileFCL();
                count_dupl += record.Count(r => strTocheck.Equals(r.FromPCC.Trim()));
            }

            // Returns true only for two or more matches, so a single matching record is not
            // treated as a duplicate.
            return (count_dupl > 1);
        }



        /// <summary>
        /// Reads mapfile plus ".xml" from the startup folder and keys each mapping as agent, queue,
        /// destination PCC, distribution type and any non-empty category.
        /// </summary>
        public static Boolean IsDuplicateInMapping(string strTocheck, string mapfile)
        {
            int count_dupl = 0;
            string destinationAgent = string.Empty;

            XElement Xdoc = XElement.Load(Path.Combine(Application.StartupPath, mapfile + ".xml"));
            IEnumerable<Mapping> record = Utilities.LoadMappingFile(Xdoc);
            foreach (Mapping map in record)
            {
                // The agent part depends on DistributedBy: prefix plus sine for SINE, otherwise
                // the name, DI.AC, CI or DI.X field.
                if (map.DistributedBy.Equals("SINE"))
                {
                    destinationAgent = map.PrefixAgentSine + map.AgentSine;
                }

                if (map.DistributedBy.Equals("NAME"))
                {
                    destinationAgent = map.AgentName;
                }

                if (map.DistributedBy.Equals("DI.AC"))
                {
                    destinationAgent = map.DIAC;
                }
                if (map.DistributedBy.Equals("CI"))
                {
                    destinationAgent = map.CI;
                }
                if (map.DistributedBy.Equals("DI.X"))
                {
                    destinationAgent = map.DIX;
                }

                if (map.Category != "" & strTocheck.Equals( destinationAgent + map.QueueNo.Trim() + map.DestPCC.Trim() + map.DistributedBy.Trim()  + map.Category.Trim()))
                    count_dupl++;
                else if (map.Category == "" & strTocheck.Equals(destinationAgent + map.QueueNo.Trim() + map.DestPCC.Trim() + map.DistributedBy.Trim() ))
                    count_dupl++;
            }

            return (count_dupl > 1);
        }

        /// <summary>
        /// Exact, case-sensitive match against the five distribution types that readAgentID also
        /// recognizes.
        /// </summary>
        public static Boolean ValidateDestByField(string strTocheck)
        {
            if (strTocheck == "SINE" || strTocheck == "NAME" || strTocheck == "DI.X" || strTocheck == "CI" || strTocheck == "DI.AC")
                return true;
            else
                return false;
        }

        /// <summary>
        /// Keys rows by trimmed columns 0, 1 and 2; rows ("ABC","12","") and ("ABC ","12","") both
        /// give "ABC12", so this returns true.
        /// </summary>
        public static Boolean IsDuplicateTaskMaint(DataTable dt)
        {
            List<string> result = new List<string>();
            int i = 0;
            string dtresult = string.Empty;

            foreach (DataRow dr in dt.Rows)
            {
                if (dr.ItemArray[2].ToString() != "")
                    dtresult = dr.ItemArray[0].ToString().Trim() + dr.ItemArray[1].ToString().Trim() + dr.ItemArray[2].ToString().Trim();
                else
                    dtresult = dr.ItemArray[0].ToString().Trim() + dr.ItemArray[1].ToString().Trim();

                result.Insert(i, dtresult);
                i++;
            }

            // Distinct drops repeated keys, so an unchanged count means all keys are unique; an
            // empty table returns false.
            if (result.Count == result.Distinct().Count()) return false;

            return true;
        }

        /// <summary>
        /// Keys rows by columns 6, 7 (when non-empty) and 8 plus the agent from readAgentID.
        /// </summary>
        public static Boolean IsDuplicateMapping(DataTable dt)
        {
            List<string> result = new List<string>();
            int i = 0;
            string dtresult = string.Empty;
            string AgentName_ID;

            foreach (DataRow dr in dt.Rows)
            {
                AgentName_ID = readAgentID(dr);
                if (dr.ItemArray[7].ToString() != "")
                    dtresult = dr.ItemArray[6].ToString().Trim() + dr.ItemArray[7].ToString().Trim() + dr.ItemArray[8].ToString().Trim() + AgentName_ID;
                else
                    dtresult = dr.ItemArray[6].ToString().Trim() + dr.ItemArray[8].ToString().Trim() + AgentName_ID;

                result.Insert(i, dtresult);
                i++;
            }

            if (result.Count == result.Distinct().Count()) return false;

            return true;
        }


        /// <summary>
        /// Column 9 selects the agent: columns 0 and 1 joined for SINE, 2 for NAME, 3 for DI.AC, 5
        /// for DI.X, 4 for CI; any other value returns column 9 itself.
        /// </summary>
        private static string readAgentID(DataRow dr)
        {
            switch (dr.ItemArray[9].ToString().Trim())
            {
                case "SINE":
                    return dr.ItemArray[0].ToString().Trim() + dr.ItemArray[1].ToString().Trim();
                case "NAME":
                    return dr.ItemArray[2].ToString().Trim() ;
                case "DI.AC":
                    return dr.ItemArray[3].ToString().Trim() ;
                case "DI.X":
                    return dr.ItemArray[5].ToString().Trim() ;
                case "CI":
                    return dr.ItemArray[4].ToString().Trim() ;

                default:
                    return dr.ItemArray[9].ToString().Trim() ;
            }
        }


    }

    
}
