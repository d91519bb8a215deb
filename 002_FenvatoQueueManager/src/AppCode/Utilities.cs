/*
 * Resolves where a queued item should be routed by looking it up in a mapping XML file, and loads
 * the task and mapping XML into objects. Each ReadMappingBy* method loads "<mappingFile>.xml" and
 * keeps the Mapping_1 elements whose key matches and whose DestributedBy equals the requested
 * upper-case value. It returns the matches as a "+"-joined string of "PCC/Queue" or
 * "PCC/Queue*Category" entries. Alongside the string, every match is appended to the shared static
 * LstToPccQueueCat array, which no method here clears, so values pile up across calls until a
 * caller resets them. Lookup errors are logged and yield "". The loaders return null instead of an
 * empty sequence.
 */
using System;
using System.Xml.Linq;
using System.Linq;
using System.Collections;
using System.Xml.XPath;
using System.Collections.Generic;
using System.Configuration;
using Fenvato.QueueManager.Host;

namespace Fenvato.QueueManager.AppCode
{
    class Utilities
    {
        /// <summary>
        /// Slot 0 collects destination PCCs, slot 1 queue numbers and slot 2 categories, each
        /// comma-joined in match order. It is static, so all callers share it.
        /// </summary>
        public static String[] LstToPccQueueCat = new String[3];
        /// <summary>
        /// AgentSine must equal searchValue exactly (case-sensitive). searchBy is upper-cased
        /// before it is compared with DestributedBy, so the XML must hold that value in upper case.
        /// A Mapping_1 element lacking AgentSine or DestributedBy throws during enumeration and the
        /// method returns "". Any matches already appended to LstToPccQueueCat stay there.
        /// </summary>
        public static string ReadMappingBySine(string mappingFile,string searchValue,string searchBy)
        {
            string toPccQStr = string.Empty;
            try
            {
                XElement XDoc = XElement.Load (mappingFile + ".xml");
                IEnumerable<XElement> mapping =
                from el in XDoc.Descendants("Mapping_1")
                where el.Element("AgentSine").Value == searchValue && el.Element("DestributedBy").Value == searchBy.ToUpper()
                select el;
                foreach (XElement el in mapping)
                {
                    // The first match leaves the string empty, and each later match first gets a
                    // "+" appended. For example, ABC/50 with category 3 followed by XYZ/12 with no
                    // category gives "ABC/50*3+XYZ/12".
                    toPccQStr = toPccQStr.Equals(string.Empty) ? string.Empty : toPccQStr + "+";
                    toPccQStr = !string.IsNullOrEmpty((string)el.Element("Category")) ? toPccQStr + el.Element("DestPCC").Value + "/" + el.Element("QueueNo").Value + "*" + (string)el.Element("Category") : toPccQStr + el.Element("DestPCC").Value + "/" + el.Element("QueueNo").Value;

                    // An empty slot counts as unset. For the two matches above, slot 0 becomes
                    // "ABC,XYZ" and slot 1 becomes "50,12".
                    if (String.IsNullOrEmpty(LstToPccQueueCat[0]))
                        LstToPccQueueCat[0] = el.Element("DestPCC").Value;
                    else
                        LstToPccQueueCat[0] = LstToPccQueueCat[0] + "," + el.Element("DestPCC").Value;
                    if (String.IsNullOrEmpty(LstToPccQueueCat[1]))
                        LstToPccQueueCat[1] = el.Element("QueueNo").Value;
                    else
                        LstToPccQueueCat[1] = LstToPccQueueCat[1] + "," + el.Element("QueueNo").Value;
                    // A missing category on a later match appends just a comma, so the example
                    // gives "3,". When the first match has no category, the slot stays "" and the
                    // next category is written without a leading comma.
                    if (String.IsNullOrEmpty(LstToPccQueueCat[2]))
                        LstToPccQueueCat[2] = (string)el.Element("Category") ?? string.Empty;
                    else
                        LstToPccQueueCat[2] = LstToPccQueueCat[2] + "," + (string)el.Element("Category");
                }
                return toPccQStr;
            }
            catch (Exception ex)
            {
                Logger.MakeEntry(ex.Message + " Utilities.cs", false);
                return "";
            }
        }


