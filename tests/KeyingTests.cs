using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static ZalleDor.Tests.AppFixture;

namespace ZalleDor.Tests
{
    /// <summary>
    /// CW keying, the Winkeyer, the phone voice keyer and speech, through Form1's keys. The keying and PTT lines run on a
    /// socat pty pair; the test host runs with stubs/ptyshim.so preloaded, which logs each line change to $PTYSHIM_LOG.
    /// Sound goes to an ALSA file device that captures it.
    /// </summary>
    [Collection("app")]
    public class KeyingTests : IDisposable
    {
        private readonly AppFixture app;
        private readonly string dir = Path.Combine(Path.GetTempPath(), "zalledor-keying-" + Guid.NewGuid().ToString("N"));
        private readonly List<Process> started = new List<Process>();

        public KeyingTests(AppFixture app)
        {
            this.app = app;
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("PTYSHIM_LOG", Path.Combine(dir, "lines.log"));
            File.WriteAllText(Path.Combine(dir, "asound.conf"), "pcm.!default { type file; slave.pcm \"null\"; file \"" + Path.Combine(dir, "sound.wav") + "\"; format \"wav\" }\n");
            Environment.SetEnvironmentVariable("ALSA_CONFIG_PATH", "/usr/share/alsa/alsa.conf:" + Path.Combine(dir, "asound.conf"));
        }

        public void Dispose()
        {
            app.Run(() =>
            {
                CW.ClosePort();
                Winkey.CloseWinkey();
                PhoneWaves.ClosePort();
                CW.KeyingOption = 0;
                PhoneWaves.KeyWhilePlaying = 0;
                Variables.currentMode = "CW";
                Variables.VoiceNavigationEnabled = 0;
                Variables.ModeForThisContest = "";
                app.Main.ClearLocalAllEntryTextBoxes();
            });
            foreach (Process p in started)
            {
                if (!p.HasExited)
                {
                    p.Kill();
                }
                p.WaitForExit(5000);
            }
            Directory.Delete(dir, true);
        }

