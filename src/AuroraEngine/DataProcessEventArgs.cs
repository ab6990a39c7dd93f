/*
 * Carries one decoded message; TrimPrefix removes a leading prefix in place and reports whether it
 * was present.
 */
using System;

namespace AuroraEngine
{
    public class DataProcessEventArgs : EventArgs
    {
        public string IncomingData { get; set; }

        public DataProcessEventArgs(string incomingData)
        {
            this.IncomingData = incomingData;
        }

        public bool TrimPrefix(string prefix)
        {
            if (this.IncomingData.StartsWith(prefix))
            {
                this.IncomingData = this.IncomingData.Substring(prefix.Length);
                return true;
            }
            else
                return false;
        }
    }

}