        /// <summary>
        /// This is a substring test, not equality: an entry matches when its AgentName occurs
        /// anywhere inside searchValue (ordinal, case-sensitive). An empty AgentName has IndexOf 0,
        /// so it matches every searchValue.
        /// </summary>
        public static string ReadMappingByName(string mappingFile, string searchValue, string searchBy)
        {
            string toPccQStr = string.Empty;
            try
            {
                XElement XDoc = XElement.Load(mappingFile + ".xml");
                IEnumerable<XElement> mapping = from el in XDoc.Descendants("Mapping_1")
                                                where searchValue.IndexOf(el.Element("AgentName").Value, StringComparison.Ordinal) > -1 && el.Element("DestributedBy").Value == searchBy.ToUpper()
                                                select el;
                foreach (XElement el in mapping)
                {
                    toPccQStr = toPccQStr.Equals(string.Empty) ? string.Empty : toPccQStr + "+";
                    toPccQStr = !string.IsNullOrEmpty((string)el.Element("Category")) ? toPccQStr + el.Element("DestPCC").Value + "/" + el.Element("QueueNo").Value + "*" + (string)el.Element("Category") : toPccQStr + el.Element("DestPCC").Value + "/" + el.Element("QueueNo").Value;

                    if (String.IsNullOrEmpty(LstToPccQueueCat[0]))
                        LstToPccQueueCat[0] = el.Element("DestPCC").Value;
                    else
                        LstToPccQueueCat[0] = LstToPccQueueCat[0] + "," + el.Element("DestPCC").Value;
                    if (String.IsNullOrEmpty(LstToPccQueueCat[1]))
                        LstToPccQueueCat[1] = el.Element("QueueNo").Value;
                    else
                        LstToPccQueueCat[1] = LstToPccQueueCat[1] + "," + el.Element("QueueNo").Value;
                    if (String.IsNullOrEmpty(LstToPccQueueCat[2]))
                        LstToPccQueueCat[2] = (string)el.Element("Category") ?? string.Empty;
                    else
                        LstToPccQueueCat[2] = LstToPccQueueCat[2] + "," + (string)el.Element("Category");
                }
                return toPccQStr;
            }
            catch (Exception ex)
            {
                Logger.MakeEntry(ex.Message + " Utilities.cs", false);
                return "";
            }
        }


        /// <summary>
        /// The caller supplies no search text. searchValue is an out parameter set to the CI text
        /// read from the host, so the caller sees what was searched even when nothing maps. It
        /// remains "" if loading the file or reading the host throws first.
        /// </summary>
        public static string ReadMappingByCi(string mappingFile,out string searchValue, string searchBy)
        {
            string strQ = string.Empty;
            searchValue = string.Empty;
            try
            {
                XElement XDoc = XElement.Load(mappingFile + ".xml");
                String CI_Value = HostManager.readCi();
                searchValue = CI_Value;
                // An entry matches when its CI value appears inside the host's CI text. An empty
                // CI element therefore matches everything.
                IEnumerable<XElement> mapping = from el in XDoc.Descendants("Mapping_1")
                                                where CI_Value.IndexOf(el.Element("CI").Value, StringComparison.Ordinal) > -1 && el.Element("DestributedBy").Value == searchBy.ToUpper()
                                                select el;

                foreach (XElement el in mapping)
                {
                    strQ = strQ.Equals(string.Empty) ? string.Empty : strQ + "+";
                    strQ = !string.IsNullOrEmpty((string)el.Element("Category")) ? strQ + el.Element("DestPCC").Value + "/" + el.Element("QueueNo").Value + "*" + (string)el.Element("Category") : strQ + el.Element("DestPCC").Value + "/" + el.Element("QueueNo").Value;

                    if (String.IsNullOrEmpty(LstToPccQueueCat[0]))
                        LstToPccQueueCat[0] = el.Element("DestPCC").Value;
                    else
                        LstToPccQueueCat[0] = LstToPccQueueCat[0] + "," + el.Element("DestPCC").Value;
                    if (String.IsNullOrEmpty(LstToPccQueueCat[1]))
                        LstToPccQueueCat[1] = el.Element("QueueNo").Value;
                    else
                        LstToPccQueueCat[1] = LstToPccQueueCat[1] + "," + el.Element("QueueNo").Value;
                    if (String.IsNullOrEmpty(LstToPccQueueCat[2]))
                        LstToPccQueueCat[2] = (string)el.Element("Category") ?? string.Empty;
                    else
                        LstToPccQueueCat[2] = LstToPccQueueCat[2] + "," + (string)el.Element("Category");
                }
                return strQ;
            }
            catch (Exception ex)
            {
                Logger.MakeEntry(ex.Message + " Utilities.cs", false);
                return "";
            }
        }


