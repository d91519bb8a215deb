using System;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace Fenvato.QueueManager.AppCode
{
    /// <summary>
    /// Writes the CSV and text logs under the LogFile folder, relative to the current directory.
    /// The activity and error logs go under the startup path, and the error log rotates over
    /// numbered files 1 to LogVer.
    /// </summary>
    class Logger
    {
        private static readonly string SAppPath = Application.StartupPath;
        private static readonly string AppLogFile = ConfigurationManager.AppSettings["AppLogFile"];
        /// <summary>
        /// Compared with file length in bytes. A missing key converts to 0, so any non-empty file
        /// counts as oversized. These static values are read once, so later config changes in the
        /// same run do not apply.
        /// </summary>
        private static readonly double LogFileSize = Convert.ToDouble(ConfigurationManager.AppSettings["LogFileSize"]);
        public static string ChkLogName = string.Empty;
        private static FileInfo _objFile;
        private static readonly string ErrorLogFile = ConfigurationManager.AppSettings["ErrorLogFile"];
        private static int log_ver = 1;
        private static int ErrorLogVer = Convert.ToInt16(ConfigurationManager.AppSettings["LogVer"]);

        #region MakeEntry

        /// <summary>
        /// 실패 PNR 로그파일 생성
        /// </summary>
        /// <param name="strMessage"></param>
        /// <returns></returns>
        public static bool MakeFailPNREntry(string strMessage)
        {
            // Replaces Fail_Queue_Log.csv with the message and appends it to the archive. This
            // opens outside the try, so a failure to open it propagates; write errors are
            // swallowed.
            StreamWriter swFile = new StreamWriter(Path.Combine("LogFile", "Fail_Queue_Log.csv"), false);
            StreamWriter swFileA = null;
            try
            {
                swFileA = new StreamWriter(Path.Combine("LogFile", "Fail_Queue_Log_Archive_1.csv"), true);
                swFile.Write(strMessage);
                swFileA.Write(strMessage);

            }
            catch (Exception)
            {
            }
            finally
            {
                swFile.Close();
                if (swFileA != null)
                    swFileA.Close();
                GC.Collect();
            }
            return true;
        }

        /// <summary>
        /// PNR Status확인하기 위한 로그파일 생성
        /// </summary>
        /// <param name="strMessage">로그파일에 쓸 내용</param>
        /// <param name="listPNR">null이면 Unticketed_PNR_Log_1.csv, "HostEntry"이면 Log_HostCommands.txt, 그 외의 문자열이면 PNR_Queue_List_1.txt로 쓰기 위함</param>
        /// <returns></returns>
        public static bool MakeEntry(string strMessage, string listPNR = null)
        {
            string filename = string.Empty;
            if (listPNR == null)
            {
                filename = "Unticketed_PNR_Log_1.csv";
            }
            else if (listPNR.Equals("HostEntry"))
            {
                filename = "Log_HostCommands.txt";
            }
            else
            {
                filename = "PNR_Queue_List_1.txt";
            }
            // Appends. Opening the file is outside the try, so an open failure propagates to the
            // caller.
            StreamWriter swFile = new StreamWriter(Path.Combine("LogFile", filename), true);
            try
            {
                swFile.Write(strMessage);
            }
            catch (Exception)
            {
            }
            finally
            {
                swFile.Close();
                GC.Collect();
            }
            return true;
        }

        /// <summary>
        /// Replaces Fail_Queue_Log.csv with strMessage.
        /// </summary>
        public static bool InitializeLog(string strMessage, string listPNR = null)
        {
            string filename = "Fail_Queue_Log.csv";
            StreamWriter swFile = new StreamWriter(Path.Combine("LogFile", filename), false);
            try
            {
                swFile.Write(strMessage);
            }
            catch (Exception)
            {
            }
            finally
            {
                swFile.Close();
                GC.Collect();
            }
            return true;
        }
        /// <summary>
        /// MakeEntry 메시지 로그
        /// </summary>
        /// <param name="pnr">PNR NUMBER</param>
        /// <param name="fromPcc">PNR에 저장된 당사 대표 PCC OFFICE ID</param>
        /// <param name="fromQ">PNR에 저장된 당사 대표 PCC OFFICE ID에서 이동할 QUEUE NUMBER</param>
        /// <param name="fromCat">PNR에 저장된 당사 대표 PCC OFFICE ID에서 이동할 QUEUE CATEGORY</param>
        /// <param name="toPcc">이동할 OFFICE ID </param>
        /// <param name="toQ">이동할 OFFICE ID에서의 QUEUE NUMBER</param>
        /// <param name="toCat">이동할 OFFICE ID에서의 QUEUE CATEGORY</param>
        /// <param name="toFailQ">이동할 OFFICE ID에서 이동에 실패하였을 시 이동할 QUEUE NUMBER</param>
        /// <param name="toFailCat">이동할 OFFICE ID에서 이동에 실패하였을 시 이동할 QUEUE CATEGORY</param>
        /// <param name="remark">PNR RECORD에 들어갈 REMARK DATA</param>
        /// <param name="messageDescription">메시지 내용</param>
        /// <param name="status">거래의 성공여부</param>
        public static void MakeEntry(string pnr, string fromPcc, string fromQ, string fromCat, string toPcc, string toQ, string toCat, string toFailQ, string toFailCat, string remark, string messageDescription, string status)
        {
            string chkLogName;
            // Must run before the writer opens, because it may delete the target file. The
            // activity log has a single file, so exceeding the size empties it and logging starts
            // over.
            ChkOvrSizeLog(AppLogFile, out chkLogName);
            StreamWriter swFile = new StreamWriter(chkLogName, true);
            string statusD;
            if (status == "true")
                statusD = "Success";
            else if (status == "false")
                statusD = "Fail";
            else
                statusD = status;


            try
            {
                string strMessage;
                if (_objFile.Exists)
                {
                    strMessage = DateTime.Now.ToString(CultureInfo.InvariantCulture) + " |" + pnr.ToUpper() + " |" +
                                 fromPcc.ToUpper() + " |" + fromQ.ToUpper() + " |" + fromCat.ToUpper() + " |" +
                                 toPcc.ToUpper() + " |" + toQ.ToUpper() + " |" + toCat.ToUpper() + " |" +
                                 toFailQ.ToUpper() + " |" + toFailCat.ToUpper() + " |" + remark + " |" +
                                 messageDescription + " |" + statusD.ToUpper() + Environment.NewLine;
                }
                else
                {
                    strMessage = DateTime.Now.ToString(CultureInfo.InvariantCulture) + " |" + pnr.ToUpper() + " |" +
                                 fromPcc.ToUpper() + " |" + fromQ.ToUpper() + " |" + fromCat.ToUpper() + " |" +
                                 toPcc.ToUpper() + " |" + toQ.ToUpper() + " |" + toCat.ToUpper() + " |" +
                                 toFailQ.ToUpper() + " |" + toFailCat.ToUpper() + " |" + remark + " |" +
                                 messageDescription + " |" + statusD.ToUpper() + Environment.NewLine;
                }
                swFile.Write(strMessage);
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message  + " : MakeEntry");
            }
            finally
            {
                swFile.Close();
                GC.Collect();
            }
        }

        /// <summary>
        /// MakeEntry 에러 로그
        /// 메세지와 성공 유무를 리턴하여준다. 
        /// </summary>
        /// <param name="message">Loging message</param>
        /// <param name="status">성공, 실패 reply</param>
        /// <returns>
        /// true or false
        /// </returns>
        public static bool MakeEntry(string message, bool status)
        {
            try
            {
                string chkLogName;
                ChkOvrSizeLog(ErrorLogFile, out chkLogName);
                StreamWriter swFile = new StreamWriter(chkLogName, true);
                try
                {
                    string statusD = string.Empty;
                    if(status)
                        statusD = "Success";
                    else
                        statusD = "Fail";

                    string strMessage = string.Empty;
                    if (_objFile.Exists)
                    {
                        strMessage = (DateTime.Now).ToString("G") + "|" + message + " |" + statusD + Environment.NewLine; 
                    }
                    else
                    {
                        strMessage = (DateTime.Now).ToString("G") + "|" + message + " |" + statusD + Environment.NewLine;
                    }
                    swFile.Write(strMessage);
                }
                catch (Exception)
                {
                }
                finally
                {
                    swFile.Close();
                    GC.Collect();
                }
            }
            catch
            {
                return true;
            }

            return true;
        }
        /// <summary>
        /// 다음 버젼번호를 리턴한다.  
        /// </summary>
        private static int GetNextLogVer(int lv)
        {
            lv = lv + 1;
            if (lv > ErrorLogVer)
            {
                lv = 1;
            }
            return lv;
        }

        /// <summary>
        /// 현재의 버젼번호를 확인하여 리턴한다.  
        /// </summary>
        private static int GetCurLogVer(string logFileName)
        {
            int i, j;
            DateTime fwt, cwt = DateTime.MinValue;
            j = 1;
            try
            {
                for (i = 1; i <= ErrorLogVer; i++)
                {
                    string sFile = Path.Combine(SAppPath, logFileName + i + ".txt");
                    FileInfo objFile = new FileInfo(sFile);
                    if (objFile.Exists)
                    {
                        fwt = objFile.LastWriteTime;
                        if (fwt >= cwt)
                        {
                            cwt = fwt;
                            j = i;
                        }
                    }
                }
                return j;
            }
            catch (Exception e)
            {
                // to the activity log: the error log would probe its versions again
                MakeEntry("", "", "", "", "", "", "", "", "", "", e.Message, "false");
                return j;
            }
        }

        /// <summary>
        /// 에러 로그의 오버플로우를 방지하여 순차적으로 에러 로그를 기록하기 위해 에러 로그의 사이즈를 체크하여 
        /// 만일 설정된 에러 로그 파일의 사이즈를 초과했을 경우 새롭게 로그를 남기기 위한 파일을 리턴시킨다.
        /// </summary>
        /// <param name="logFileName">error 로그파일의 이름</param>
        /// <param name="chkLogName">체크하여 생성된 로그파일의 이름</param>
        /// <returns>
        /// true of false  
        /// </returns>
        private static bool ChkOvrSizeLog(string logFileName, out string chkLogName)
        {
            long lnFileSize = 0;

            chkLogName = "";
            try
            {
                if (logFileName.Equals(AppLogFile))
                    chkLogName = Path.Combine(SAppPath, logFileName + ".txt");
                else
                {
                    log_ver = GetCurLogVer(logFileName);
                    chkLogName = Path.Combine(SAppPath, logFileName + log_ver + ".txt");
                }

                _objFile = new FileInfo(chkLogName);

                if (!_objFile.Exists)
                {
                }
                else
                {
                    lnFileSize = _objFile.Length;
                }

                if (lnFileSize > LogFileSize)
                {
                    if (logFileName.Equals(AppLogFile))
                        chkLogName = Path.Combine(SAppPath, logFileName + ".txt");
                    else
                    {
                        log_ver = GetNextLogVer(log_ver);
                        chkLogName = Path.Combine(SAppPath, logFileName + log_ver + ".txt");
                    }
                    _objFile = new FileInfo(chkLogName);
                    _objFile.Delete();
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion
    }
}
