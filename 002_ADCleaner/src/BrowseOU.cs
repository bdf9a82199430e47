/*
 * Dialog for picking organizational units of the current domain in a checkbox tree. The
 * constructor adds the domain root and its direct OU children. Each node's Tag holds the entry's
 * GUID as a string, so a clicked node can be rebound through a GUID path and its OU children
 * loaded on demand. Nodes with sub-OUs get a placeholder child so they look expandable until
 * clicked. After OK, the caller reads GetCheckedNodes, which returns the topmost checked OU in
 * each branch.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using System.Windows.Forms;
using ElreVan.Utilities;

namespace ADCleaner
{
    public partial class BrowseOU : Form
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public BrowseOU()
        {
            Tracer.LogEntrace();
            InitializeComponent();
            DirectoryEntry de = Domain.GetCurrentDomain().GetDirectoryEntry();
            TreeNode tn = new TreeNode(de.Name);
            // Tag stores the GUID string. AddChildNode later binds to it with an LDAP path of the
            // form <guid=...>.
            tn.Tag = de.Guid.ToString();
            treeView1.Nodes.Add(tn);
            foreach (DirectoryEntry child in de.Children)
            {
                if (child.SchemaClassName.Equals("organizationalUnit", StringComparison.InvariantCultureIgnoreCase))
                {
                    // Check boxes are turned on when the first top-level OU is found. A domain
                    // without top-level OUs shows a tree with no check boxes.
                    treeView1.CheckBoxes = true;
                    bool isContainChild = IsContainChild(child);
                    TreeNode childTn = new TreeNode(child.Name);
                    childTn.Tag = child.Guid.ToString();
                    if (isContainChild)
                        childTn.Nodes.Add("No Child");
                    tn.Nodes.Add(childTn);
                    Tracer.LogExit();
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool IsContainChild(DirectoryEntry entry)
        {
            Tracer.LogEntrace(entry.Path);
            bool status = false;
            // Scans every child with no early exit and returns true if any child is an OU. Each
            // call enumerates the entry's children in the directory.
            foreach (DirectoryEntry child in entry.Children)
            {
                if (child.SchemaClassName.Equals("organizationalUnit", StringComparison.InvariantCultureIgnoreCase))
                    status = true;
            }
            Tracer.LogExit(status);
            return status;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            Tracer.LogEntrace();
            // Each click rebuilds the clicked node's children. The placeholder, and any children
            // loaded earlier along with their check marks, are discarded.
            e.Node.Nodes.Clear();
            AddChildNode(e.Node);
            Tracer.LogExit();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddChildNode(TreeNode node)
        {
            Tracer.LogEntrace();
            if (node.Tag != null)
            {
                // Binds by the GUID kept in Tag. Each child OU found here is also queried through
                // IsContainChild to decide its placeholder.
                DirectoryEntry de = new DirectoryEntry("LDAP://<guid=" + node.Tag.ToString() + ">");
                foreach (DirectoryEntry child in de.Children)
                {
                    if (child.SchemaClassName.Equals("organizationalUnit", StringComparison.InvariantCultureIgnoreCase))
                    {
                        TreeNode childTn = new TreeNode(child.Name);
                        childTn.Tag = child.Guid.ToString();
                        if (IsContainChild(child))
                            childTn.Nodes.Add("No Child");
                        node.Nodes.Add(childTn);
                        Tracer.LogExit();
                    }
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btcancelOU_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            this.FindForm().Close();
            Tracer.LogExit();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btokOU_Click(object sender, EventArgs e)
        {
            Tracer.LogEntrace();
            // Set before closing so a ShowDialog caller receives OK. The cancel button closes
            // without setting DialogResult.
            this.DialogResult = DialogResult.OK;
            Tracer.LogExit();
            this.FindForm().Close();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<TreeNode> GetCheckedNodes()
        {
            Tracer.LogEntrace();
            List<TreeNode> list = new List<TreeNode>();
            // Only the children of each top-level node are examined, so the domain root's own
            // check mark is never returned.
            foreach (TreeNode n in treeView1.Nodes)
                list.AddRange(Getnode(n));
            Tracer.LogExit(list);
            return list;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public List<TreeNode> Getnode(TreeNode node)
        {
            Tracer.LogEntrace();
            List<TreeNode> treenodelist = new List<TreeNode>();
            // Once a node is checked, its descendants are not examined. For example, if OU A is
            // checked and its child B is also checked, only A is returned. If A is unchecked, the
            // search continues down into A's children.
            foreach (TreeNode childNode in node.Nodes)
            {
                if (childNode.Checked)
                    treenodelist.Add(childNode);
                else
                    treenodelist.AddRange(Getnode(childNode));
            }
            Tracer.LogExit(treenodelist);
            return treenodelist;
        }
    }
}
