/*
 * Holds one shared static list of submode-to-mode pairs for the program.
 */
using System.Collections.Generic;

namespace ZalleDor
{
    public class SubModetoModeList
    {
        public static List<VariablesSubModeToMode> SubModeToModelist = new List<VariablesSubModeToMode>();
    }
}
