/*
 * Holds the shared table rows that CountryToMasterPrefix loads and searches.
 */
using System.Collections.Generic;

namespace ZalleDor
{
    public class CountrytoMasterPrefixList
    {
        public static List<VariablesCountryToMasterPrefix> CountryToMasterPrefixlist = new List<VariablesCountryToMasterPrefix>();
    }
}
