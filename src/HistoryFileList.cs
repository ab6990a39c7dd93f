/*
 * Holds the one static list of history records shared by HistoryFile.
 */
using System.Collections.Generic;

namespace ZalleDor
{
    public class HistoryFileList
    {
        public static List<HistoryFileVariables> HFList = new List<HistoryFileVariables>();
    }
}
