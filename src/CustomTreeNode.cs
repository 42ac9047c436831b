using System.Windows.Forms;

namespace TSDBOptions
{
    /// <summary>
    /// TreeNode with a flag recording whether its children have been loaded.
    /// </summary>
    internal class CustomTreeNode : TreeNode
    {
        // whether or not children have been added already
        // this prevents adding the same children multiple times
        internal bool childrenAdded;

        // Public, as TreeNode.Clone creates the copy through the parameterless constructor.
        public CustomTreeNode()
        {
            Text = "";
            this.childrenAdded = false;
        }

        internal CustomTreeNode(string name)
        {
            Text = name;
            this.childrenAdded = false;
        }

        /// <summary>
        /// Carries the flag over to the copy so a cloned node does not load its children a second
        /// time.
        /// </summary>
        public override object Clone()
        {
            CustomTreeNode clone = (CustomTreeNode)base.Clone();
            clone.Text = Text;
            clone.childrenAdded = childrenAdded;
            return clone;
        }
    }
}
