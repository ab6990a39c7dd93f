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
            // Mono's Invoke runs the step on the calling thread while the form has no creator thread recorded (a box open in its Load); BeginInvoke always posts to the UI thread.
            Main.EndInvoke(Main.BeginInvoke((MethodInvoker)delegate
            {
                try
                {
                    a();
                }
                catch (Exception e)
                {
                    ex = e;
                }
            }));
            if (ex != null)
            {
                throw new Exception(ex.Message, ex);
            }
        }

        public void CloseProgram()
        {
            if (!Closed)
            {
                Main.BeginInvoke((MethodInvoker)delegate { Main.Close(); });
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
