/*
 * Enums that the options form uses for its tabs, tree node kinds and schema import or export
 * choices, plus a record of the current tree selection. SelectedNodeContext keeps the selected
 * schema, statement and column together with their tree nodes, and mSelectedNodeType decides which
 * of those nodes RecentlySelectedNode returns.
 */
using NationalInstruments;
using NationalInstruments.TestStand.Interop.API;
using System;
using System.Windows.Forms;


namespace TSDBOptions
{
	internal partial class DBOptionsForm : Form
	{

		#region "Private Enum"

		internal enum DBOptionsTab
		{
			DBOptionsTab_Logging,
			DBOptionsTab_Schema,
			DBOptionsTab_NoTab
		}


		internal enum NodeType
		{
			NodeType_Schema,
			NodeType_Statement,
			NodeType_Column
		}

		internal enum ExportSchemaType
		{
			ExportSchemaType_SelectedSchema,
			ExportSchemaType_AllSchemas
		}

		/// <summary>
		/// ImportSchema returns Schemas for a whole array, Schema for a single schema, and NoSchema
		/// when the file held neither.
		/// </summary>
		internal enum ImportedSchemaType
		{
			ImportedSchemaType_Schemas,
			ImportedSchemaType_Schema,
			ImportedSchemaType_NoSchema
		}

		#endregion

		#region "Private Class"
		private class SelectedNodeContext
		{
			#region "Private Data"

			internal DBOptionsSchema mSelectedSchema;
			internal CustomTreeNode mSelectedSchemaNode;
			internal DBOptionsStatement mSelectedStatement;
			internal CustomTreeNode mSelectedStatementNode;
			internal DBOptionsColumn mSelectedColumn;
			internal CustomTreeNode mSelectedColumnNode;
			internal NodeType mSelectedNodeType;

			private CustomTreeNode mRecentlySelectedNode;

			/// <summary>
			/// Each read refreshes mRecentlySelectedNode from the node that matches the current
			/// node type.
			/// </summary>
			internal CustomTreeNode RecentlySelectedNode
			{
				get
				{
					if (mSelectedNodeType == NodeType.NodeType_Schema)
					{
						mRecentlySelectedNode = mSelectedSchemaNode;
					}
					else if (mSelectedNodeType == NodeType.NodeType_Statement)
					{
						mRecentlySelectedNode = mSelectedStatementNode;
					}
					else if (mSelectedNodeType == NodeType.NodeType_Column)
					{
						mRecentlySelectedNode = mSelectedColumnNode;
					}

					return mRecentlySelectedNode;
				}
			}
			#endregion

		}
		#endregion
	}
}
