/*
 * One history record per call: the call, the date text that decides which values are newer, and
 * exchange fields kept in the file's column order.
 */
namespace ZalleDor
{
    public class HistoryFileVariables
    {
        public string Call;
        public string DateQSO;
        public string fldPrecedence;
        public string fldCheck;
        public string fldSection;
        public string fldClass;
        public string fldClassWFD;
        public string fldSpcNum;
        public string fldName;
        public string fldState;
        public string fldCounty;
        public string fldGrid;
        public string fld1010;
        public string fldCWOps;
        /// <summary>
        /// Written and read as the file's Pwr column.
        /// </summary>
        public string fldPower;
        public string fldFut3;
        public string fldFut4;
        public string fldFut5;
        public string fldFut6;
        public string fldFut7;
    }
}
