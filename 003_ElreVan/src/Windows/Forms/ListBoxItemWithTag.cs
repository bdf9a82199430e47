/*
 * Pairs a display string with an arbitrary object, so a list control can show text while the code
 * keeps the value behind it. ToString returns the display name, which a WinForms ListBox uses as
 * item text when no DisplayMember is set.
 */
namespace ElreVan.Windows.Forms {
    public class ListBoxItemWithTag {

        /// <summary>
        /// Holds any object, null included, since neither the constructor nor the setter checks it.
        /// </summary>
        private object _tag;

        private string _displayName;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ListBoxItemWithTag(string displayName, object tag) {
            this.DisplayName = displayName;
            this.Tag = tag;
        }

        public object Tag {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => this._tag;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set => this._tag = value;
        }

        public string DisplayName {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get => this._displayName;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set => this._displayName = value;
        }

        /// <summary>
        /// Returns DisplayName unchanged, so a null display name makes ToString return null.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override string ToString() {
            return this.DisplayName;
        }

    }
}
