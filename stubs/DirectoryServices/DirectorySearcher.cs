// Stand-in for System.DirectoryServices.DirectorySearcher and its results (Windows ADSI):
// the members the program calls, as paged LDAP searches on the domain controller.
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using Novell.Directory.Ldap;

namespace System.DirectoryServices
{
    public enum SearchScope { Base = 0, OneLevel = 1, Subtree = 2 }

    /// <summary>An LDAP search below a root entry (default: the current domain's root, serverless).</summary>
    public class DirectorySearcher : Component
    {
        private readonly StringCollection propertiesToLoad = new StringCollection();

        public DirectorySearcher() : this(null, null, null, SearchScope.Subtree) { }

        public DirectorySearcher(DirectoryEntry searchRoot) : this(searchRoot, null, null, SearchScope.Subtree) { }

        public DirectorySearcher(DirectoryEntry searchRoot, string filter) : this(searchRoot, filter, null, SearchScope.Subtree) { }

        public DirectorySearcher(DirectoryEntry searchRoot, string filter, string[] propertiesToLoad) : this(searchRoot, filter, propertiesToLoad, SearchScope.Subtree) { }

        public DirectorySearcher(DirectoryEntry searchRoot, string filter, string[] propertiesToLoad, SearchScope scope)
        {
            SearchRoot = searchRoot;
            Filter = filter ?? "(objectClass=*)";
            if (propertiesToLoad != null) this.propertiesToLoad.AddRange(propertiesToLoad);
            SearchScope = scope;
        }

        public DirectoryEntry SearchRoot { get; set; }

        public string Filter { get; set; }

        public StringCollection PropertiesToLoad { get { return propertiesToLoad; } }

        public SearchScope SearchScope { get; set; }

        /// <summary>Results per page; the search always pages (the server's own maximum applies).</summary>
        public int PageSize { get; set; }

        public bool PropertyNamesOnly { get; set; }

        public SearchResultCollection FindAll()
        {
            return new SearchResultCollection(Run(0));
        }

        /// <summary>The first result, or null.</summary>
        public SearchResult FindOne()
        {
            List<SearchResult> r = Run(1);
            return r.Count == 0 ? null : r[0];
        }

        private List<SearchResult> Run(int limit)
        {
            DirectoryEntry root = SearchRoot ?? new DirectoryEntry(AdsPath.Make(null, LdapSession.Get(null, null, null).RootDse["defaultNamingContext"]));
            var attrs = new List<string>();
            foreach (string p in propertiesToLoad)
                if (!p.Equals("adspath", StringComparison.OrdinalIgnoreCase)) attrs.Add(p);
            if (attrs.Count == 0) attrs.Add("*");
            LdapSession session = root.Session;
            List<LdapEntry> entries = session.Search(root.DistinguishedName, (int)SearchScope, Filter, attrs.ToArray(), PropertyNamesOnly,
                limit > 0 && (PageSize <= 0 || limit < PageSize) ? limit : PageSize, limit);
            var results = new List<SearchResult>();
            foreach (LdapEntry e in entries)
            {
                if (limit > 0 && results.Count >= limit) break;
                results.Add(new SearchResult(root, session, e));
            }
            return results;
        }
    }

    /// <summary>One found object: its ADsPath and the returned attributes.</summary>
    public class SearchResult
    {
        private readonly DirectoryEntry root;

        internal SearchResult(DirectoryEntry root, LdapSession session, LdapEntry e)
        {
            this.root = root;
            Path = AdsPath.Make(root.Server, e.DN);
            Properties = new ResultPropertyCollection();
            foreach (LdapAttribute a in e.getAttributeSet())
                Properties.Add(a.Name, session.Convert(a));
            Properties.Add("adspath", new object[] { Path });
        }

        /// <summary>LDAP://[server/]DN, the server part taken from the search root's path.</summary>
        public string Path { get; private set; }

        public ResultPropertyCollection Properties { get; private set; }

        public DirectoryEntry GetDirectoryEntry()
        {
            return new DirectoryEntry(Path, root.Username, root.Password);
        }
    }

    /// <summary>The results of FindAll.</summary>
    public class SearchResultCollection : IEnumerable, IDisposable
    {
        private readonly List<SearchResult> results;

        internal SearchResultCollection(List<SearchResult> results) { this.results = results; }

        public int Count { get { return results.Count; } }

        public IEnumerator GetEnumerator() { return results.GetEnumerator(); }

        /// <summary>
        /// Dispose does nothing in this stub, unlike the real SearchResultCollection, whose Dispose
        /// frees the native ADSI search handle behind the results.
        /// </summary>
        public void Dispose() { }
    }

    /// <summary>A search result's attributes by lower-cased name (as returned, e.g. "member;range=0-*"); lookups are case-insensitive.</summary>
    public class ResultPropertyCollection : DictionaryBase
    {
        internal ResultPropertyCollection() { }

        /// <summary>The values of an attribute; an empty collection when the result has none.</summary>
        public ResultPropertyValueCollection this[string name]
        {
            get
            {
                var v = (ResultPropertyValueCollection)Dictionary[name.ToLowerInvariant()];
                return v ?? new ResultPropertyValueCollection(new object[0]);
            }
        }

        public ICollection PropertyNames { get { return Dictionary.Keys; } }

        public bool Contains(string propertyName) { return Dictionary.Contains(propertyName.ToLowerInvariant()); }

        internal void Add(string name, object[] values)
        {
            Dictionary[name.ToLowerInvariant()] = new ResultPropertyValueCollection(values);
        }
    }

    /// <summary>The values of one attribute of a search result.</summary>
    public class ResultPropertyValueCollection : ReadOnlyCollectionBase
    {
        internal ResultPropertyValueCollection(object[] values) { InnerList.AddRange(values); }

        public object this[int index] { get { return InnerList[index]; } }
    }
}