        /// <summary>
        /// Reads the DI.AC and DI.X texts from the host and matches each against its own column,
        /// with a fixed DestributedBy value of "DI.AC" or "DI.X". All DI.AC matches are written
        /// first, then all DI.X matches, into the same "+" string and the same LstToPccQueueCat
        /// lists.
        /// </summary>
        public static string ReadMappingByDi(string mappingFile, string searchBy ,out string field ,out string DI_AC,out string DI_X)
        {
            string strQ = string.Empty;
            string DIX = string.Empty;
            string DIAC = string.Empty;
            field = string.Empty;
            DI_AC = string.Empty;
            DI_X = string.Empty;

            try
            {
                XElement XDoc = XElement.Load(mappingFile + ".xml");

                // The out parameters are set before the lookups run. The caller therefore still
                // receives the host texts when a later step throws and "" is returned.
                DIAC = HostManager.readDIAC_DIX(false, false, out DIX);
                DI_AC = DIAC;
                DI_X = DIX;

                IEnumerable<XElement> mapping1 = from el in XDoc.Descendants("Mapping_1")
                                                where DIAC.IndexOf(el.Element("DIAC").Value, StringComparison.Ordinal) > -1 && el.Element("DestributedBy").Value == "DI.AC"
                                                select el;
                IEnumerable<XElement> mapping2 = from el in XDoc.Descendants("Mapping_1")
                                                where DIX.IndexOf(el.Element("DIX").Value, StringComparison.Ordinal) > -1 && el.Element("DestributedBy").Value == "DI.X"
                                                select el;
                // field records which sources matched, each followed by ", ". Both matching gives
                // "DI.AC, DI.X, "; only DI.X gives "DI.X, ". Any() runs each deferred query once,
                // and the foreach loops below run it again.
                if(mapping1.Any())
                field = "DI.AC, ";

                if(mapping2.Any())
                field += "DI.X, ";

                foreach (XElement el in mapping1)
                {
                    strQ = strQ.Equals(string.Empty) ? string.Empty : strQ + "+";
                    strQ = !string.IsNullOrEmpty((string)el.Element("Category")) ? strQ + el.Element("DestPCC").Value + "/" + el.Element("QueueNo").Value + "*" + (string)el.Element("Category") : strQ + el.Element("DestPCC").Value + "/" + el.Element("QueueNo").Value;

                    if (String.IsNullOrEmpty(LstToPccQueueCat[0]))
                        LstToPccQueueCat[0] = el.Element("DestPCC").Value;
                    else
                        LstToPccQueueCat[0] = LstToPccQueueCat[0] + "," + el.Element("DestPCC").Value;
                    if (String.IsNullOrEmpty(LstToPccQueueCat[1]))
                        LstToPccQueueCat[1] = el.Element("QueueNo").Value;
                    else
                        LstToPccQueueCat[1] = LstToPccQueueCat[1] + "," + el.Element("QueueNo").Value;
                    if (String.IsNullOrEmpty(LstToPccQueueCat[2]))
                        LstToPccQueueCat[2] = (string)el.Element("Category") ?? string.Empty;
                    else
                        LstToPccQueueCat[2] = LstToPccQueueCat[2] + "," + (string)el.Element("Category");
                }
                
                // Continues the same string and lists, so DI.X entries always come after the DI.AC
                // entries.
                foreach (XElement el in mapping2)
                {
                    strQ = strQ.Equals(string.Empty) ? string.Empty : strQ + "+";
                    strQ = !string.IsNullOrEmpty((string)el.Element("Category")) ? strQ + el.Element("DestPCC").Value + "/" + el.Element("QueueNo").Value + "*" + (string)el.Element("Category") : strQ + el.Element("DestPCC").Value + "/" + el.Element("QueueNo").Value;

                    if (String.IsNullOrEmpty(LstToPccQueueCat[0]))
                        LstToPccQueueCat[0] = el.Element("DestPCC").Value;
                    else
                        LstToPccQueueCat[0] = LstToPccQueueCat[0] + "," + el.Element("DestPCC").Value;
                    if (String.IsNullOrEmpty(LstToPccQueueCat[1]))
                        LstToPccQueueCat[1] = el.Element("QueueNo").Value;
                    else
                        LstToPccQueueCat[1] = LstToPccQueueCat[1] + "," + el.Element("QueueNo").Value;
                    if (String.IsNullOrEmpty(LstToPccQueueCat[2]))
                        LstToPccQueueCat[2] = (string)el.Element("Category") ?? string.Empty;
                    else
                        LstToPccQueueCat[2] = LstToPccQueueCat[2] + "," + (string)el.Element("Category");
                }
                
                return strQ;
            }
            catch (Exception ex)
            {
                Logger.MakeEntry(ex.Message + " Utilities.cs", false);
                return "";
            }
        }


