/*
 * Appends a timestamped success-or-fail line to a text log file next to the running executable.
 * Each call opens the file in append mode, writes one entry, and closes it again, so nothing stays
 * open between calls.
 */
using System;
using System.IO;
using System.Reflection;
using System.Configuration;
using System.Globalization;

namespace QMLauncher
{
    internal class Logger
    {
        private static readonly string SAppPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
        private static readonly string LauncherLogFile = ConfigurationManager.AppSettings["LauncherLogFile"];

        private static FileInfo _objFile;

        public static bool MakeEntry(string messageDescription, bool status)
        {
            StreamWriter objStreamWriter;
            
            // The path is the entry assembly's directory joined with the configured
            // LauncherLogFile value plus ".txt", and both parts are read once when the type is
            // first used.
            string sPath = Path.Combine(SAppPath, LauncherLogFile + ".txt");
            // The writer is opened before the try, so a failure to open or create the file
            // propagates to the caller instead of being swallowed.
            objStreamWriter = new StreamWriter(sPath, true);
            _objFile = new FileInfo(sPath);

                    try
                    {
                        var lstatus = (status) ? "Success" : "Fail";

                        string sLogEntry;

                        // The check runs after the writer has already created the file. An entry
                        // looks like "<timestamp>> |message |Fail", with a leading line break
                        // separating it from the previous one.
                        if (_objFile.Exists)
                        {
                            sLogEntry = Environment.NewLine + DateTime.Now.ToString(CultureInfo.InvariantCulture) +
                                        "> |" + messageDescription +
                                        " |" +
                                        lstatus;
                        }
                        else
                            sLogEntry = Environment.NewLine + DateTime.Now.ToString(CultureInfo.InvariantCulture) +
                                        "> |" + messageDescription +
                                        " |" +
                                        lstatus;
                        
                        objStreamWriter.Write(sLogEntry);

                    }
                    catch (Exception)
                    {
                    }

                    finally
                    {
                        // The writer is closed in finally even if building or writing the entry
                        // throws. Write errors are swallowed and the method still returns true.
                        objStreamWriter.Close();
                        GC.Collect();
                    }
                    return true;
        }
    }
}
