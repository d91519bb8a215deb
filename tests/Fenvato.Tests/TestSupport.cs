using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Fenvato.Tests
{
    /// <summary>
    /// Runs the built programs as their users do, and the screens in this process.
    /// </summary>
    internal static class TestSupport
    {
        /// <summary>
        /// The test program's own folder. LayTaskFiles copies task files here and makes it the
        /// current folder for the in-process screens.
        /// </summary>
        private static readonly string WorkFolder = AppDomain.CurrentDomain.BaseDirectory;

        /// <summary>
        /// The build's out/ folder, beside the solution file.
        /// </summary>
        public static string OutFolder
        {
            get
            {
                DirectoryInfo dir = new DirectoryInfo(WorkFolder);
                // Walks up from the test folder to the folder that holds Fenvato.sln. If no parent
                // holds it, Parent becomes null and the next check throws.
                while (!File.Exists(Path.Combine(dir.FullName, "Fenvato.sln")))
                    dir = dir.Parent;
                return Path.Combine(dir.FullName, "out");
            }
        }

        /// <summary>
        /// A fresh copy of what the build lays out in out/, in a folder of its own.
        /// </summary>
        public static string CopyOut()
        {
            // A GUID-named folder under the temp path gives each call its own copy, so tests never
            // share files.
            string copy = Path.Combine(Path.GetTempPath(), "fenvato-" + Guid.NewGuid().ToString("N"));
            // File.Copy does not create folders, so Launcher and LogFile must exist before the
            // loop below.
            Directory.CreateDirectory(Path.Combine(copy, "Launcher"));
            Directory.CreateDirectory(Path.Combine(copy, "LogFile"));
            // the stand-in's example data from its source: a run in out/ moves the PNRs of out/GalileoHost.xml
            File.Copy(Path.Combine(OutFolder, "..", "stubs", "HostAccess", "GalileoHost.xml"), Path.Combine(copy, "GalileoHost.xml"));
            // The relative paths keep out/'s layout, so the launcher finds its files beside it in
            // Launcher.
            foreach (string file in new[] { "Fenvato.QueueManager.exe", "Fenvato.QueueManager.exe.config", "HostAccess.dll",
                                             "Launcher/Fenvato.Launcher.exe", "Launcher/Fenvato.Launcher.exe.config", "Launcher/Settings.ini",
                                             "Launcher/TaskMain.csv", "Launcher/AgentMapping.csv" })
                File.Copy(Path.Combine(OutFolder, file), Path.Combine(copy, file));
            return copy;
        }

        /// <summary>
        /// Replaces the value of a Key=Value line of the copy's Settings.ini.
        /// </summary>
        public static void SetIni(string outCopy, string key, string value)
        {
            string ini = Path.Combine(outCopy, "Launcher", "Settings.ini");
            // Only lines that start with exactly key= change. An absent key adds no line, and
            // every matching line gets the value.
            File.WriteAllLines(ini, File.ReadAllLines(ini).Select(l => l.StartsWith(key + "=") ? key + "=" + value : l));
        }

        /// <summary>
        /// Runs the launcher from the copy's Launcher folder with standard input closed; returns what it printed.
        /// </summary>
        public static string RunLauncher(string outCopy)
        {
            using (Process launcher = Mono(Path.Combine(outCopy, "Launcher"), "Fenvato.Launcher.exe"))
            {
                // With input closed, any read for a key press gets end of input, so the launcher
                // goes on instead of waiting.
                launcher.StandardInput.Close();
                // Reading all output before WaitForExit keeps the launcher from blocking on a full
                // output pipe while this thread waits.
                string output = launcher.StandardOutput.ReadToEnd();
                Assert.True(launcher.WaitForExit(60000), "the launcher did not end");
                return output;
            }
        }

        /// <summary>
        /// Starts the queue manager in the copy, runs it until the condition holds (or 60 seconds), then ends it.
        /// </summary>
        public static void RunQueueManager(string outCopy, Func<bool> doneWhen)
        {
            using (Process queueManager = Mono(outCopy, "Fenvato.QueueManager.exe"))
            {
                bool done = WaitFor(doneWhen, 60);
                Thread.Sleep(500);
                // The queue manager does not end by itself. Waiting up to 10 seconds after the
                // kill lets it release its files before the test reads them.
                queueManager.Kill();
                queueManager.WaitForExit(10000);
                // The assertion comes after the kill, so a timeout never leaves the process
                // running.
                Assert.True(done, "the queue manager did not get there in time");
            }
        }

        /// <summary>
        /// The condition is checked before any sleep, so one that already holds returns at once. It
        /// is polled every 200 ms until the seconds run out.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int seconds)
        {
            DateTime until = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > until)
                    return false;
                Thread.Sleep(200);
            }
            return true;
        }

        public static string ReadShared(string path)
        {
            if (!File.Exists(path))
                return string.Empty;
            // FileShare.ReadWrite lets this read a file that another process still holds open for
            // writing, such as a log.
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (StreamReader reader = new StreamReader(stream))
                return reader.ReadToEnd();
        }

        private static Process Mono(string folder, string exe)
        {
            // mono must be on the PATH. Redirection needs UseShellExecute off.
            ProcessStartInfo start = new ProcessStartInfo("mono", exe)
            {
                WorkingDirectory = folder,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            return Process.Start(start);
        }

        #region In-process screens

        /// <summary>
        /// Lays the launcher's output of the shipped files (or of the copy given) into this test program's folder,
        /// which is the startup and working folder of the in-process screens.
        /// </summary>
        public static void LayTaskFiles(string outCopy = null)
        {
            // With no copy given, the shipped files go through the launcher in a fresh copy.
            if (outCopy == null)
            {
                outCopy = CopyOut();
                RunLauncher(outCopy);
            }
            Environment.CurrentDirectory = WorkFolder;
            Directory.CreateDirectory(Path.Combine(WorkFolder, "LogFile"));
            // Only the copy's top-level .xml files are laid. Overwriting replaces whatever an
            // earlier test left.
            foreach (string xml in Directory.GetFiles(outCopy, "*.xml"))
                File.Copy(xml, Path.Combine(WorkFolder, Path.GetFileName(xml)), true);
        }

        /// <summary>
        /// Lays the launcher's output of a UTK task file of two PCCs (7XQ1 for BA and LH in 3 days, 8YR2 in 5) into this
        /// program's folder and runs the test in UTK mode.
        /// </summary>
        public static void InUtkMode(Action test)
        {
            string outCopy = CopyOut();
            SetIni(outCopy, "ApplicationMode", "UTK");
            // The quotes keep BA,LH in one Airline field. 8YR2's Airline field is empty.
            File.WriteAllText(Path.Combine(outCopy, "Launcher", "TaskMain.csv"), "From PCC,Airline,Days\n7XQ1,\"BA,LH\",3\n8YR2,,5\n");
            RunLauncher(outCopy);
            LayTaskFiles(outCopy);
            // The launcher reads Settings.ini, but the in-process screens read appSettings, so
            // both are set.
            SetSetting("ApplicationMode", "UTK");
            try
            {
                test();
            }
            finally
            {
                // The mode is restored even when the test fails, so later tests run as DEFAULT.
                SetSetting("ApplicationMode", "DEFAULT");
            }
        }

        /// <summary>
        /// Sets one appSettings value (null: removes the key) as this program reads it: Mono's RefreshSection does not
        /// reload a saved file, so the value is set in the configuration that Mono's ConfigurationManager keeps.
        /// </summary>
        public static void SetSetting(string key, string value)
        {
            // This reads private fields by name. A runtime without configSystem or cfg makes
            // GetValue fail with a null.
            object configSystem = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Configuration config = (Configuration)configSystem.GetType().GetField("cfg", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(configSystem);
            // Removing first makes the new value replace any old one rather than sit beside it.
            config.AppSettings.Settings.Remove(key);
            if (value != null)
                config.AppSettings.Settings.Add(key, value);
        }

        /// <summary>
        /// Runs the action on a thread of its own, closing each message box it shows with the answer given, and opening
        /// the file given in each file dialog it shows; returns the message boxes' texts.
        /// </summary>
        public static List<string> OnUiThread(Action action, DialogResult answer = DialogResult.None, string pickFile = null)
        {
            List<string> texts = new List<string>();
            Exception failure = null;
            // A message box blocks in its own modal loop. The timer runs on that same thread, so
            // it ticks inside that loop and can close the box.
            Thread ui = new Thread(() =>
            {
                // A Forms timer ticks on the thread that created it, every 100 ms.
                System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 100 };
                closer.Tick += (s, e) =>
                {
                    // ToList takes a snapshot, because closing a form changes OpenForms during the
                    // loop.
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                        // DialogResult is set before Close so that the Show call returns the given
                        // answer.
                        box.DialogResult = answer;
                        box.Close();
                    }
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "DialogForm").ToList())
                    {
                        FileDialog files = (FileDialog)Field<CommonDialog>(dialog, "owner");
                        ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(files)).Text = pickFile;
                        typeof(FileDialog).GetMethod("OnClickOpenSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(files, new object[] { files, EventArgs.Empty });
                    }
                };
                closer.Start();
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    // An exception left unhandled on this thread would end the test process. It is
                    // kept and rethrown after Join.
                    failure = ex;
                }
                finally
                {
                    closer.Stop();
                    // Forms left open are closed so the next call starts with none.
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                        form.Close();
                }
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            ui.Join();
            // a mail the queue manager sent keeps its attached log open until the mail is finalized
            GC.Collect();
            GC.WaitForPendingFinalizers();
            if (failure != null)
                throw new Exception(failure.Message, failure);
            return texts;
        }

        /// <summary>
        /// Handles the UI thread's messages (timer ticks, posted clicks) until the condition holds or the seconds have passed.
        /// </summary>
        public static bool Pump(Func<bool> condition, int seconds)
        {
            return WaitFor(() =>
            {
                // For use on the UI thread itself: without DoEvents, timer ticks and posted calls
                // would not run during the waits.
                Application.DoEvents();
                return condition();
            }, seconds);
        }

        public static T Field<T>(object owner, string name)
        {
            // These flags return no private field declared in a base class. An unknown name makes
            // GetValue throw.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Calls a form's own event handler, as a click does.
        /// </summary>
        public static void Handler(object owner, string name, EventArgs e = null)
        {
            // The owner is passed as sender. A null e becomes EventArgs.Empty.
            owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, new object[] { owner, e ?? EventArgs.Empty });
        }

        #endregion
    }

    /// <summary>
    /// A mail server on 127.0.0.1:25 that keeps each message it is sent.
    /// </summary>
    internal sealed class SmtpListener : IDisposable
    {
        /// <summary>
        /// Only one listener can hold the port, which holds because tests do not run in parallel.
        /// On Unix, binding port 25 may need privileges.
        /// </summary>
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 25);
        private readonly List<string> _messages = new List<string>();

        public SmtpListener()
        {
            _listener.Start();
            // A background thread does not keep the test process alive.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public List<string> Messages
        {
            // Returns a copy taken under the lock, since the serving thread adds messages
            // concurrently.
            get { lock (_messages) return _messages.ToList(); }
        }

        private void Serve()
        {
            // Stop in Dispose makes AcceptTcpClient throw, which ends this thread. An error on a
            // connection ends serving too.
            try
            {
                while (true)
                {
                    // Clients are served one at a time. The next connection waits until this one
                    // quits or closes.
                    using (TcpClient client = _listener.AcceptTcpClient())
                    using (NetworkStream stream = client.GetStream())
                    using (StreamReader reader = new StreamReader(stream, Encoding.ASCII))
                    using (StreamWriter writer = new StreamWriter(stream, Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" })
                    {
                        // A mail client waits for the 220 greeting before sending anything.
                        writer.WriteLine("220 localhost");
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            // Verbs are case-insensitive. Any verb other than DATA and QUIT gets
                            // 250 OK.
                            string verb = line.Split(' ')[0].ToUpperInvariant();
                            if (verb == "DATA")
                            {
                                writer.WriteLine("354 end with <CRLF>.<CRLF>");
                                StringBuilder message = new StringBuilder();
                                // A message ends at a lone dot line. Headers and body are kept as
                                // sent.
                                while ((line = reader.ReadLine()) != null && line != ".")
                                    message.AppendLine(line);
                                lock (_messages) _messages.Add(message.ToString());
                                writer.WriteLine("250 OK");
                            }
                            else if (verb == "QUIT")
                            {
                                writer.WriteLine("221 bye");
                                // Ends this connection only. The outer loop accepts the next one.
                                break;
                            }
                            else
                                writer.WriteLine("250 OK");
                        }
                    }
                }
            }
            catch (Exception)
            {
                // stopped
            }
        }

        public void Dispose()
        {
            _listener.Stop();
        }
    }
}
