// Stand-in for the LORREVEX framework's tools, which can't be had.
using System;

namespace LORREVEX.Framework.Tools
{
    public static class NumTools
    {
        /// <summary>True when name is one of the member names of enumType.</summary>
        public static bool EnumContains(string name, Type enumType)
        {
            return Array.IndexOf(Enum.GetNames(enumType), name) >= 0;
        }
    }
}
