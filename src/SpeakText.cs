using System.Speech.Synthesis;
using System.Threading;

namespace ZalleDor
{
    class SpeakText
    {
        public void Speak(string t, bool synchronously)
        {
            if (synchronously)
                SpeakSynchronously(t);
            else
                SpeakASynchronously(t);
        }

        public void SpeakSynchronously(string t)
        {
            var promptBuilder = new PromptBuilder();

            var synthesizer = new SpeechSynthesizer();
            try
            {
                synthesizer.SelectVoiceByHints(VoiceGender.Female, VoiceAge.Adult);
                synthesizer.Rate = 0;
                promptBuilder.ClearContent();
                promptBuilder.AppendText(t);
                synthesizer.Speak(promptBuilder);
            }
            catch
            {
            }
            finally
            {
                synthesizer.Dispose();
            }
        }

        public void SpeakASynchronously(string t)
        {
            new Thread(() =>
            {
                SpeakSynchronously(t);
            }).Start();
        }
    }
}
