using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ElreVan.Utilities;

namespace ElreVan.DirectoryService
{
    /// <summary>
    /// Lets the user pick directory objects of one kind from the current domain in a small dialog.
    /// Set the kind with <see cref="SetScope"/>, open the dialog with <see cref="Show"/>; then
    /// <see cref="SelectedObject"/> holds the picked objects, or null when the dialog was cancelled.
    /// </summary>
    public class DSObjectPicker
    {
        /// <summary>
        /// The kinds of object the picker lists; each name is the objectClass searched for.
        /// </summary>
        public enum ScopeFilter
        {
            Group
        }

        private ScopeFilter scope = ScopeFilter.Group;

        /// <summary>
        /// Makes a picker that lists groups and lets one be picked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DSObjectPicker()
        {
            Tracer.LogEntrace();
            Tracer.LogExit();
        }

        /// <summary>Whether more than one object may be picked.</summary>
        public bool MultiSelect { get; set; }

        /// <summary>
        /// The objects picked in the last <see cref="Show"/>; null when it was cancelled.
        /// </summary>
        public List<DSObject> SelectedObject { get; private set; }

        /// <summary>
        /// Sets the kind of object the dialog lists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetScope(ScopeFilter scopeFilter)
        {
            Tracer.LogEntrace(scopeFilter);
            scope = scopeFilter;
            Tracer.LogExit();
        }

        /// <summary>
        /// Lists the objects of the scope in the current domain, by name, and lets the user pick
        /// one (or several, with <see cref="MultiSelect"/>).
        /// </summary>
        /// <param name="owner">Handle of the window that owns the dialog.</param>
        /// <returns>OK when the user closed the dialog with OK, else Cancel.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DialogResult Show(IntPtr owner)
        {
            Tracer.LogEntrace(owner);
            SelectedObject = null;
            List<DSObject> objects = new List<DSObject>();
            string filter = "(objectClass=" + scope.ToString().ToLowerInvariant() + ")";
            DirectoryEntry root = Domain.GetCurrentDomain().GetDirectoryEntry();
            DirectorySearcher searcher = new DirectorySearcher(root, filter, new string[] { "name" });
            searcher.PageSize = 1000;
            foreach (SearchResult result in searcher.FindAll())
                objects.Add(new DSObject(result.Properties["name"][0].ToString(), result.Path));

            DialogResult dialogResult;
            using (Form dialog = new Form())
            {
                ListBox lbObjects = new ListBox();
                lbObjects.SetBounds(12, 12, 276, 264);
                lbObjects.SelectionMode = MultiSelect ? SelectionMode.MultiExtended : SelectionMode.One;
                lbObjects.DisplayMember = "Name";
                lbObjects.Items.AddRange(objects.OrderBy(o => o.Name, StringComparer.CurrentCultureIgnoreCase).ToArray());
                Button btOK = new Button { Text = "OK", DialogResult = DialogResult.OK };
                btOK.SetBounds(132, 285, 75, 23);
                Button btCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
                btCancel.SetBounds(213, 285, 75, 23);
                dialog.Controls.AddRange(new Control[] { lbObjects, btOK, btCancel });
                dialog.AcceptButton = btOK;
                dialog.CancelButton = btCancel;
                dialog.ClientSize = new System.Drawing.Size(300, 320);
                dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
                dialog.MaximizeBox = false;
                dialog.MinimizeBox = false;
                dialog.ShowIcon = false;
                dialog.ShowInTaskbar = false;
                dialog.StartPosition = FormStartPosition.CenterParent;
                dialog.Text = "Select " + scope;
                dialogResult = dialog.ShowDialog(Control.FromHandle(owner));
                if (dialogResult == DialogResult.OK)
                    SelectedObject = lbObjects.SelectedItems.Cast<DSObject>().ToList();
            }
            Tracer.LogExit(dialogResult);
            return dialogResult;
        }
    }
}
