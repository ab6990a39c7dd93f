/*
 * Pairs a submode name with the mode it belongs to.
 */
using System;

namespace ZalleDor
{
    public class VariablesSubModeToMode
    {
        public String SubMode;
        public String Mode;
    }
}
