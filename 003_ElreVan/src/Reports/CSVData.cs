/*
 * Holds CSV-style tabular data as column names plus rows, each row a string-keyed dictionary.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ElreVan.Reports
{
    public class CSVData
    {
        /// <summary>
        /// Nothing here checks that row keys match ColumnNames.
        /// </summary>
        Collection<Dictionary<string, string>> _Data;
        public Collection<Dictionary<string, string>> Data { get { return _Data; } set { _Data = value; } }

        Collection<string> _ColumnNames;
        public Collection<string> ColumnNames { get { return _ColumnNames; } set { _ColumnNames = value; } }

        /// <summary>
        /// Keeps the passed collections by reference without copying or null checks, so later
        /// changes to them show through this object.
        /// </summary>
        public CSVData(Collection<string> columnName, Collection<Dictionary<string, string>> data)
        {
            ColumnNames = columnName;
            Data = data;
        }
    }
}
