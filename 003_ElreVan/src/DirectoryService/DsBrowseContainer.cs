using System;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ElreVan.Utilities;

namespace ElreVan.DirectoryService
{
    /// <summary>
    /// A dialog that shows the containers and organizational units of the current domain as a
    /// tree and gives back the LDAP path of the one chosen.
    /// </summary>
    public class DsBrowseContainer
    {
        private const string placeholder = "...";

        /// <summary>
        /// Shows the tree with the caption above it and the title on the window. Returns the LDAP
        /// path of the chosen container, or "" when the dialog is cancelled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string Browse(string caption, string title)
        {
            Tracer.LogEntrace(caption, title);
            string path = string.Empty;
            using (Form form = new Form())
            {
                TreeView tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
                Label label = new Label { Text = caption, Dock = DockStyle.Top, Height = 24 };
                Button btOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(200, 6) };
                Button btCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(280, 6) };
                Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 36 };
                buttons.Controls.Add(btOK);
                buttons.Controls.Add(btCancel);
                form.Text = title;
                form.ClientSize = new Size(364, 400);
                form.StartPosition = FormStartPosition.CenterParent;
                form.Controls.Add(tree);
                form.Controls.Add(label);
                form.Controls.Add(buttons);
                form.AcceptButton = btOK;
                form.CancelButton = btCancel;

                DirectoryEntry domain = Domain.GetCurrentDomain().GetDirectoryEntry();
                TreeNode root = NewNode(domain);
                tree.Nodes.Add(root);
                DirectoryEntry chosen = null;
                tree.BeforeExpand += (sender, e) => AddChildNodes(e.Node);
                tree.AfterSelect += (sender, e) => chosen = (DirectoryEntry)e.Node.Tag;
                root.Expand();

                if (form.ShowDialog() == DialogResult.OK && chosen != null)
                    path = chosen.Path;
            }
            Tracer.LogExit(path);
            return path;
        }

        /// <summary>
        /// A node for the entry, with a placeholder child so that it shows an expander.
        /// </summary>
        private static TreeNode NewNode(DirectoryEntry entry)
        {
            TreeNode node = new TreeNode(entry.Name) { Tag = entry };
            node.Nodes.Add(placeholder);
            return node;
        }

        /// <summary>
        /// Replaces the placeholder with the containers and organizational units below the node.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddChildNodes(TreeNode node)
        {
            Tracer.LogEntrace(node.Text);
            if (node.Nodes.Count == 1 && node.Nodes[0].Text == placeholder && node.Nodes[0].Tag == null)
            {
                node.Nodes.Clear();
                foreach (DirectoryEntry child in ((DirectoryEntry)node.Tag).Children)
                {
                    if (child.SchemaClassName.Equals("organizationalUnit", StringComparison.InvariantCultureIgnoreCase)
                        || child.SchemaClassName.Equals("container", StringComparison.InvariantCultureIgnoreCase))
                        node.Nodes.Add(NewNode(child));
                }
            }
            Tracer.LogExit();
        }
    }
}
