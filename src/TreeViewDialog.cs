/*
 * Shows a check-box tree, filled either from the nested sub-properties of a PropertyObject or from
 * a flat list of engine type names, and exchanges the checked selection with its caller as a
 * comma-separated list of node keys. Each node's Name is its key: in a property tree it is the
 * dot-separated path taken from FullPath, and in a type list it is the type name. The constructor
 * builds the tree. SetCheckedNodes then checks the keys passed in and inserts a path for any key
 * not found, and CheckedNodes walks the tree to rebuild the list. Checked nodes are drawn bold,
 * and clicking a node's label toggles it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using NationalInstruments.TestStand.Interop.UI;
using NationalInstruments.TestStand.Interop.API;
using System.Linq;
using NationalInstruments.TestStand.Utility;

namespace TSDBOptions
{
    internal class TreeViewDialog : System.Windows.Forms.Form
    {
        private NationalInstruments.TestStand.Interop.API.Engine mEngine;

        private NationalInstruments.TestStand.Utility.Localizer mLocalizer;

        /// <summary>
        /// Tested against a type definition's flags to leave out hidden types unless the station
        /// options show hidden properties.
        /// </summary>
        private const int HiddenPropertyFlag = 0x8;

        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        /// <summary>
        /// CustomTreeView discards left double-click messages, so only single clicks reach the
        /// tree.
        /// </summary>
        private CustomTreeView treeView1;

        internal TreeViewDialog(NationalInstruments.TestStand.Interop.API.Engine engine,
            NationalInstruments.TestStand.Interop.API.PropertyObject loggingObject,
            string nodeNames,
            bool isExpectedProperties = true,
            bool isStepType = true)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            //
            // Workaround: Fix Icon - bug in MS designer reads in invalid icons.
            //
            this.Icon = NationalInstruments.TestStand.TSUtils.TSImages.GetTestStandIcon(engine);

            mEngine = engine;

            try
            {
                mLocalizer = new Localizer(mEngine);
                mLocalizer.LocalizeForm(this, "DATABASEOPTIONS", false);
            }
            catch (System.Exception)
            {
            }

            // True builds a property tree rooted at loggingObject; otherwise loggingObject is not
            // used and isStepType chooses between step types and custom or non-step types.
            if (isExpectedProperties)
            {
                CreateNodesFromPropertyObject(treeView1.Nodes, loggingObject);
            }
            else
            {
                CreateNodesWithEngineTypes(isStepType);
            }

            // Expands the first root node; in a property tree this is loggingObject's own node, so
            // its direct sub-properties show.
            treeView1.Nodes[0].Expand();

            // Runs after the tree is built so Find can match existing keys; a null or empty list
            // leaves every node unchecked.
            if (!string.IsNullOrEmpty(nodeNames))
            {
                SetCheckedNodes(nodeNames);
            }
        }

        private void okButton_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void treeView1_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            // Unknown is the action reported when Checked is set from code, so only user check-box
            // changes are handled here; code that sets Checked sets the font itself.
            if (e.Action != System.Windows.Forms.TreeViewAction.Unknown)
            {
                try
                {
                    treeView1.BeginUpdate();

                    if (e.Node.Checked)
                    {
                        e.Node.NodeFont = new Font(treeView1.Font, FontStyle.Bold);
                    }
                    else
                    {
                        e.Node.NodeFont = new Font(treeView1.Font, FontStyle.Regular);
                    }
                }
                finally
                {
                    treeView1.EndUpdate();
                }
            }
        }

        private void treeView1_NodeMouseClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // Bounds covers only the node's label, so clicks on the check box or the expand
                // glyph are excluded and the check box's own toggle is not applied a second time.
                if (e.Node.Bounds.Contains(e.Location))
                {
                    try
                    {
                        treeView1.BeginUpdate();
                        // Setting Checked here reaches AfterCheck with action Unknown, so the font
                        // is changed in this handler.
                        if (!e.Node.Checked)
                        {
                            e.Node.Checked = true;
                            e.Node.NodeFont = new Font(treeView1.Font, FontStyle.Bold);
                           
                        }
                        else
                        {
                            e.Node.Checked = false;
                            e.Node.NodeFont = new Font(treeView1.Font, FontStyle.Regular);
                        }
                    }
                    finally
                    {
                        treeView1.EndUpdate();
                    }
                }
            }
        }

        /// <summary>
        /// Adds one node for basePropertyObject, then recurses depth-first into each sub-property
        /// beneath it. Name is assigned after Add so the node is attached and FullPath includes its
        /// ancestors, joined by the tree's "." separator; e.g. root Step with child Result and
        /// grandchild Numeric gives the key Step.Result.Numeric.
        /// </summary>
        private void CreateNodesFromPropertyObject(System.Windows.Forms.TreeNodeCollection nodes, PropertyObject basePropertyObject)
        {
            int numSubProperties = basePropertyObject.GetNumSubProperties("");
            
            TreeNode treeNode = nodes.Add(basePropertyObject.Name);
            treeNode.Name = treeNode.FullPath;

            if (numSubProperties > 0)
            {
                PropertyObject child = null;
                for (int i = 0; i < numSubProperties; ++i)
                {
                    child = basePropertyObject.GetNthSubProperty("", i, 0);
                    var currNodes = treeNode.Nodes;
                    CreateNodesFromPropertyObject(currNodes, child);
                }
            }
        }

        internal void SetCheckedNodes(string types)
        {
            // Spaces around each name are trimmed, and an empty entry is skipped.
            string[] typesList = types.Split(',');

            foreach (string type in typesList)
            {
                string node = type.Trim();
                if (node.Length == 0)
                {
                    continue;
                }
                // Searches the whole tree by key; every match is checked and bold, and the last
                // match is selected and scrolled into view. Example: for "Step.Result,X.Y",
                // Step.Result is checked if present and X.Y goes to InsertNodeInTree when no node
                // has that key.
                var selectedNode = treeView1.Nodes.Find(node, true);
                var count = selectedNode.Count();

                for (int i = 0; i < count; ++i)
                {
                    selectedNode[i].Checked = true;
                    selectedNode[i].NodeFont = new Font(treeView1.Font, FontStyle.Bold);
                    // Reassigning Text after the font change makes the control lay the label out
                    // again with the bold font.
                    selectedNode[i].Text = selectedNode[i].Text;
                }
                if (count == 0)
                {
                    InsertNodeInTree(node);
                }
                else
                {
                    treeView1.SelectedNode = selectedNode[count - 1];
                    treeView1.SelectedNode.EnsureVisible();
                }
            }
        }

        /// <summary>
        /// Builds the missing path for a dotted key one level at a time, reusing any prefix already
        /// present and creating the rest with the prefix as key and the component as text. Example:
        /// for A.B.C where only A exists, A is reused, A.B is added under it with text B, and A.B.C
        /// with text C below that. The caller passes only keys that were not found, so the last
        /// component is always created and becomes the checked, selected node.
        /// </summary>
        private void InsertNodeInTree(string type)
        {
            string[] components = type.Split('.');
            TreeNode lastCreatedNode = null;
            string key = "";
            TreeNode prevNode = null;

            foreach(string comp in components)
            {
                if (string.IsNullOrEmpty(key))
                {
                    key = comp;
                }
                else
                {
                    key = key + "." + comp;
                }
                var selectedNode = treeView1.Nodes.Find(key, true);

                if (selectedNode.Count() == 0)
                {
                    if (prevNode == null)
                    {
                        lastCreatedNode = treeView1.Nodes.Add(key, comp);
                    }
                    else
                    {
                        lastCreatedNode = prevNode.Nodes.Add(key, comp);

                    }
                    prevNode = lastCreatedNode;
                } else
                {
                    // When a prefix key matches several nodes, the first match becomes the parent.
                    prevNode = selectedNode[0];
                }
            }
            if(lastCreatedNode != null)
            {
                lastCreatedNode.Checked = true;
                lastCreatedNode.NodeFont = new Font(treeView1.Font, FontStyle.Bold);
                treeView1.SelectedNode = lastCreatedNode;
                lastCreatedNode.Text = lastCreatedNode.Text;
                treeView1.SelectedNode.EnsureVisible();
            }
        }

        /// <summary>
        /// Depth-first pre-order walk that appends each checked node's Name, the same key
        /// SetCheckedNodes looks up, so the list round-trips. count only decides whether a comma is
        /// needed. Children of unchecked nodes are still visited, so a checked Step.Result under an
        /// unchecked Step gives just "Step.Result".
        /// </summary>
        private void GetCheckedNodes(System.Windows.Forms.TreeNodeCollection nodes,ref int count, ref string types)
        {
            string checkedNode = null;
            foreach (TreeNode node in nodes)
            {
                if (node.Checked)
                {
                    checkedNode = node.Name;
                    if (count == 0)
                    {
                        types = checkedNode;
                    }
                    else
                    {
                        types = types + "," + checkedNode;
                    }
                    ++count;
                }
                GetCheckedNodes(node.Nodes, ref count, ref types);
            }
        }

        /// <summary>
        /// Builds a flat one-level list keyed and labelled by type name. Step mode keeps only step
        /// types; otherwise custom and non-step types are kept and the fixed data type names below
        /// are appended.
        /// </summary>
        private void CreateNodesWithEngineTypes(bool stepTypes)
        {
            string[] typeNames = mEngine.GetTypeNames();

            try
            {
                // Batches the additions so the tree redraws once; EndUpdate in finally restores
                // drawing even if an engine call throws.
                treeView1.BeginUpdate();
                PropertyObject typeDefn;

                foreach (string type in typeNames)
                {
                    typeDefn = mEngine.GetTypeDefinition(type);
                    int typeFlags = typeDefn.GetFlags("", 0);

                    if (!mEngine.StationOptions.ShowHiddenProperties && ((typeFlags & HiddenPropertyFlag) != 0))
                        continue;

                    if (stepTypes)
                    {
                        if (typeDefn.TypeCategory == TypeCategories.TypeCategoryStep)
                        {
                            treeView1.Nodes.Add(type, type);
                        }
                    }
                    else if(typeDefn.TypeCategory == TypeCategories.TypeCategoryCustom || typeDefn.TypeCategory == TypeCategories.TypeCategoryNonStep)
                    {
                        treeView1.Nodes.Add(type, type);
                    }
                }

                // These names are added directly rather than read from the engine.
                if (!stepTypes)
                {
                    treeView1.Nodes.Add("String", "String");
                    treeView1.Nodes.Add("Number", "Number");
                    treeView1.Nodes.Add("Boolean", "Boolean");
                    treeView1.Nodes.Add("Enumeration", "Enumeration");
                    treeView1.Nodes.Add("Reference", "Reference");
                    treeView1.Nodes.Add("Container", "Container");
                    treeView1.Nodes.Add("ArrayOf(String)", "ArrayOf(String)");
                    treeView1.Nodes.Add("ArrayOf(Number)", "ArrayOf(Number)");
                    treeView1.Nodes.Add("ArrayOf(Boolean)", "ArrayOf(Boolean)");
                    treeView1.Nodes.Add("ArrayOf(Enumeration)", "ArrayOf(Enumeration)");
                    treeView1.Nodes.Add("ArrayOf(Reference)", "ArrayOf(Reference)");
                    treeView1.Nodes.Add("ArrayOf(Container)", "ArrayOf(Container)");
                }
            }
            finally
            {
                treeView1.EndUpdate();
            }
        }

        /// <summary>
        /// Recomputed from the current check states on every read; with nothing checked it returns
        /// an empty string.
        /// </summary>
        internal string CheckedNodes
        {
            get
            {
                int Count = 0;
                string types = "";

                //Traverse treeView1, and collect all checked nodes.
                GetCheckedNodes(treeView1.Nodes, ref Count, ref types);
                return types;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose call, not during
            // finalization.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.treeView1 = new CustomTreeView();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeView1.CheckBoxes = true;
            this.treeView1.Location = new System.Drawing.Point(12, 12);
            this.treeView1.Name = "treeView1";
            this.treeView1.PathSeparator = ".";
            this.treeView1.Size = new System.Drawing.Size(327, 304);
            this.treeView1.TabIndex = 0;
            this.treeView1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterCheck);
            this.treeView1.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseClick);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(264, 322);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 2;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.Location = new System.Drawing.Point(183, 322);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 1;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // TreeViewDialog
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(351, 351);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.treeView1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(367, 389);
            this.Name = "TreeViewDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "TreeViewDialog";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
