/*
 * Plain data holder pairing a band string with three integer totals.
 */
namespace ZalleDor
{
    public class VariablesQSOStatistics
    {
        public string fldBand;
    
        public int CWTot;
        public int DIGTot;
        public int PHTot;
    
    }
}
