using System.Runtime.CompilerServices;

namespace ADCleaner
{
    /// <summary>
    /// A class used to hold the value/text pairs
    /// that make up each item in a ListBox data source
    /// </summary>
    public class ListBoxItem
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ListBoxItem(string text, object value)
        {
            Text = text;
            Value = value;
        }

        string text;
        object value;

        public string Text
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return text; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { text = value; }
        }

        public object Value
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return value; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.value = value; }
        }

        /// <summary>
        /// A ListBox with no DisplayMember shows ToString, so the visible text is Text. Value
        /// travels with the item for use once it is selected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            return Text;
        }
    }
}
