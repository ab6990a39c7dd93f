using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace ZalleDor.Tests
{
    /// <summary>
    /// Starts the program once, as its Main does, on its own UI thread with a new HOME, and closes it at the end.
    /// Tests run their steps on that thread through Run.
    /// </summary>
    public sealed class AppFixture : IDisposable
    {
        public readonly string Home = Path.Combine(Path.GetTempPath(), "zalledor-test-" + Guid.NewGuid().ToString("N"));
        public Form1 Main;
        public bool Closed;
        private readonly Thread ui;

        public AppFixture()
        {
            Directory.CreateDirectory(Home);
            Environment.SetEnvironmentVariable("HOME", Home);
            // The test host's base directory has no trailing separator; the program's AppPath expects one.
            AppDomainSetup setup = (AppDomainSetup)typeof(AppDomain).GetMethod("getSetup", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(AppDomain.CurrentDomain, null);
            setup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/";
            ui = new Thread(() =>
            {
                typeof(Form1).Assembly.EntryPoint.Invoke(null, null);
                Closed = true;
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            DateTime until = DateTime.Now.AddSeconds(60);
            while (Main == null && DateTime.Now < until)
            {
                Thread.Sleep(200);
                foreach (Form f in Application.OpenForms)
                {
                    if (f is Form1 m && m.IsHandleCreated && m.Visible)
                    {
                        Main = m;
                    }
                }
            }
            Assert.NotNull(Main);
            // Mono keeps no creator thread for a form run off the process's first thread, so Invoke on it would run
            // on the caller's thread: give it the thread that runs its message loop.
            typeof(Control).GetField("creator_thread", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(Main, ui);
            // The first start asks whether to join the scoreboard: answer it as a user closing the box.
            Thread.Sleep(1000);
            CloseMessageBoxes();
        }

        /// <summary>
        /// Closes the message boxes the program has open, as a user pressing their close button would.
        /// </summary>
        public void CloseMessageBoxes()
        {
            Run(() =>
            {
                foreach (Form f in new System.Collections.ArrayList(Application.OpenForms))
                {
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        f.Close();
                    }
                }
            });
        }

        public string SettingsFolder
        {
            get { return MainWorker.userPathSettings.Replace("\\", "/"); }
        }

        public void Run(Action a)
        {
            Exception ex = null;
            // Mono leaves the form's own creating thread unset, so the form's Invoke would run on the caller's
            // thread; a control of the form marshals to the UI thread.
            Main.Controls["txtEntryCall"].Invoke((MethodInvoker)delegate
            {
                try
                {
                    a();
                }
                catch (Exception e)
                {
                    ex = e;
                }
            });
            if (ex != null)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// A TCP port free on 127.0.0.1 now.
        /// </summary>
        public static int FreePort()
        {
            System.Net.Sockets.TcpListener l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            l.Start();
            int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>
        /// Waits until done answers true (an exception counts as not yet), at most the given seconds.
        /// </summary>
        public static bool WaitFor(Func<bool> done, int seconds = 20)
        {
            DateTime until = DateTime.Now.AddSeconds(seconds);
            while (DateTime.Now < until)
            {
                try
                {
                    if (done())
                    {
                        return true;
                    }
                }
                catch (Exception)
                {
                }
                Thread.Sleep(100);
            }
            return false;
        }

        /// <summary>
        /// Presses a button of the message box the program has open, waiting for it to appear.
        /// </summary>
        public void AnswerMessageBox(string buttonText)
        {
            DateTime until = DateTime.Now.AddSeconds(10);
            bool done = false;
            while (!done && DateTime.Now < until)
            {
                Thread.Sleep(100);
                Run(() =>
                {
                    foreach (Form f in new System.Collections.ArrayList(Application.OpenForms))
                    {
                        if (f.GetType().Name == "MessageBoxForm")
                        {
                            foreach (Control c in f.Controls)
                            {
                                if (c is Button b && b.Text.Replace("&", "") == buttonText)
                                {
                                    b.PerformClick();
                                    done = true;
                                }
                            }
                        }
                    }
                });
            }
            Assert.True(done, "no message box with a " + buttonText + " button");
        }

        /// <summary>
        /// A control of the main window, by name.
        /// </summary>
        public T Control<T>(string name) where T : Control
        {
            return (T)Main.Controls[name];
        }

        /// <summary>
        /// Calls a non-public handler of the main window, as its control event would.
        /// </summary>
        public void Handler(string name)
        {
            typeof(Form1).GetMethod(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(Main, new object[] { null, EventArgs.Empty });
        }

        public void CloseProgram()
        {
            if (!Closed)
            {
                Main.Controls["txtEntryCall"].BeginInvoke((MethodInvoker)delegate { Main.Close(); });
                ui.Join(30000);
            }
        }

        public void Dispose()
        {
            CloseProgram();
        }
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }
}
