/*
 * Imports CSV data into XML files for the launcher. Main first copies Settings.ini values into the
 * executable's appSettings, because later steps read TaskMainFile and ApplicationMode from there.
 * It then reads the task CSV, drops its header row, and writes it as XML into the parent of the
 * executable's directory. In DEFAULT mode, the distinct mapping file names taken from that XML are
 * each converted from their own CSV into XML as well. Errors are logged through Logger, and the
 * console waits for a key before exiting.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using System.Reflection;
using QMLauncher;

namespace Fenvato.QMLauncher
{
    internal class Program
    {
        private static readonly string AppPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
        /// <summary>
        /// SavePath is the parent of the executable's directory. Every generated XML file and the
        /// copied config file are written there.
        /// </summary>
        private static readonly string SavePath = Path.GetDirectoryName(AppPath);

        static void Main()
        {
            try
            {
                // This must run first. UpdateAppSettings refreshes the appSettings section, so the
                // TaskMainFile read below already sees the value that came from Settings.ini.
                readSettings();
                string logFolder = Path.Combine(AppPath, "LogFile");
                if (!Directory.Exists(logFolder))
                {
                    Directory.CreateDirectory(logFolder);
                }
                // TaskMainFile holds a name without an extension, and the path is relative to the
                // current working directory. For example, "Tasks" reads "Tasks.csv".
                List<string> fileContent = new List<string>(File.ReadAllLines(ConfigurationManager.AppSettings["TaskMainFile"] +".csv"));
                // The first CSV line is treated as a header and discarded. An empty file makes
                // RemoveAt throw, and the catch below logs that.
                fileContent.RemoveAt(0);
                List<string> mappingFileNames = ConvertCsvToXML(fileContent);
                // Only DEFAULT mode returns mapping names. Any other mode returns null and just
                // gets the success prompt.
                if (mappingFileNames != null)
                    ConvertMappingToXML(mappingFileNames);
                else
                {
                    Console.WriteLine(@"File(s) imported successfully, Please press a key to continue...");
                    Console.ReadKey();
                }
            }
            catch (Exception ex)
            {
                // Exceptions rethrown by readSettings or ConvertCsvToXML end here, so a CSV error
                // is logged twice: once by ConvertCsvToXML and once here.
                Logger.MakeEntry(ex.Message, false);
                Console.ReadKey();
            }
        }

        public static List<string> ConvertCsvToXML(List<string> FileContent)
        {
            try
            {
                var taskMainFileName = Path.Combine(SavePath, ConfigurationManager.AppSettings["TaskMainFile"] + ".xml");
                if (ConfigurationManager.AppSettings["ApplicationMode"] == "DEFAULT")
                {
                    // A plain comma split needs at least six fields per row. Column 3 moves to the
                    // end as mappingFile, cut at its first dot, so "MapA.csv" becomes "MapA". A
                    // value with no dot makes Substring throw.
                    var xml = new XElement("DocumentElement",
                    from rec in FileContent
                    let fields = rec.Split(',')
                    select new XElement("TaskMain_1",
                            new XElement("FPCC", fields[0]),
                            new XElement("FQueueN", fields[1]),
                            new XElement("FCat", fields[2]),
                            new XElement("addNote", fields[4]),
                            new XElement("Notepad", fields[5]),
                            new XElement("mappingFile", fields[3].Substring(0, fields[3].IndexOf(".", StringComparison.Ordinal))),
                            new XElement("btnMapping", "Browse")));

                    File.WriteAllText(taskMainFileName, xml.ToString());
                    // The file just written is read back to collect each distinct mappingFile
                    // value, in first-seen order.
                    XDocument xDoc = XDocument.Load(taskMainFileName);
                    var mappingFileNames = (from x in xDoc.Descendants("TaskMain_1").Elements("mappingFile")
                                            select x.Value).Distinct().ToList();
                    return mappingFileNames;
                }
                else
                {
                    // This mode uses SplitQuoted, so quoted commas stay inside a field. Each row
                    // needs three fields.
                    var xml = new XElement("DocumentElement",
                    from rec in FileContent
                    let fields = SplitQuoted(rec, ',')
                    select new XElement("TaskMain_1",
                            new XElement("FromPCC", fields[0]),
                            new XElement("Airline", fields[1]),
                            new XElement("Days", fields[2])));

                    File.WriteAllText(taskMainFileName, xml.ToString());
                }
            }
            catch (Exception e)
            {
                Logger.MakeEntry(e.Message, false);
                Console.WriteLine(@"Error in TaskMain File -" + e.Message);
                Console.ReadKey();
                // After logging and the key prompt, the exception is rethrown to Main.
                throw;
            }
            return null;
        }

        /// <summary>
        /// Splits one CSV line, keeping delimiters that sit inside a leading double-quoted field.
        /// For example, "\"a,b\",c" yields "a,b" and "c".
        /// </summary>
        private static List<string> SplitQuoted(string line, char delimeter)
        {
            var fields = new List<String>();
            try
            {
                int fieldEnd = 0;
                // The do-while always takes one field before testing, so a line with no delimiter
                // at all yields an empty field followed by the whole line.
                do
                {
                    if (line.StartsWith("\""))
                    {
                        line = line.Substring(1); // opening quote
                        fieldEnd = line.IndexOf("\"");
                        // Inside quotes, a pair of doubled quotes is stepped over, so only a lone
                        // quote ends the field. For "x\"\"y\",z", fieldEnd moves from 1 past the
                        // pair to 3, then stops at the quote at 4. The field is kept as x""y, with
                        // its doubled quotes left in.
                        while (line.IndexOf("\"", fieldEnd) == line.IndexOf("\"\"", fieldEnd))
                        {
                            fieldEnd = line.IndexOf("\"\"", fieldEnd) + 2;
                        }
                        fieldEnd = line.IndexOf("\"", fieldEnd);
                        fields.Add(line.Substring(0, fieldEnd));
                        // This skips two characters, assuming the closing quote is directly
                        // followed by the delimiter.
                        line = line.Substring(fieldEnd + 2); // closing quote and delimiter
                    }
                    else
                    {
                        // Math.Max turns a missing delimiter (-1) into 0, so Substring does not
                        // throw and the field comes out empty.
                        fields.Add(line.Substring(0, Math.Max(line.IndexOf(delimeter), 0)));
                        line = line.Substring(line.IndexOf(delimeter) + 1); // delimiter
                    }

                } while (line.IndexOf(delimeter) != -1);

                // Whatever is left after the last delimiter becomes the final field. Quotes are
                // only removed inside the loop, so a quoted last field keeps them.
                fields.Add(line);
                return fields;
            }
            catch (Exception ex)
            {
                // On a parse error, the fields collected so far are returned. A short list can
                // then make the caller's indexing throw.
                Logger.MakeEntry(ex.Message, false);
            }
            return fields;
        }

        /// <summary>
        /// Each name is looked up as "&lt;name&gt;.csv" relative to the working directory, and the
        /// result is written as "&lt;name&gt;.xml" under SavePath.
        /// </summary>
        public static void ConvertMappingToXML(List<string> mappingFileNames)
        {
            try
            {
                foreach (string filepath in mappingFileNames)
                {

                    if (File.Exists(filepath + ".csv"))
                    {
                        List<string> mappingFile = new List<string>(File.ReadAllLines(filepath + ".csv"));
                        // Each mapping CSV loses its header row and must have at least ten
                        // comma-separated fields per row. No quote handling is applied here.
                        mappingFile.RemoveAt(0);
                        var xml = new XElement("DocumentElement",
                            from rec in mappingFile
                            let fields = rec.Split(',')
                            select new XElement("Mapping_1",
                                    new XElement("PrefixAgentSine", fields[0]),
                                    new XElement("AgentSine", fields[1]),
                                    new XElement("AgentName", fields[2]),
                                    new XElement("DIAC", fields[3]),
                                    new XElement("CI", fields[4]),
                                    new XElement("DIX", fields[5]),
                                    new XElement("QueueNo", fields[6]),
                                    new XElement("Category", fields[7]),
                                    new XElement("DestPCC", fields[8]),
                                    new XElement("DestributedBy", fields[9])));

                        File.WriteAllText(Path.Combine(SavePath, filepath + ".xml"), xml.ToString());
                    }
                    else
                    {
                        // A missing mapping file only triggers a prompt, and the loop moves on to
                        // the next name.
                        Console.WriteLine(@"Mapping file - " + filepath + @".csv not found! Please press a key to continue...");
                        Console.ReadKey();
                    }
                }
                // The success message appears even if some mapping files were missing. An
                // exception skips it and ends the loop at the failing file.
                Console.WriteLine(@"File(s) imported successfully, Please press a key to continue...");
                Console.ReadKey();

            }
            catch (Exception e)
            {
                Console.WriteLine(@"Error in TaskMain File -" + e.Message);
                Console.ReadKey();
                Logger.MakeEntry(e.Message, false);
            }
        }

        /// <summary>
        /// Returns the next non-empty line with every "&amp;quot;", single quote and double quote
        /// removed and then trimmed, or null at end of stream. A line of only spaces is not
        /// skipped: it comes back as "".
        /// </summary>
        public static string ReadLine(StreamReader input)
        {
            while (true)
            {
                var strLine = input.ReadLine();
                if (strLine == string.Empty)
                    continue;
                if (strLine == null)
                    break;

                strLine = Regex.Replace(strLine, @"&quot;|['""]", "");
                var str = strLine.Trim();
                return str;
            }
            return null;
        }

        /// <summary>
        /// Reads Settings.ini from the working directory. Section headers are matched by
        /// case-insensitive prefix, and each header is followed by a fixed number of key=value
        /// lines consumed in order. The key text is ignored, so the position of a line decides
        /// which setting it sets.
        /// </summary>
        public static void readSettings()
        {
            string strLine;
            try
            {
                using (var input = new StreamReader("Settings.ini"))
                while ((strLine = ReadLine(input)) != null)
                {
                   
                    if (strLine.ToUpper().StartsWith("[AGENT]"))
                    {
                        strLine = ReadLine(input);
                        // arr[1] is the text between the first and second "=". A line without "=",
                        // or running out of lines, throws, and the catch below reports that.
                        var arr = strLine.Split('=');
                        UpdateAppSettings("AgentID", arr[1]);
                    }
                    else if (strLine.ToUpper().StartsWith("[USER]"))
                    {
                        strLine = ReadLine(input);
                        var arr = strLine.Split('=');
                        UpdateAppSettings("UserName", arr[1]);
                    }
                    else if (strLine.ToUpper().StartsWith("[TIMER]"))
                    {
                        strLine = ReadLine(input);
                        var arr = strLine.Split('=');
                        UpdateAppSettings("Timer", arr[1]);
                    }
                    else if (strLine.ToUpper().StartsWith("[DEBUGMODE]"))
                    {
                        strLine = ReadLine(input);
                        var arr = strLine.Split('=');
                        UpdateAppSettings("IsDebugMode", arr[1]);
                    }
                    else if (strLine.ToUpper().StartsWith("[FILE]"))
                    {
                        strLine = ReadLine(input);
                        var arr = strLine.Split('=');
                        // The value is cut at its first dot. For example, "File=Tasks.csv" stores
                        // "Tasks". A value with no dot throws.
                        UpdateAppSettings("TaskMainFile", arr[1].Substring(0, arr[1].IndexOf(".")));
                    }
                    else if (strLine.ToUpper().StartsWith("[LOG]"))
                    {
                        strLine = ReadLine(input);
                        var arr = strLine.Split('=');
                        UpdateAppSettings("LogFileSize", arr[1]);
                    }
                    else if (strLine.ToUpper().StartsWith("[TAU]"))
                    {
                        // [TAU] expects exactly two lines in order: the check flag first, then the
                        // value.
                        strLine = ReadLine(input);
                        var arr = strLine.Split('=');
                        UpdateAppSettings("IsTAUCheck", arr[1]);
                        strLine = ReadLine(input);
                        arr = strLine.Split('=');
                        UpdateAppSettings("TAUValue", arr[1]);
                    }
                    else if (strLine.ToUpper().StartsWith("[MOVE]"))
                    {
                        strLine = ReadLine(input);
                        var arr = strLine.Split('=');
                        UpdateAppSettings("IsMustMove", arr[1]);
                    }
                    else if (strLine.ToUpper().StartsWith("[MOVEMODE]"))
                    {
                        strLine = ReadLine(input);
                        var arr = strLine.Split('=');
                        UpdateAppSettings("ApplicationMode", arr[1]);
                    }
                    else if (strLine.ToUpper().StartsWith("[MAILSETTING]"))
                    {
                        // [MAILSETTING] expects six lines in this exact order, from server through
                        // password.
                        strLine = ReadLine(input);
                        var arr = strLine.Split('=');
                        UpdateAppSettings("SMTPServer", arr[1]);
                        strLine = ReadLine(input);
                        arr = strLine.Split('=');
                        UpdateAppSettings("FromEmail", arr[1]);
                        strLine = ReadLine(input);
                        arr = strLine.Split('=');
                        UpdateAppSettings("Subject", arr[1]);
                        strLine = ReadLine(input);
                        arr = strLine.Split('=');
                        UpdateAppSettings("IsSMTPLogin", arr[1]);
                        strLine = ReadLine(input);
                        arr = strLine.Split('=');
                        UpdateAppSettings("SMTPUser", arr[1]);
                        strLine = ReadLine(input);
                        arr = strLine.Split('=');
                        UpdateAppSettings("SMTPPassword", arr[1]);
                    }
                    else if (strLine.ToUpper().StartsWith("[TOQUEUE]"))
                    {
                        strLine = ReadLine(input);
                        var arr = strLine.Split('=');
                        UpdateAppSettings("ToQueue", arr[1]);
                    }
                    else if (strLine.ToUpper().StartsWith("[FAILQUEUE]"))
                    {
                        // [FAILQUEUE] likewise expects six lines: queue number, category, flag,
                        // and three alert addresses.
                        strLine = ReadLine(input);
                        var arr = strLine.Split('=');
                        UpdateAppSettings("FailQueNum", arr[1]);
                        strLine = ReadLine(input);
                        arr = strLine.Split('=');
                        UpdateAppSettings("FailQueCategory", arr[1]);
                        strLine = ReadLine(input);
                        arr = strLine.Split('=');
                        UpdateAppSettings("IsFailQueue", arr[1]);
                        strLine = ReadLine(input);
                        arr = strLine.Split('=');
                        UpdateAppSettings("EmailAlert1", arr[1]);
                        strLine = ReadLine(input);
                        arr = strLine.Split('=');
                        UpdateAppSettings("EmailAlert2", arr[1]);
                        strLine = ReadLine(input);
                        arr = strLine.Split('=');
                        UpdateAppSettings("EmailAlert3", arr[1]);
                    }
                    else if (strLine.ToUpper().StartsWith("[OTHERS]"))
                    {
                        strLine = ReadLine(input);
                        var arr = strLine.Split('=');
                        UpdateAppSettings("IsDuplicatePCCCheck", arr[1]);
                        strLine = ReadLine(input);
                        arr = strLine.Split('=');
                        UpdateAppSettings("IsSendIterationEmail", arr[1]);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                // The message is printed and the exception rethrown, so Main logs it and stops
                // before any CSV is read.
                throw;
            }
        }

        /// <summary>
        /// Each call reopens and saves the whole config for a single key. Only keys already present
        /// in appSettings can be updated: a missing key makes the indexer return null, and the
        /// resulting exception is logged and skipped.
        /// </summary>
        public static void UpdateAppSettings(string key, string value)
        {
            try
            {
                var configFile = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
                configFile.AppSettings.Settings[key].Value = value.Trim();
                configFile.Save(ConfigurationSaveMode.Modified);
                // The refresh makes later ConfigurationManager.AppSettings reads in this process
                // return the new value rather than the cached one.
                ConfigurationManager.RefreshSection("appSettings");
                File.Delete(Path.Combine(SavePath, "Fenvato.QueueManager.exe.config"));
                // After the old file is deleted, a full copy of the updated configuration is
                // written to SavePath under a fixed file name.
                configFile.SaveAs(Path.Combine(SavePath, "Fenvato.QueueManager.exe.config"), ConfigurationSaveMode.Full);
            }
            catch (Exception ex)
            {
                Logger.MakeEntry(ex.Message, false);
            }
        }
    }
}