        // Change the format of the Display PNR string
        public static string FormatString(string msgStr)
        {
            // Carriage-return markers become the platform newline, SOM and FORMAT markers are
            // removed, TABSTOP becomes a middle dot and PILLOW becomes "@". A null msgStr throws.
            msgStr = msgStr.Replace("<CARRIAGE_RETURN/>", Environment.NewLine);
            msgStr = msgStr.Replace("<SOM/>", string.Empty);
            msgStr = msgStr.Replace("<FORMAT/>", string.Empty);
            msgStr = msgStr.Replace("<FORMAT>", string.Empty);
            msgStr = msgStr.Replace("<TABSTOP/>", "·");
            msgStr = msgStr.Replace("<PILLOW/>", "@");

            return msgStr;
        }


        // Change the format of the Display PNR string
        public static string FormatStringIgnoreCr(string msgStr)
        {
            // Identical to FormatString except that carriage-return markers are deleted, so the
            // display text collapses onto one line.
            msgStr = msgStr.Replace("<CARRIAGE_RETURN/>", string.Empty);
            msgStr = msgStr.Replace("<SOM/>", string.Empty);
            msgStr = msgStr.Replace("<FORMAT/>", string.Empty);
            msgStr = msgStr.Replace("<FORMAT>", string.Empty);
            msgStr = msgStr.Replace("<TABSTOP/>", "·");
            msgStr = msgStr.Replace("<PILLOW/>", "@");

            return msgStr;
        }
        
