using System;
using System.Collections.Generic;

namespace ElreVan.Collections.Generic
{
    /// <summary>
    /// Compares strings such as attribute names without regard to case, as the directory does.
    /// </summary>
    public class ElreVanIEqualityStringComparer : IEqualityComparer<string>
    {
        public bool Equals(string x, string y)
        {
            return string.Equals(x, y, StringComparison.OrdinalIgnoreCase);
        }

        public int GetHashCode(string obj)
        {
            return obj == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(obj);
        }
    }
}
