using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.DirectoryServices;
using System.Windows.Forms;
using ElreVan.Utilities;

namespace ADCleaner
{
    /// <seealso cref="System.Windows.Forms.UserControl" />
    public class ADObjectTreeView : UserControl
    {
        private string objectType = string.Empty;

        /// <summary>
        /// Gets or sets the type of the object.
        /// </summary>
        /// <value>
        /// The type of the object.
        /// </value>
        public string ObjectType
        {
            get => objectType;

            set => objectType = value;
        }

        private string sAMAccountName = "sAMAccountName";

        private string displayName = "displayName";

        /// <summary>
        /// Initializes a new instance of the <see cref="ADObjectTreeView"/> class.
        /// </summary>
        public ADObjectTreeView() => InitializeComponent();

        /// <summary>
        /// Gets the checked node.
        /// </summary>
        /// <returns></returns>
        public List<TreeNode> GetCheckedNode()
        {
            Tracer.LogEntrace();
            var lstChecked = new List<TreeNode>();

            // Only descendants are collected, never the top-level roots themselves. The order is
            // depth-first, with each parent before its children.
            foreach (TreeNode item in adTreeView.Nodes)
                lstChecked.AddRange(this.CheckedNode(item));

            Tracer.LogExit(lstChecked.Count);
            return lstChecked;
        }

        /// <summary>
        /// Gets the nodes.
        /// </summary>
        /// <param name="treeNode">The tree node.</param>
        /// <returns></returns>
        private List<TreeNode> CheckedNode(TreeNode treeNode)
        {
            Tracer.LogEntrace();
            var lstChecked = new List<TreeNode>();

            foreach (TreeNode item in treeNode.Nodes)
            {
                // Empty text marks the placeholder node added for unexpanded branches, so
                // placeholders are never returned.
                if (item.Checked && !string.IsNullOrEmpty(item.Text.ToString())) lstChecked.Add(item);
                lstChecked.AddRange(this.CheckedNode(item).ToArray());
            }

            Tracer.LogExit(lstChecked.Count);
            return lstChecked;
        }

        /// <summary>
        /// Initializes the tree view.
        /// </summary>
        /// <param name="directoryEntry">The directory entry.</param>
        /// <param name="objectType">Type of the object.</param>
        public void InitializeTreeView(DirectoryEntry directoryEntry, object objectType)
        {
            Tracer.LogEntrace();
            // The root uses displayName whatever its schema class, or its name when it has none.
            // It keeps the entry in Tag for loading on expand. Each call adds another root.
            var root = new TreeNode((directoryEntry.Properties[displayName].Value ?? directoryEntry.Name).ToString())
            {
                Tag = directoryEntry
            };

            // Must be set before any branch expands, because GetChilds compares against it.
            this.ObjectType = objectType.ToString();

            // A blank placeholder child makes the branch expandable without loading its children
            // now. AfterExpand replaces it.
            if (this.GetNoofChilds(directoryEntry) > 0)
            {
                var node = new TreeNode();
                root.Nodes.Add(node);
            }

            adTreeView.Nodes.Add(root);
            Tracer.LogExit();
        }

        /// <summary>
        /// Gets the childs.
        /// </summary>
        /// <param name="directoryEntry">The directory entry.</param>
        /// <returns></returns>
        private int GetNoofChilds(DirectoryEntry directoryEntry)
        {
            Tracer.LogEntrace(directoryEntry.Name);
            var childCount = 0;
            foreach (DirectoryEntry item in directoryEntry.Children)
            {
                childCount++;
                // Always true after one increment, so this returns only 0 or 1. It is a
                // has-children test that stops after reading the first child.
                if (childCount > 0) break;
            }
            Tracer.LogExit(childCount);

            return childCount;
        }

        /// <summary>
        /// Gets the childs.
        /// </summary>
        /// <param name="directoryEntry">The directory entry.</param>
        /// <param name="check">if set to <c>true</c> [check].</param>
        /// <returns></returns>
        private List<TreeNode> GetChilds(DirectoryEntry directoryEntry, bool check)
        {
            Tracer.LogEntrace(directoryEntry.Name, check);
            List<TreeNode> treeNodes = new List<TreeNode>();

            foreach (DirectoryEntry item in directoryEntry.Children)
            {
                var newNode = new TreeNode();
                // Entries of the chosen schema class (case ignored) show sAMAccountName. All
                // others show displayName, or their name when they have none. Assumes each entry
                // of the chosen class has sAMAccountName set.
                if (item.SchemaClassName.Equals(ObjectType, StringComparison.InvariantCultureIgnoreCase)) newNode = new TreeNode(item.Properties[sAMAccountName].Value.ToString());
                else newNode = new TreeNode((item.Properties[displayName].Value ?? item.Name).ToString());

                // AfterExpand reads the entry back from Tag when this node opens.
                newNode.Tag = item;

                // New nodes start unchecked, so only a checked parent needs passing on.
                if (check) newNode.Checked = check;

                if (this.GetNoofChilds(item) > 0)
                {
                    var node = new TreeNode();
                    newNode.Nodes.Add(node);
                }

                treeNodes.Add(newNode);
            }

            Tracer.LogExit(treeNodes.Count);
            return treeNodes;
        }

