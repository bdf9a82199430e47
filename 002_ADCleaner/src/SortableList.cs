/*
 * Adds the sorting hooks that data-bound controls call to a BindingList, using comparers built
 * from PropertyDescriptors. A single-column request through ApplySortCore is wrapped into a
 * one-entry description collection and passed to ApplySort. ApplySort builds a
 * PropertyComparerCollection, sorts a copy of the items and writes them back in order. That
 * collection chains one PropertyComparer per column, asking each in turn until one finds a
 * difference, and it is kept in the sorts field so the sort state properties can report the first
 * column and direction. Filtering is declared through IBindingListView but not supported.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;
using System.Linq;
using System.Runtime.CompilerServices;
using ElreVan.Utilities;

namespace ADCleaner
{
    public class SortableList<T> : BindingList<T>, IBindingListView
    {
        /// <summary>
        /// Null while unsorted and set only after a sort completes; RemoveSortCore clears it
        /// without reordering the items, so the list keeps its last sorted order.
        /// </summary>
        private PropertyComparerCollection<T> sorts;

        protected override bool IsSortedCore
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return sorts != null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void RemoveSortCore()
        {
            sorts = null;
        }

        protected override bool SupportsSortingCore
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
        }

        protected override ListSortDirection SortDirectionCore
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (sorts != null)
                {
                    return sorts.PrimaryDirection;
                }
                // With no sort applied, Ascending is reported so callers always get a defined
                // direction.
                return ListSortDirection.Ascending;
            }
        }

        protected override PropertyDescriptor SortPropertyCore
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (sorts != null)
                {
                    return sorts.PrimaryProperty;
                }
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            // Wraps the single column into the multi-column form so both sort paths share one
            // implementation.
            ListSortDescription[] descriptions = {
    new ListSortDescription(prop, direction) };
            ApplySort(new ListSortDescriptionCollection(
                descriptions));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ApplySort(ListSortDescriptionCollection sortCollection)
        {
            Tracer.LogEntrace(sortCollection.Count);

            // Events are switched off so that writing each item back through SetItem does not
            // raise one change notification per row. The finally block restores the previous
            // setting even if a comparer throws, and ResetBindings then sends one Reset so bound
            // controls redraw once.
            bool oldValue = RaiseListChangedEvents;
            RaiseListChangedEvents = false;

            try
            {
                PropertyComparerCollection<T> pcc = new
                  PropertyComparerCollection<T>(sortCollection);
                // Sorting runs on a copy of the items; List.Sort is not stable, so rows whose keys
                // all compare equal may change their relative order.
                List<T> list = new List<T>(this);
                list.Sort(pcc);
                int index = 0;

                foreach (T item in list)
                    this.SetItem(index++, item);
                // Assigned only after every item is written back, so a sort that throws leaves the
                // earlier sort state in place.
                sorts = pcc;
            }
            finally
            {
                RaiseListChangedEvents = oldValue;
                ResetBindings();
            }

            Tracer.LogExit();
        }

        string IBindingListView.Filter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                throw new NotSupportedException();
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                throw new NotSupportedException();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IBindingListView.RemoveFilter()
        {
            throw new NotSupportedException();
        }

        ListSortDescriptionCollection IBindingListView.SortDescriptions
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Returns null rather than an empty collection when no sort is active.
                return sorts != null ? sorts.Sorts : null;
            }
        }

        bool IBindingListView.SupportsAdvancedSorting
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
        }

        bool IBindingListView.SupportsFiltering
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return false;
            }
        }
    }

    public class PropertyComparerCollection<T> : IComparer<T>
    {
        private readonly ListSortDescriptionCollection sorts;
        private readonly PropertyComparer<T>[] comparers;

        public ListSortDescriptionCollection Sorts { get { return sorts; } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PropertyComparerCollection(ListSortDescriptionCollection sorts)
        {
            Tracer.LogEntrace(sorts.Count);

            if (sorts == null)
                throw new ArgumentNullException("sorts");

            this.sorts = sorts;
            List<PropertyComparer<T>> list = new List<PropertyComparer<T>>();

            // Order is kept: the first description becomes the primary key and later ones only
            // break ties.
            foreach (ListSortDescription item in sorts)
            {
                list.Add(new PropertyComparer<T>(
                  item.PropertyDescriptor,
                  item.SortDirection
                  == ListSortDirection.Descending));
            }

            comparers = list.ToArray();

            Tracer.LogExit();
        }

        /// <summary>
        /// Null when the description collection was empty, in which case Compare also returns 0 for
        /// every pair.
        /// </summary>
        public PropertyDescriptor PrimaryProperty
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (comparers.Length == 0)
                    return null;
                else
                    return comparers[0].Property;
            }
        }

        public ListSortDirection PrimaryDirection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (comparers.Length != 0)
                {
                    if (!comparers[0].Descending)
                        return ListSortDirection.Ascending;
                    else
                        return ListSortDirection.Descending;
                }
                else
                {
                    return ListSortDirection.Ascending;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        int IComparer<T>.Compare(T x, T y)
        {
            int result = 0;

            // Tries each key in order and stops at the first non-zero result; sorting by surname
            // then given name, two rows with the same surname fall through to the given-name
            // comparer, while different surnames decide at once.
            for (int i = 0; i < comparers.Length; i++)
            {
                result = comparers[i].Compare(x, y);

                if (result != 0)
                    break;
            }
            return result;
        }
    }

    public class PropertyComparer<T> : IComparer<T>
    {
        private readonly bool descending;
        private readonly PropertyDescriptor property;

        public bool Descending { get { return descending; } }
        public PropertyDescriptor Property { get { return property; } }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PropertyComparer(PropertyDescriptor property,
            bool descending)
        {
            if (property == null)
                throw new ArgumentNullException("property");
            this.descending = descending;
            this.property = property;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Compare(T x, T y)
        {
            // Values are read through the descriptor, so any property of T that the binding system
            // exposes can serve as a sort key.
            object xValue = property.GetValue(x);
            object yValue = property.GetValue(y);
            int result = 0;

            try
            {
                // Comparer.Default orders nulls first and otherwise relies on IComparable; when
                // the values cannot be compared it throws, and the catch compares their ToString
                // texts instead, so objects without IComparable still sort by their display text.
                result = Comparer.Default.Compare(xValue,
                    yValue);
            }
            catch
            {
                result = string.Compare(xValue.ToString(),
                    yValue.ToString());
            }

            // Negating flips the order for descending sorts: a result of 1, meaning x after y,
            // becomes -1 and puts x first.
            return descending ? -result : result;
        }
    }
}
