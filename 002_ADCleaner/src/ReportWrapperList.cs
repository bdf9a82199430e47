using System.Collections.Generic;
using System.Runtime.CompilerServices;
using ElreVan.Utilities;

namespace ADCleaner
{
    /// <summary>
    /// The objects of one report as ReportDataProcesser reads them by reflection: the count
    /// TotalCountWithAlert and the indexed property SortableList, which gives the wrapper of row i.
    /// </summary>
    public class ReportWrapperList
    {
        private readonly List<TopWrapper> wrappers;

        /// <summary>
        /// Keeps the wrappers in the given order, which is the order of the grid rows.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ReportWrapperList(IEnumerable<TopWrapper> wrappers)
        {
            Tracer.LogEntrace();
            this.wrappers = new List<TopWrapper>(wrappers);
            Tracer.LogExit(this.wrappers.Count);
        }

        public int TotalCountWithAlert
        {
            get { return wrappers.Count; }
        }

        [IndexerName("SortableList")]
        public TopWrapper this[int index]
        {
            get { return wrappers[index]; }
        }
    }
}
