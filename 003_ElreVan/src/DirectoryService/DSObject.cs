using System.Runtime.CompilerServices;
using ElreVan.Utilities;

namespace ElreVan.DirectoryService
{
    /// <summary>
    /// A directory object picked in <see cref="DSObjectPicker"/>: its name and its LDAP path.
    /// </summary>
    public class DSObject
    {
        /// <summary>
        /// Makes the object picked from one search result.
        /// </summary>
        /// <param name="name">The object's name, shown in the picker's list.</param>
        /// <param name="adsPath">The object's LDAP path, as the search returned it.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DSObject(string name, string adsPath)
        {
            Tracer.LogEntrace(name, adsPath);
            Name = name;
            ADsPath = adsPath;
            Tracer.LogExit();
        }

        /// <summary>The object's name.</summary>
        public string Name { get; private set; }

        /// <summary>The object's LDAP path (LDAP://server/DN), to bind a DirectoryEntry to.</summary>
        public string ADsPath { get; private set; }
    }
}
