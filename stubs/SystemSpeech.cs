// Stand-in for System.Speech (Windows speech synthesis), which Mono doesn't have. Compiled into the program, it
// wins over the reference assembly; the members are those SpeakText uses. It speaks through espeak-ng into
// ALSA's default device (aplay, alsa-utils).
using System.Diagnostics;
using System.Text;

namespace System.Speech.Synthesis
{
    public enum VoiceGender
    {
        NotSet,
        Male,
        Female,
        Neutral
    }

    public enum VoiceAge
    {
        NotSet = 0,
        Child = 10,
        Teen = 15,
        Adult = 30,
        Senior = 65
    }

    public class PromptBuilder
    {
        internal readonly StringBuilder Text = new StringBuilder();

        public void ClearContent()
        {
            Text.Clear();
        }

        public void AppendText(string textToSpeak)
        {
            Text.Append(textToSpeak).Append(' ');
        }
    }

    public class SpeechSynthesizer : IDisposable
    {
        private string voice = "en";

        /// <summary>
        /// -10 (slowest) to 10 (fastest); 0 is espeak-ng's normal 175 words a minute.
        /// </summary>
        public int Rate { get; set; }

        public void SelectVoiceByHints(VoiceGender gender, VoiceAge age)
        {
            voice = gender == VoiceGender.Female ? "en+f3" : age == VoiceAge.Senior ? "en+m7" : "en";
        }

        public void Speak(PromptBuilder promptBuilder)
        {
            ProcessStartInfo psi = new ProcessStartInfo("espeak-ng", "--stdin --stdout -v " + voice + " -s " + (175 + Rate * 15))
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            using (Process espeak = Process.Start(psi))
            using (Process aplay = Process.Start(new ProcessStartInfo("aplay", "-q") { UseShellExecute = false, RedirectStandardInput = true }))
            {
                espeak.StandardInput.Write(promptBuilder.Text.ToString());
                espeak.StandardInput.Close();
                espeak.StandardOutput.BaseStream.CopyTo(aplay.StandardInput.BaseStream);
                aplay.StandardInput.Close();
                espeak.WaitForExit();
                aplay.WaitForExit();
            }
        }

        public void Dispose()
        {
        }
    }
}
