/*
 * Helpers shared by every test class: one STA thread that runs all forms, Run to queue work on it
 * and answer modal dialogs, reflection shortcuts to private handlers and fields, and setup of
 * lesson files, folders, the config setting, the registry timestamp and the service address. Run
 * blocks the test thread until its work ends, and parallelization is off for the assembly, so one
 * piece of work runs at a time. LessonService starts a separate lesson server process on a chosen
 * port.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Home4English.Tests
{
    // Runs the program's forms on one UI thread, as the program does, and answers the dialogs they
    // open the way a learner would.
    internal static class Ui
    {
        /// <summary>
        /// Run adds work here; the thread started in the static constructor takes it in order.
        /// </summary>
        private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        // The program keeps its lessons beside its executable; under the test host that is the host's folder.
        public static readonly string ProgramFolder = Path.GetDirectoryName(Application.ExecutablePath);
        public static readonly string TempFolder = Path.Combine(ProgramFolder, "temp");
        /// <summary>
        /// The folder containing stubs/lessons, found by walking up from the test binaries.
        /// </summary>
        public static readonly string RepoFolder = FindRepo(AppDomain.CurrentDomain.BaseDirectory);
        public const string MainService = "http://localhost:1865/WeeklyLesson.asmx";

        static Ui()
        {
            // The thread consumes the queue for the whole run; as a background thread it does not
            // keep the process alive, and STA is what WinForms dialogs and WebBrowser need.
            Thread thread = new Thread(() =>
            {
                foreach (Action action in work.GetConsumingEnumerable())
                {
                    action();
                }
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        private static string FindRepo(string folder)
        {
            while (!Directory.Exists(Path.Combine(folder, "stubs", "lessons")))
            {
                folder = Path.GetDirectoryName(folder);
            }
            return folder;
        }

        // Runs action on the UI thread; each message box shown meanwhile is answered by answer (else
        // Cancel), each other dialog goes to dialog, and the message boxes' texts are returned.
        public static List<string> Run(Action action, Func<string, DialogResult> answer = null, Action<Form> dialog = null)
        {
            List<string> messages = new List<string>();
            Exception error = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            work.Add(() =>
            {
                // Each modal form is handled once; without this set, a dialog still open at the
                // next tick would be answered again.
                HashSet<Form> seen = new HashSet<Form>();
                // A WinForms timer still ticks on this thread while action is blocked in
                // ShowDialog or a message box, since the modal loop keeps pumping messages; that
                // is how dialogs opened by action get answered.
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    {
                        if (form.Modal && form.Visible && seen.Add(form))
                        {
                            // A modal form with a private msgbox_text field is taken for a message
                            // box; any other modal form goes to dialog, and is left alone if
                            // dialog is null.
                            FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                            string message = text == null ? null : (string) text.GetValue(form);
                            if (message != null)
                            {
                                messages.Add(message);
                                form.DialogResult = answer == null ? DialogResult.Cancel : answer(message);
                            }
                            else if (dialog != null)
                            {
                                dialog(form);
                            }
                        }
                    }
                };
                timer.Start();
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    // The exception is kept and rethrown on the test thread, so a failed Assert
                    // inside action fails the test instead of ending the UI thread.
                    error = e;
                }
                timer.Dispose();
                done.Set();
            });
            // A dialog nothing answers leaves action blocked, and after 90 seconds this assertion
            // fails.
            Assert.True(done.Wait(TimeSpan.FromSeconds(90)), "the UI thread did not finish");
            if (error != null)
            {
                // Handlers are invoked by reflection, so their exceptions arrive wrapped in
                // TargetInvocationException; unwrapping and Capture keep the inner exception's own
                // stack trace.
                ExceptionDispatchInfo.Capture(error is TargetInvocationException ? error.InnerException : error).Throw();
            }
            return messages;
        }

        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(target, args);
        }

        public static void Click(object target, string handler)
        {
            // The target itself is the sender and the event args are empty, as the click handlers
            // are called.
            Call(target, handler, target, EventArgs.Empty);
        }

        public static T Get<T>(object target, string field)
        {
            // Only non-public instance fields are searched; the cast throws if the field holds
            // another type.
            return (T) target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        public static Button FindButton(Control parent, string text)
        {
            foreach (Control control in parent.Controls)
            {
                // Depth-first by exact text: any control that is not a matching button is searched
                // into, and the first match in control order wins; null if none.
                Button found = control as Button != null && control.Text == text ? (Button) control : FindButton(control, text);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        // The proxy's address is an application setting; the test host reads no program config, so it is set here.
        public static void UseService(string url)
        {
            Type settings = typeof(frmHome4English).Assembly.GetType("Home4English.Properties.Settings");
            ApplicationSettingsBase instance = (ApplicationSettingsBase) settings.GetProperty("Default").GetValue(null);
            instance["Home4English_vn_com_ralrenor_www_WeeklyLesson"] = url;
        }

        public static void SetBackUpFolder(string folder)
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // Removing first makes the key hold exactly folder rather than adding to an existing
            // entry.
            config.AppSettings.Settings.Remove("BackUpH4E");
            config.AppSettings.Settings.Add("BackUpH4E", folder);
            config.Save(ConfigurationSaveMode.Modified);
            // RefreshSection drops the cached appSettings, so the next read by a test or the
            // program sees the saved value.
            ConfigurationManager.RefreshSection("appSettings");
        }

        public static string NewFolder(string name)
        {
            // The same name gives the same folder, so an earlier test's files there are wiped and
            // each test starts with an empty folder.
            string folder = Path.Combine(Path.GetTempPath(), "h4e-tests", name);
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
            Directory.CreateDirectory(folder);
            return folder;
        }

        // The program's temp folder holds the lessons as DownloadJob leaves them: the sample lesson's XML.
        public static string PutLesson(string sample, string name, DateTime onlineDate)
        {
            Directory.CreateDirectory(TempFolder);
            string xml = File.ReadAllText(Path.Combine(RepoFolder, "stubs", "lessons", sample + ".xml"));
            // Every online_date becomes onlineDate in the sortable s format, yyyy-MM-ddTHH:mm:ss,
            // which is how tests control a lesson's age.
            xml = Regex.Replace(xml, "<online_date>[^<]*</online_date>", "<online_date>" + onlineDate.ToString("s") + "</online_date>");
            // name may differ from sample, so one sample serves as a lesson of another name; an
            // existing file of that name is overwritten.
            string path = Path.Combine(TempFolder, name + ".h4e");
            File.WriteAllText(path, xml);
            return path;
        }

        public static void ClearLessons()
        {
            if (Directory.Exists(TempFolder))
            {
                Directory.Delete(TempFolder, true);
            }
        }

        // The main window as the program starts it, with the lesson service at hand and a recent update.
        public static frmHome4English OpenMainWindow()
        {
            UseService(MainService);
            // A fresh update time keeps the start from asking for an update, as the start test
            // shows it does for a three-day-old one.
            SetLastUpdate(DateTime.Now);
            frmHome4English form = new frmHome4English();
            form.Show();
            return form;
        }

        // What the learner sees in one of the form's browsers.
        public static string Page(frmHome4English form, string browser = "wb")
        {
            return Get<WebBrowser>(form, browser).DocumentText;
        }

        public static string Resource(string name)
        {
            return (string) typeof(frmHome4English).Assembly.GetType("Home4English.Properties.Resources").GetProperty(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        public static void SetLastUpdate(DateTime time)
        {
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE\\Global Education\\Home4English 1.0.3");
            // Written with the current culture's ToString and read back in UpdateTests by
            // Convert.ToDateTime in the same culture; fractions of a second are lost.
            key.SetValue("lastupdate", time.ToString());
            key.Close();
        }
    }

    // A lesson service stand-in of the test's own, on its own port.
    internal sealed class LessonService : IDisposable
    {
        private readonly Process process;
        public readonly string Url;
        public readonly string Packages;

        public LessonService(int port, string version = "1.0.3", string lessons = null)
        {
            this.Url = "http://localhost:" + port + "/WeeklyLesson.asmx";
            this.Packages = Ui.NewFolder("packages-" + port);
            string exe = Path.Combine(Ui.RepoFolder, "stubs", "LessonServer", "bin", "Debug", "net48", "LessonServer.exe");
            // The server runs under mono with every argument quoted; lessons defaults to the
            // repository's sample lessons, and packages go to a fresh folder named after the port.
            this.process = Process.Start(new ProcessStartInfo("mono", string.Join(" ", new[] { exe, "--url", this.Url, "--lessons", lessons ?? Path.Combine(Ui.RepoFolder, "stubs", "lessons"), "--packages", this.Packages, "--version", version }.Select(a => "\"" + a + "\""))) { UseShellExecute = false });
            Stopwatch watch = Stopwatch.StartNew();
            // Polls every 100 ms until a TCP connection succeeds; if none does within 30 seconds
            // the constructor simply returns.
            while (watch.Elapsed < TimeSpan.FromSeconds(30))
            {
                try
                {
                    new TcpClient("localhost", port).Close();
                    return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
        }

        public void Dispose()
        {
            // Returning early lets Dispose run twice, as when a test stops the server inside its
            // using block.
            if (this.process.HasExited)
            {
                return;
            }
            this.process.Kill();
            this.process.WaitForExit();
        }
    }
}
