/*
 * Sends an HTML alert email configured from appSettings: the SMTP server, the sender, up to three
 * recipients, a default subject and an optional SMTP login. SendUtkEmail returns false when a
 * required setting is empty or anything throws, and returns true only after Send completes.
 * Exceptions never reach the caller, so the bool is the only signal it gets. An optional log file
 * is attached by type. The finally block then disposes the attachments, the message and the
 * client, whether or not sending succeeded.
 */
using System;
using System.Configuration;
using System.Net.Mail;
using System.IO;
using System.Net;


namespace Fenvato.QueueManager.AppCode
{
    class SendEmail
    {
        /// <summary>
        /// sFileType "UTK" attaches the unticketed PNR log, and any other non-empty value attaches
        /// the fail queue log. A null subject falls back to the Subject setting.
        /// </summary>
        public static bool SendUtkEmail(string strMsg, string sFileType = null, string subject = null)
        {
            MailMessage obj = null;
            SmtpClient sc = null;
            try
            {
                // The non-short-circuit | reads all three settings. A key absent from the config
                // makes AppSettings return null, .Equals then throws, and the catch turns that
                // into false.
                if (ConfigurationManager.AppSettings["EmailAlert1"].Equals(string.Empty) | ConfigurationManager.AppSettings["SMTPServer"].Equals(string.Empty) | ConfigurationManager.AppSettings["FromEmail"].Equals(string.Empty))
                {
                    return false;
                }

                obj = new MailMessage();
                sc = new SmtpClient(ConfigurationManager.AppSettings["SMTPServer"]);

                obj.From = new MailAddress(ConfigurationManager.AppSettings["FromEmail"]);
                obj.To.Add(ConfigurationManager.AppSettings["EmailAlert1"]);
                // CRLF pairs become <BR> because the body is sent as HTML, where a raw line break
                // would not show.
                strMsg = strMsg.Replace("\r\n", "<BR>");
                if (subject != null)
                    subject = subject.Replace("\r\n", "<BR>");

                // EmailAlert2 and EmailAlert3 may be empty, but their keys must exist. An absent
                // key throws here, so no mail is sent and the method returns false.
                if (!ConfigurationManager.AppSettings["EmailAlert2"].Equals(string.Empty))
                {
                    obj.To.Add(ConfigurationManager.AppSettings["EmailAlert2"]);
                }

                if (!ConfigurationManager.AppSettings["EmailAlert3"].Equals(string.Empty))
                {
                    obj.To.Add(ConfigurationManager.AppSettings["EmailAlert3"]);
                }

                if (subject == null)
                {
                    obj.Subject = ConfigurationManager.AppSettings["Subject"];
                }
                else
                {
                    obj.Subject = subject;
                }

                obj.Body = strMsg;
                obj.IsBodyHtml = true;

                if (!string.IsNullOrEmpty(sFileType))
                {
                    String sFilePath = string.Empty;
                    // Paths are relative to the working directory. For example, "UTK" resolves to
                    // LogFile/Unticketed_PNR_Log_1.csv.
                    if (sFileType.Equals("UTK"))
                        sFilePath = Path.Combine("LogFile", "Unticketed_PNR_Log_1.csv");
                    else
                    {
                        sFilePath = Path.Combine("LogFile", "Fail_Queue_Log.csv");
                    }

                    // A missing log file is not an error; the mail still goes out, just without an
                    // attachment.
                    if (File.Exists(sFilePath))
                    {
                        Attachment attFile = new Attachment(sFilePath);
                        obj.Attachments.Add(attFile);
                    }
                }

                // The comparison is exact and case-sensitive. Only "TRUE" adds credentials; "true"
                // or "True" sends without a login.
                if (ConfigurationManager.AppSettings["IsSMTPLogin"] == "TRUE")
                {
                    var username = ConfigurationManager.AppSettings["SMTPUser"];
                    var password = ConfigurationManager.AppSettings["SMTPPassword"];
                    sc.Credentials = new NetworkCredential(username, password);
                }
                sc.Send(obj);

                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                // releases the attached log: Mono's MailMessage.Dispose leaves the attachments open
                if (obj != null)
                {
                    obj.Attachments.Dispose();
                    obj.Dispose();
                }
                if (sc != null)
                    sc.Dispose();
            }
        }
    }
}
