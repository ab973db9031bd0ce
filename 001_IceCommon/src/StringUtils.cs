/*
 * Tests whether one string contains another, ignoring case under current-culture rules.
 */
using System;

namespace Ice.Common
{
    public static class StringUtils
    {
        public static bool StringContains(this string toSearch, string toFind)
        {
            // A null or empty string on either side yields false.
            if (String.IsNullOrEmpty(toSearch) || String.IsNullOrEmpty(toFind))
            {
                return false;
            }
            return toSearch.IndexOf(toFind, StringComparison.CurrentCultureIgnoreCase) >= 0;
        }
    }
}