        private void Start(string file, string args)
        {
            started.Add(Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false }));
        }

        /// <summary>
        /// A socat pty pair: the program opens the near end, the far end is returned.
        /// </summary>
        private string PtyPair(out string near)
        {
            string pty = near = Path.Combine(dir, "near");
            string far = Path.Combine(dir, "far");
            Start("socat", "pty,raw,echo=0,link=" + near + " pty,raw,echo=0,link=" + far);
            Assert.True(WaitFor(() => File.Exists(pty) && File.Exists(far), 5));
            return far;
        }

        private void PressKey(Keys key)
        {
            app.Run(() => typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(app.Main, new object[] { new KeyEventArgs(key) }));
        }

        private void SetBox(string name, string text)
        {
            app.Run(() => app.Main.Controls[name].Text = text);
        }

        /// <summary>
        /// The line's changes from the shim's log: (time in ms, keyed).
        /// </summary>
        private List<Tuple<double, bool>> Line(string name)
        {
            List<Tuple<double, bool>> changes = new List<Tuple<double, bool>>();
            string path = Path.Combine(dir, "lines.log");
            foreach (string l in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
            {
                string[] f = l.Split(' ');
                bool on = f.Contains(name + "=1");
                if (changes.Count == 0 ? on : changes[changes.Count - 1].Item2 != on)
                {
                    changes.Add(Tuple.Create(double.Parse(f[0], System.Globalization.CultureInfo.InvariantCulture), on));
                }
            }
            return changes;
        }

        /// <summary>
        /// Reads Morse back from the keyed line: the shortest mark is one unit; a gap of 2 units or more ends a
        /// character, of 5 or more a word.
        /// </summary>
        private static string DecodeMorse(List<Tuple<double, bool>> changes, out double unit)
        {
            const string tree = "**ETIANMSURWDKGOHVF*L*PJBXCYZQ**54*3***2*******16*******7***8*90";
            double u = double.MaxValue;
            for (int i = 0; i + 1 < changes.Count; i += 2)
            {
                u = Math.Min(u, changes[i + 1].Item1 - changes[i].Item1);
            }
            string text = "";
            int node = 1;
            for (int i = 0; i + 1 < changes.Count; i++)
            {
                double units = (changes[i + 1].Item1 - changes[i].Item1) / u;
                if (changes[i].Item2)
                {
                    node = node * 2 + (units >= 2 ? 1 : 0);
                }
                else if (units >= 2)
                {
                    text += tree[node] + (units >= 5 ? " " : "");
                    node = 1;
                }
            }
            unit = u;
            return node > 1 ? text + tree[node] : text;
        }

        [Fact]
        public void CwFKeyKeysTheRtsLineAtTheSetSpeed()
        {
            PtyPair(out string port);
            app.Run(() =>
            {
                Variables.currentMode = "CW";
                CW.comPortName = port;
                CW.KeyingOption = 1;
                CW.timerOption = 1;
                CW.WordsPerMinute = 30;
                CW.F2String = "* ND";
            });
            SetBox("txtEntryRSTS", "579");
            PressKey(Keys.F2);

            List<Tuple<double, bool>> rts = Line("RTS");
            Assert.True(DecodeMorse(rts, out double unit) == "579 ND", string.Join(" ", rts.Select(c => c.Item1 - rts[0].Item1)));
            Assert.InRange(unit, 36, 44);
        }

        [Fact]
        public void WinkeyerSendsTheMessageAndTheBangLogsTheContact()
        {
            string far = PtyPair(out string port);
            string sent = Path.Combine(dir, "winkeyer.log");
            Start("python3", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/winkeyer.py") + " " + far + " " + sent + " 40");
            app.Run(() =>
            {
                Variables.currentMode = "CW";
                Variables.ModeForThisContest = "CW";
                CW.comPortName = port;
                CW.KeyingOption = 3;
                CW.F1String = "TEST $ !";
                Winkey.WK_X1mode = 0;
            });
            SetBox("txtEntryCall", "K0WK");
            PressKey(Keys.F1);

            Assert.True(WaitFor(() => File.Exists(sent) && File.ReadAllText(sent) == "TEST K0WK ", 10));
            Assert.True(WaitFor(() => QSOList.QSOlist.ToArray().Any(q => q.fldCall == "K0WK"), 5));
            // The stand-in answers version 23, so the keyer's defaults keep the X1 mode as it was.
            Assert.Equal(0, Winkey.WK_X1mode);
        }

        [Fact]
        public void WinkeyerMessageSentTwiceEndsOnce()
        {
            string far = PtyPair(out string port);
            string sent = Path.Combine(dir, "winkeyer.log");
            Start("python3", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/winkeyer.py") + " " + far + " " + sent + " 40");
            int ends = 0;
            Winkey.SendingWKComplete count = delegate { Interlocked.Increment(ref ends); };
            Winkey.CompletedWKSending += count;
            try
            {
                app.Run(() =>
                {
                    Variables.currentMode = "CW";
                    CW.comPortName = port;
                    CW.KeyingOption = 3;
                    CW.F1String = "TEST";
                });
                // The second press comes while the first message is still sending.
                app.Run(() =>
                {
                    MethodInfo keyDown = typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance);
                    keyDown.Invoke(app.Main, new object[] { new KeyEventArgs(Keys.F1) });
                    keyDown.Invoke(app.Main, new object[] { new KeyEventArgs(Keys.F1) });
                });

                Assert.True(WaitFor(() => File.Exists(sent) && File.ReadAllText(sent) == "TESTTEST" && ends > 0, 10));
                Thread.Sleep(500);
                int after = ends;
                Thread.Sleep(500);
                Assert.Equal(after, ends);
            }
            finally
            {
                Winkey.CompletedWKSending -= count;
            }
        }

        [Fact]
        public void PhoneF1PlaysItsWaveFileWithPttKeyed()
        {
            PtyPair(out string port);
            string wave = Path.Combine(dir, "cq.wav");
            Process.Start("espeak-ng", "-w " + wave + " \"CQ contest\"").WaitForExit();
            long waveBytes = new FileInfo(wave).Length - 44;
            app.Run(() =>
            {
                Variables.currentMode = "PH";
                PhoneWaves.comPortName = port;
                PhoneWaves.KeyWhilePlaying = 1;
                PhoneWaves.RepeatDelay = 0;
                PhoneWaves.F1String = wave;
            });
            PressKey(Keys.F1);

            Assert.True(WaitFor(() => Line("RTS").Count == 2, 10));
            List<Tuple<double, bool>> ptt = Line("RTS");
            Assert.True(ptt[1].Item1 - ptt[0].Item1 >= waveBytes * 1000 / 2 / 22050 - 50);
            // AudioFileReader hands the samples on as 32-bit floats: twice the 16-bit file's bytes.
            Assert.InRange(new FileInfo(Path.Combine(dir, "sound.wav")).Length - 44, waveBytes * 2, waveBytes * 2 + 32768);
        }

        [Fact]
        public void CallTabIsSpokenWithVoiceNavigationOn()
        {
            string sound = Path.Combine(dir, "sound.wav");
            app.Run(() => Variables.VoiceNavigationEnabled = 1);
            SetBox("txtEntryCall", "W1AW");
            app.Run(() => app.Main.txtEntryCall_Leave(null, null));

            Assert.True(WaitFor(() => File.Exists(sound) && new FileInfo(sound).Length > 22050, 10));
        }
    }
}
