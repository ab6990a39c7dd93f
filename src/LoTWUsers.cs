using System.Windows.Forms;

namespace ZalleDor
{
    /// <summary>
    /// Logbook-user check kept as a stub for callers.
    /// </summary>
    public static class LoTWUsers
    {
        public static bool CheckIfInList(string call)
        {
            // Every callsign is reported as not in the list.
            return false;
        }
    }   // End of Public Class LoTWUsers





}
