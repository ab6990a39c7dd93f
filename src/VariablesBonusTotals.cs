/*
 * Groups five public string fields into one plain object with no behavior.
 */
namespace ZalleDor
{
    public class VariablesBonusTotals
    {
        public string fldCall;
        public string fldBand;
        public string fldMode;
        public string fldCountyR;
        public string fldCountyS;
    }
}