        /// <summary>
        /// The query is deferred. Any() runs it once and the caller's enumeration runs it again,
        /// building fresh Mapping objects each time. When the element has no Mapping_1 descendants,
        /// the method returns null, so callers must check for null rather than test for emptiness.
        /// </summary>
        public static IEnumerable<Mapping> LoadMappingFile(XElement XDoc)
        {
            var MappingDetails = from el in XDoc.Descendants("Mapping_1")
                                 select new Mapping()
                                 {
                                    PrefixAgentSine = (string)el.Element("PrefixAgentSine"),									
                                    AgentSine = (string)el.Element("AgentSine"),
                                    AgentName = (string)el.Element("AgentName") ?? string.Empty,
                                    DIAC = (string)el.Element("DIAC"),
                                    CI = (string)el.Element("CI") ?? string.Empty,
                                    DIX = (string)el.Element("DIX") ?? string.Empty,
                                    QueueNo = (string)el.Element("QueueNo") ?? string.Empty ,
                                    Category =  (string)el.Element("Category") ?? string.Empty,
                                    DestPCC = (string)el.Element("DestPCC") ?? string.Empty,
                                    DistributedBy = (string)el.Element("DestributedBy") ?? string.Empty
                                 };
            if (MappingDetails.Any())
            {
                return MappingDetails;
            }

            return null;
        }

        /// <summary>
        /// Returns each distinct FPCC value found under TaskMain_1, using case-sensitive string
        /// equality. There is no catch, so load errors reach the caller. A missing TaskMainFile
        /// setting gives null + ".xml", which makes the path just ".xml".
        /// </summary>
        public static List<string> listPCC()
        {
            XElement XDoc = XElement.Load(ConfigurationManager.AppSettings["TaskMainFile"] + ".xml");

            return (from el in XDoc.Descendants("TaskMain_1").Elements("FPCC")
                    select el.Value).Distinct().ToList();
        }

        /// <summary>
        /// Only the PCC, queue, category, mapping file and note fields are filled; Airline and Days
        /// stay empty. The method returns null when there is no TaskMain_1 element. It does not
        /// catch load errors, and ImportXmlToDG relies on its own catch for those.
        /// </summary>
        public static IEnumerable<TaskMain> LoadTaskMaintFile()
        {
            XElement XDoc = XElement.Load(ConfigurationManager.AppSettings["TaskMainFile"] + ".xml");
            
            var TaskMainDetails = from el in XDoc.Descendants("TaskMain_1")
                                  select new TaskMain()
                                   {
                                       FromPCC = (string)el.Element("FPCC"),
                                       FromQueue = (string)el.Element("FQueueN"),
                                       FromCategory =  (string)el.Element("FCat") ?? string.Empty,
                                       Mapping = (string)el.Element("mappingFile"),
                                       AddNote = (string)el.Element("addNote") ?? string.Empty,
                                       Notepad =  (string)el.Element("Notepad") ?? string.Empty
                                   };
            if (TaskMainDetails.Any())
            {
                return TaskMainDetails;
            }

            return null;
        }

        /// <summary>
        /// Reads FromPCC, Airline and Days, which are different child names from the FPCC used by
        /// LoadTaskMaintFile, from the same TaskMainFile setting. ToList forces the query inside
        /// the try, so a TaskMain_1 missing any of those children makes .Value throw and the method
        /// returns null. A file with no TaskMain_1 elements yields an empty list, not null.
        /// </summary>
        public static IEnumerable<TaskMain> LoadTaskMaintFileFCL()
        {
            try
            {
                XElement XDoc = XElement.Load(ConfigurationManager.AppSettings["TaskMainFile"] + ".xml");

                var TaskMainDetails = from el in XDoc.Descendants("TaskMain_1")
                                      select new TaskMain()
                                      {
                                          FromPCC = (el.Element("FromPCC").Value),
                                          Airline = (el.Element("Airline").Value),
                                          Days =  (el.Element("Days").Value) 
                                      };
              
                    return TaskMainDetails.ToList();
            }
            catch (Exception)
            {
                return null;
            }
            
        }
    }
}