        /// <summary>
        /// Handles the AfterExpand event of the adTreeView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="TreeViewEventArgs"/> instance containing the event data.</param>
        private void adTreeView_AfterExpand(object sender, TreeViewEventArgs e)
        {
            Tracer.LogEntrace();
            var directoryEntry = (DirectoryEntry)e.Node.Tag;

            // Drops the empty placeholder, or the children loaded last time. The children are
            // rebuilt on every expand, so their check state comes only from this node's.
            e.Node.Nodes.Clear();

            var check = e.Node.Checked;

            e.Node.Nodes.AddRange(this.GetChilds(directoryEntry, check).ToArray());

            Tracer.LogExit();
        }

        /// <summary>
        /// Handles the AfterCheck event of the adTreeView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="TreeViewEventArgs"/> instance containing the event data.</param>
        private void adTreeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            Tracer.LogEntrace();
            // Setting Checked from code raises AfterCheck with Action Unknown, so this skips the
            // cascading changes below and keeps them from recursing.
            if (e.Action != TreeViewAction.Unknown)
            {
                // Expanding first swaps the placeholder for the real children through AfterExpand
                // before the cascade runs. Those children are already loaded with the node's new
                // check state.
                e.Node.Expand();

                if (e.Node.Checked)
                {
                    this.CheckAllChildNodes(e.Node);
                    this.CheckParentNodeIfAllSiblingsChecked(e.Node);
                }
                else
                {
                    this.UnCheckAllChildNodes(e.Node);
                    // Any unchecked child leaves every ancestor unchecked, up to the root.
                    this.UnCheckAllParentNodes(e.Node);
                }
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// Unchecks all parent nodes.
        /// </summary>
        /// <param name="treeNode">The tree node.</param>
        private void UnCheckAllParentNodes(TreeNode treeNode)
        {
            Tracer.LogEntrace(treeNode.Name);
            if (treeNode.Parent != null)
            {
                treeNode.Parent.Checked = false;
                this.UnCheckAllParentNodes(treeNode.Parent);
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// Checks the parent node if all siblings checked.
        /// </summary>
        /// <param name="treeNode">The tree node.</param>
        private void CheckParentNodeIfAllSiblingsChecked(TreeNode treeNode)
        {
            Tracer.LogEntrace(treeNode.Name);
            if (treeNode.Parent != null)
            {
                var isAllSiblingsAreChecked = true;

                foreach (TreeNode item in treeNode.Parent.Nodes)
                    if (!item.Checked) isAllSiblingsAreChecked = false;

                // Unchecks the parent too when any sibling is unchecked. The change then repeats
                // up to the root.
                treeNode.Parent.Checked = isAllSiblingsAreChecked;
                this.CheckParentNodeIfAllSiblingsChecked(treeNode.Parent);
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// Checks all child nodes.
        /// </summary>
        /// <param name="treeNode">The tree node.</param>
        private void CheckAllChildNodes(TreeNode treeNode)
        {
            Tracer.LogEntrace(treeNode.Name);
            foreach (TreeNode item in treeNode.Nodes)
            {
                item.Checked = true;

                if (item.Nodes.Count > 0) this.CheckAllChildNodes(item);
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// Unchecks all child nodes.
        /// </summary>
        /// <param name="treeNode">The tree node.</param>
        private void UnCheckAllChildNodes(TreeNode treeNode)
        {
            Tracer.LogEntrace(treeNode.Name);
            foreach (TreeNode item in treeNode.Nodes)
            {
                item.Checked = false;

                if (item.Nodes.Count > 0) this.UnCheckAllChildNodes(item);
            }
            Tracer.LogExit();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TreeView adTreeView;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.adTreeView = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // adTreeView
            // 
            this.adTreeView.CheckBoxes = true;
            this.adTreeView.Dock = DockStyle.Fill;
            this.adTreeView.Location = new System.Drawing.Point(0, 0);
            this.adTreeView.Name = "adTreeView";
            this.adTreeView.Size = new System.Drawing.Size(283, 266);
            this.adTreeView.TabIndex = 0;
            this.adTreeView.AfterCheck += new TreeViewEventHandler(this.adTreeView_AfterCheck);
            this.adTreeView.AfterExpand += new TreeViewEventHandler(this.adTreeView_AfterExpand);
            // 
            // ADObjectTreeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.adTreeView);
            this.Name = "ADObjectTreeView";
            this.Size = new System.Drawing.Size(283, 266);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
