/*
 * One row of the country to master prefix table: a country name and its prefix.
 */
namespace ZalleDor
{
    public class VariablesCountryToMasterPrefix
    {
        #region "Properities"
        public VariablesCountryToMasterPrefix() { }

        public string Country;
        public string PrefixMaster;
        #endregion

    }
}
