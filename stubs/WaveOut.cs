// Stand-in for NAudio's WaveOut, which plays through winmm.dll (Windows only; under Mono it throws, and its
// finalizer ends the process at exit). Compiled into the program, it wins over NAudio's type; the members are
// those PhoneWaves calls. It plays the provider's samples through ALSA with aplay (alsa-utils): the default
// device for DeviceNumber -1, card N otherwise. PlaybackStopped comes when the sound is over, and no sooner than
// the samples last (an ALSA file/null device takes them at once).
using System;
using System.Diagnostics;
using System.Threading;

namespace NAudio.Wave
{
    public class WaveOut
    {
        public event EventHandler<StoppedEventArgs> PlaybackStopped;
        public int DeviceNumber { get; set; } = -1;
        public PlaybackState PlaybackState { get; private set; } = PlaybackState.Stopped;
        private readonly SynchronizationContext context = SynchronizationContext.Current;
        private IWaveProvider provider;
        private Process aplay;

        public void Init(IWaveProvider waveProvider)
        {
            WaveFormat f = waveProvider.WaveFormat;
            if (f.Encoding != WaveFormatEncoding.Pcm && f.Encoding != WaveFormatEncoding.IeeeFloat)
            {
                throw new ArgumentException("Unsupported wave format " + f.Encoding);
            }
            provider = waveProvider;
        }

        public void Play()
        {
            if (PlaybackState == PlaybackState.Playing)
            {
                return;
            }
            WaveFormat f = provider.WaveFormat;
            string format = f.Encoding == WaveFormatEncoding.IeeeFloat ? "FLOAT_LE" : f.BitsPerSample == 8 ? "U8" : f.BitsPerSample == 24 ? "S24_3LE" : "S" + f.BitsPerSample + "_LE";
            ProcessStartInfo psi = new ProcessStartInfo("aplay", "-q -t raw -f " + format + " -r " + f.SampleRate + " -c " + f.Channels + (DeviceNumber >= 0 ? " -D plughw:" + DeviceNumber : ""))
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardError = true
            };
            Process p = Process.Start(psi);
            aplay = p;
            PlaybackState = PlaybackState.Playing;
            new Thread(() => Feed(p)) { IsBackground = true }.Start();
        }

        private void Feed(Process p)
        {
            Exception error = null;
            Stopwatch sw = Stopwatch.StartNew();
            long bytes = 0;
            try
            {
                byte[] buffer = new byte[provider.WaveFormat.AverageBytesPerSecond / 10 + 8];
                int n;
                while (aplay == p && (n = provider.Read(buffer, 0, buffer.Length)) > 0)
                {
                    p.StandardInput.BaseStream.Write(buffer, 0, n);
                    bytes += n;
                }
                p.StandardInput.Close();
                string err = p.StandardError.ReadToEnd();
                p.WaitForExit();
                if (aplay == p && p.ExitCode != 0)
                {
                    error = new Exception("aplay: " + err.Trim());
                }
                long duration = bytes * 1000 / provider.WaveFormat.AverageBytesPerSecond;
                while (aplay == p && sw.ElapsedMilliseconds < duration)
                {
                    Thread.Sleep(5);
                }
            }
            catch (Exception e)
            {
                error = aplay == p ? e : null;
            }
            if (aplay != p)
            {
                return;
            }
            aplay = null;
            PlaybackState = PlaybackState.Stopped;
            Stopped(error);
        }

        public void Stop()
        {
            Process p = aplay;
            if (p == null)
            {
                return;
            }
            aplay = null;
            PlaybackState = PlaybackState.Stopped;
            try
            {
                p.Kill();
            }
            catch (InvalidOperationException)
            {
            }
            Stopped(null);
        }

        private void Stopped(Exception error)
        {
            StoppedEventArgs e = new StoppedEventArgs(error);
            if (context == null)
            {
                PlaybackStopped?.Invoke(this, e);
            }
            else
            {
                context.Post(delegate { PlaybackStopped?.Invoke(this, e); }, null);
            }
        }
    }
}
