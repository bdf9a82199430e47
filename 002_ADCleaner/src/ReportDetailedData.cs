#region Using

using System;
using ElreVan.Utilities;

#endregion

namespace ADCleaner
{
    /// <summary>
    /// Generic class to hold the detailed data
    /// </summary>
    public class ReportDetailedData
    {
        /// <summary>
        /// The object which contains the detailed data.
        /// </summary>
        public Object data;

        /// <summary>
        /// Describes the report that data belongs to; null until set.
        /// </summary>
        public string reportDescription;
    }
}
