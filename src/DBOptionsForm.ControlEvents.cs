/*
 * Event handlers and helpers for the database options dialog that copy edits between the editing
 * controls and the schema, statement or column held in mSelectedNodeContext, and keep enabled
 * states and error providers in step with that model. Most actions first call
 * SaveControlSettingsOfSelectedNode, which writes pending control edits into the model only when
 * the selected schema allows editing. The primary key checkbox, its type combobox and the foreign
 * key checkbox work as a group: checking the foreign key unchecks the primary key, a valid primary
 * key check unchecks the foreign key, and each change recomputes whether the value expression may
 * be edited. Foreign key checks use the order of statements in the schema to flag a column whose
 * referenced statement does not come at or before its own. Import and export go through the
 * engine's file dialog and mDBDialogDataUtility, and the OK path validates everything before
 * SaveOptions writes the logging options and schemas and closes the dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ADODB;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
#pragma warning disable CA1306 // Disable this warning since you can neither pass null strings to the native file dialog nor can it be reasonably translated

namespace TSDBOptions
{
	partial class DBOptionsForm : Form
	{
		#region Check Foreign Key Dependency From Column Codes
		/// <summary>
		/// Sets or clears foreignKeyDepedencyErrorProvider on foreignKeyStatementCombobox for the
		/// selected column. There are three outcomes: an empty foreign key name with the box
		/// checked gives the empty-name error, an unchecked box clears the error, and otherwise the
		/// statement order is checked. Procedure statements skip the order check, so for them the
		/// error is always cleared here.
		/// </summary>
		private void CheckForeignKeyDependencyFromColumn()
		{
			bool foreignKeyDependencyFound = false;
			string foreignKeyTableName = "";
			// Both conditions must hold to run the order check; the later else-if catches a
			// checked box with no statement name chosen.
			if (columnForeignKeyCheckbox.Checked && !string.IsNullOrEmpty(mSelectedNodeContext.mSelectedColumn.mForeignKeyStatementName))
			{
				if (mSelectedNodeContext.mSelectedStatement.mStatementType != (int)DBOptions.DBOptionsStatementTypes.DBOptionsStatementType_Procedure) // For Table Operations, foreign key dependency error will be shown in table operation node loop
				{
					int selectedStatementIndex = mSelectedNodeContext.mSelectedStatementNode.Index;
					DBOptionsSchema currentSchema = mSelectedNodeContext.mSelectedSchema;
					// Scans from the first statement through the selected one, inclusive. For
					// statements [A, B, C] with B selected (index 1), a column referring to A
					// matches at index 0 and leaves the flag false; a column referring to C finds
					// no match at indexes 0 or 1 and ends with the flag true. A column referring
					// to its own statement also matches and raises no error.
					for (int statementIndex = 0; statementIndex <= selectedStatementIndex; statementIndex++)
					{
						DBOptionsStatement statement = currentSchema.Item(statementIndex);
						if (mSelectedNodeContext.mSelectedColumn.mForeignKeyStatementName == statement.mName)
						{
							// A match means the referenced statement is at or above the current
							// one, so it will already have been run and no dependency problem
							// exists.
							foreignKeyDependencyFound = false;
							break;
						}
						else
						{
							foreignKeyDependencyFound = true;
						}
					}

					// The name check repeats the outer condition; what matters here is whether the
					// scan found no earlier statement.
					if (foreignKeyDependencyFound && !string.IsNullOrEmpty(mSelectedNodeContext.mSelectedColumn.mForeignKeyStatementName))
					{
						// A referenced statement that exists nowhere in the schema gets its own
						// error and returns at once, skipping the dependency message below.
						if (!CheckIfForeignKeyStatementFound(mSelectedNodeContext.mSelectedColumn, currentSchema))
						{
							SetErrorProvider(foreignKeyDepedencyErrorProvider, DBOptionsUtility.Translate(mEngine, FOREIGN_KEY_STATEMENT_NOT_FOUND_ERRORPROVIDER), foreignKeyStatementCombobox);
							return;
						}
						// With no table name resolved for the referenced statement, no dependency
						// message is shown and the error is cleared.
						foreignKeyTableName = GetForeignKeyTableForColumn(mSelectedNodeContext.mSelectedColumn, currentSchema);
						if (string.IsNullOrEmpty(foreignKeyTableName))
						{
							foreignKeyDependencyFound = false;
						}
						// If foreign key dependency found, the index of the foreign key statement will be greater or
						// equal to index of the selected column statement. To prevent greater/equal check as well,
						// use the below method
						else
						{
							// Even when the referenced statement is below, the dependency is
							// accepted if a later table statement logs the same table in a way
							// that IsTableLoggedForStatement confirms.
							foreignKeyDependencyFound = CheckForeignKeyDependencyForStatementsBelow(selectedStatementIndex, foreignKeyTableName);
						}
					}
				}

				if (foreignKeyDependencyFound)
				{
					// The message names the selected statement and the foreign key table;
					// foreignKeyTableName is still empty when the dependency comes from another
					// path, but only this branch reaches here with it set.
					SetErrorProvider(foreignKeyDepedencyErrorProvider, DBOptionsUtility.Translate(mEngine, FOREIGN_KEY_DEPENDENCY_ERRORPROVIDER, mSelectedNodeContext.mSelectedStatement.mName, foreignKeyTableName), foreignKeyStatementCombobox);
				}
				else
				{
					foreignKeyDepedencyErrorProvider.Clear();
				}
			}
			else if (columnForeignKeyCheckbox.Checked && string.IsNullOrEmpty(mSelectedNodeContext.mSelectedColumn.mForeignKeyStatementName))
			{
				// Checked foreign key with no statement name chosen.
				SetErrorProvider(foreignKeyDepedencyErrorProvider, DBOptionsUtility.Translate(mEngine, EMPTY_FOREIGN_KEY_NAME), foreignKeyStatementCombobox);
			}
			else
			{
				foreignKeyDepedencyErrorProvider.Clear();
			}
		}

		/// <summary>
		/// Returns false, meaning no dependency problem, as soon as a statement after
		/// statementIndex is a table (non-SQL) statement for tableName that
		/// IsTableLoggedForStatement accepts for statements 0 through statementIndex. If no such
		/// statement exists, including when statementIndex is the last index, the result stays
		/// true.
		/// </summary>
		private bool CheckForeignKeyDependencyForStatementsBelow(int statementIndex, string tableName)
		{
			bool isForeignKeyDependencyFound = true;
			DBOptionsSchema currentSchema = mSelectedNodeContext.mSelectedSchema;
			for (int index = statementIndex + 1; index < currentSchema.Count; index++)
			{
				DBOptionsStatement statement = currentSchema.Item(index);
				bool isSQLStatement;
				string foreignTableName = statement.GetTablenameFromStatement(out isSQLStatement);
				// isSQLStatement is produced by GetTablenameFromStatement, so only statements
				// whose table name was parsed from something other than SQL text can satisfy the
				// dependency.
				if (!isSQLStatement && tableName == foreignTableName && IsTableLoggedForStatement(statement, currentSchema, 0, statementIndex, foreignTableName))
				{
					isForeignKeyDependencyFound = false;
					break;
				}
			}
			return isForeignKeyDependencyFound;
		}

		/// <summary>
		/// True when SQLStrings.GetStatementWithName returns any statement in the schema whose name
		/// matches the column's foreign key statement name.
		/// </summary>
		private bool CheckIfForeignKeyStatementFound(DBOptionsColumn column, DBOptionsSchema schema)
		{
			bool foreignKeyStatementFound = false;

			if (SQLStrings.GetStatementWithName(schema, column.mForeignKeyStatementName) != null)
			{
				foreignKeyStatementFound = true;
			}

			return foreignKeyStatementFound;
		}
		#endregion

		/// <summary>
		/// Renames every foreign key reference to the selected statement across all statements of
		/// the schema. It compares against the statement's current mName, so it must run before
		/// that name is changed, or no references will match.
		/// </summary>
		private void UpdateForeignKeyDependencyName(string newNameOfSelectedStatement)
		{
			DBOptionsStatement modifiedStatement = mSelectedNodeContext.mSelectedStatement;
			foreach (DBOptionsStatement statement in mSelectedNodeContext.mSelectedSchema)
			{
				foreach (DBOptionsColumn column in statement)
				{
					if (column.mForeignKeyStatementName == modifiedStatement.mName)
					{
						column.mForeignKeyStatementName = newNameOfSelectedStatement;
					}
				}
			}
		}

		/// <summary>
		/// Moves the selected column one place within its statement, reordering the data through
		/// mDBDialogDataUtility first and then the tree nodes under the statement node.
		/// </summary>
		private void MoveColumn(bool up)
		{
			int selectedNodeIndex = mSelectedNodeContext.RecentlySelectedNode.Index;
			int escapingNodeIndex = -1;

			if (up)
			{
				// The neighbour just above trades places with the selected node.
				escapingNodeIndex = selectedNodeIndex - 1;
				// Both branches pass the lower index of the two adjacent positions being swapped,
				// so moving up passes selectedNodeIndex - 1 and moving down passes selectedNodeIndex.
				mDBDialogDataUtility.MoveColumn(selectedNodeIndex - 1, mSelectedNodeContext.mSelectedStatement);
			}
			else
			{
				escapingNodeIndex = selectedNodeIndex + 1;
				mDBDialogDataUtility.MoveColumn(selectedNodeIndex, mSelectedNodeContext.mSelectedStatement);
			}

			// escapingNodeIndex is the neighbour index set above, which MoveNode uses for the
			// tree-side swap.
			MoveNode(escapingNodeIndex, mSelectedNodeContext.mSelectedStatementNode.Nodes);
		}
		/// <summary>
		/// Both buttons are disabled while right-clicking to insert, or when a statement or column
		/// of a non-editable schema is selected; otherwise they depend on the node's position. The
		/// last movable index is nodeCount - 2, so the final node of the list is never moved past.
		/// </summary>
		private void UpdateEnabledStateOfUpAndDownButtons(int nodeCount)
		{
			if (IsRightClickToInsertElement() 
				|| (!mSelectedNodeContext.mSelectedSchema.mAllowEditing 
					&& (mSelectedNodeContext.mSelectedNodeType == NodeType.NodeType_Statement 
						|| mSelectedNodeContext.mSelectedNodeType == NodeType.NodeType_Column)))
			{
				upButton.Enabled = false;
				downButton.Enabled = false;
			}
			else
			{
				// The first node cannot move up.
				if (mSelectedNodeContext.RecentlySelectedNode.Index == 0)
				{
					upButton.Enabled = false;
				}
				else
				{
					upButton.Enabled = true;
				}
				// With nodeCount 4, movable nodes are indexes 0 to 2, so index 2 disables down
				// while index 0 disables up.
				if (mSelectedNodeContext.RecentlySelectedNode.Index == nodeCount - 2)
				{
					downButton.Enabled = false;
				}
				else
				{
					downButton.Enabled = true;
				}
			}
		}

		private void UpdateEnabledStateOfExportButton()
		{
			// Fewer than two root nodes means there is no schema node to export, as the root list
			// keeps one extra node after the schemas.
			if (treeView.Nodes.Count < 2)
			{
				exportButton.Enabled = false;
			}
			else
			{
				exportButton.Enabled = true;
			}
		}

		private void ShowContextMenu(Point point)
		{
			contextMenu.Show(treeView, point);
		}

		#region Form and Control Event Methods

		/// <summary>
		/// This event method handles moving the schemas, statements or columns depending on which object type is selected in the main dialog
		/// </summary>
		private void upButton_Click_1(object sender, EventArgs e)
		{
			MoveUpOrDown(true);
		}

		/// <summary>
		/// This event method handles moving the schemas, statements or columns depending on which object type is selected in the main dialog
		/// </summary>
		private void downButton_Click_1(object sender, EventArgs e)
		{
			MoveUpOrDown(false);
		}

		// move the selected item based on moveUp
		private void MoveUpOrDown(bool moveUp)
		{
			// Writes pending control edits into the model before the move, so edits on the
			// selected item travel with it rather than being applied to whatever item lands in its
			// place.
			SaveControlSettingsOfSelectedNode();
			// Other node types fall through without moving anything.
			switch (mSelectedNodeContext.mSelectedNodeType)
			{
				case NodeType.NodeType_Schema:
					MoveSchema(moveUp);
					break;
				case NodeType.NodeType_Statement:
					MoveStatement(moveUp);
					break;
				case NodeType.NodeType_Column:
					MoveColumn(moveUp);
					break;
			}
			// Returns keyboard focus to the tree after a button click so the moved node stays
			// active.
			treeView.Focus();
		}

		/// <summary>
		/// This event method enables or disables controls when the Allow Editing checkbox is checked
		/// </summary>
		private void allowEditingCheckbox_CheckedChanged(object sender, EventArgs e)
		{
			// No schema selected means there is nothing to toggle.
			if (mSelectedNodeContext.mSelectedSchema != null)
			{
				if (!allowEditingCheckbox.Checked)
				{
					// Saving only happens while mAllowEditing is still true, so it must run before
					// the flag is cleared below or the last edits would be lost.
					SaveControlSettingsOfSelectedNode();
				}
				mSelectedNodeContext.mSelectedSchema.mAllowEditing = allowEditingCheckbox.Checked;
				
				// Schemas whose name ends with "(NI)" get a warning when editing is turned on,
				// except while mAllowEditingChanging is set.
				bool isNISchema = mSelectedNodeContext.mSelectedSchema.mName.EndsWith("(NI)", StringComparison.Ordinal);
				if (mSelectedNodeContext.mSelectedSchema.mAllowEditing && isNISchema && !mAllowEditingChanging)
				{
					DBOptionsUtility.ShowErrorMessageBox(mEngine, DBOptionsUtility.Translate(mEngine, ALLOW_EDITING_SCHEMA_WARNING), null, MessageBoxIcon.Warning);
				}
				// The new editing state is applied to the controls after the model flag is set.
				UpdateEnabledStateOfControlsOnAllowEditingChange(mSelectedNodeContext.mSelectedSchema.mAllowEditing);
			}
		}

		/// <summary>
		/// This event method handles schema validation based on the currently selected node's information
		/// </summary>
		private void schemasValidateButton_Click(object sender, EventArgs e)
		{
			ValidateCurrentSchema();
		}

		// This method prepares to validate the schema within the required validation constraints
		private void ValidateCurrentSchema()
		{
			try
			{
				// The wait cursor is restored in finally even if validation throws.
				Cursor.Current = Cursors.WaitCursor;
				SaveControlSettingsOfSelectedNode();
				// The escaped connection string from the expression edit is unescaped before it is
				// used to validate the selected schema against the DBMS chosen in dbmsComboBox.
				string connectionString = DBConnectionStringUtility.UnescapeString(connectionStringExprEdit.Text, true);
				ValidateSchema.ValidateSchemaForConnection(mEngine, connectionString, mSelectedNodeContext.mSelectedSchema, SQLStrings.GetDBMSType(dbmsComboBox.Text), mImageList);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Copies statement controls into the selected statement. Texts are trimmed before storing,
		/// and list fields are rebuilt from the text controls.
		/// </summary>
		private void UpdateStatementFromControls()
		{
			if (mSelectedNodeContext.mSelectedStatement != null)
			{
				mSelectedNodeContext.mSelectedStatement.mStatementText = statementCmdTextExpressionEdit.Text.Trim();
				// Types to log are only written while that control is enabled; the apply-to
				// handler already empties them for result types that do not use them.
				if (statementTypesToLog.Enabled)
				{
					mSelectedNodeContext.mSelectedStatement.mTypesToLog = DBOptionsUtility.SplitStringAndReturnArray(statementTypesToLog.Text).ToList();
				}
				mSelectedNodeContext.mSelectedStatement.mExpectedProperties = DBOptionsUtility.SplitStringAndReturnArray(statementExpectedProperties.Text).ToList();
				mSelectedNodeContext.mSelectedStatement.mPrecondition = statementPreconditionExprEdit.Text.Trim();
				// Cursor type and location only apply to recordset statements, so other types keep
				// whatever values they had.
				if (mSelectedNodeContext.mSelectedStatement.mStatementType == (int)DBOptions.DBOptionsStatementTypes.DBOptionsStatementType_RecordSet)
				{
					mSelectedNodeContext.mSelectedStatement.mCursorType = ComboboxUtility.GetComboBoxItemData(statementCursorTypeCombobox);
					mSelectedNodeContext.mSelectedStatement.mCursorLocation = ComboboxUtility.GetComboBoxItemData(statementCursorLocationCombobox);
				}
			}
		}

		private void statementTypeComboxBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (mSelectedNodeContext.mSelectedStatement != null)
			{
				// The statement type is written to the model right away, not on the next save, so
				// the enabled states and the lock type check below see the new type.
				mSelectedNodeContext.mSelectedStatement.mStatementType = ComboboxUtility.GetComboBoxItemData(statementTypeComboBox);

				bool statementTypeIsRecordset = mSelectedNodeContext.mSelectedStatement.mStatementType == (int)DBOptions.DBOptionsStatementTypes.DBOptionsStatementType_RecordSet;
				// Recordset-only controls are shown for recordset statements but only become
				// editable when the schema allows editing.
				UpdateEnabledStateOfControlsOnStatementTypeChange(statementTypeIsRecordset, statementTypeIsRecordset && mSelectedNodeContext.mSelectedSchema.mAllowEditing);

				// A disabled lock type box cannot be wrong, so its read-only warning is removed;
				// otherwise the current lock type is rechecked.
				if (!statementLockTypeCombobox.Enabled)
				{
					readOnlyErrorProvider.Clear();
				}
				else
				{
					CheckReadOnlyLockTypeForRecordsetAndSetErrorProvider();
				}
			}
		}

		private void statementApplyToCombobox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (mSelectedNodeContext.mSelectedStatement != null)
			{
				mSelectedNodeContext.mSelectedStatement.mResultType = ComboboxUtility.GetComboBoxItemData(statementApplyToCombobox);

				DBOptions.DBOptionsResultTypes resultType = (DBOptions.DBOptionsResultTypes)mSelectedNodeContext.mSelectedStatement.mResultType;
				// Only Step and Property result types use per-row options such as types to log.
				bool rowOption = resultType == DBOptions.DBOptionsResultTypes.DBOptionsResultType_Step || resultType == DBOptions.DBOptionsResultTypes.DBOptionsResultType_Property;
				if (!rowOption)
				{
					// For other result types the types-to-log text is emptied, the model list is
					// rebuilt from that empty text, and any related error is cleared.
					statementTypesToLog.Text = "";
					mSelectedNodeContext.mSelectedStatement.mTypesToLog = DBOptionsUtility.SplitStringAndReturnArray(statementTypesToLog.Text).ToList();
					statementTypesToLogErrorProvider.Clear();
				}
				UpdateEnabledStateOfControlsOnResultTypeChange(rowOption, rowOption && mSelectedNodeContext.mSelectedSchema.mAllowEditing);
			}
		}

		private void traversingOptionbutton_Click(object sender, EventArgs e)
		{
			var isReadOnly = !mSelectedNodeContext.mSelectedSchema.mAllowEditing;
			// The traverse options dialog gets the current result type and log options, and opens
			// read-only when the schema is not editable.
			using (TraverseOptionsForm form = new TraverseOptionsForm(mEngine, mSelectedNodeContext.mSelectedStatement.mResultType, mSelectedNodeContext.mSelectedStatement.mLogOptions, isReadOnly))
			{
				// Log options are replaced only when the dialog is closed with OK; cancelling
				// keeps the previous options.
				if (form.ShowDialog() == DialogResult.OK)
				{
					mSelectedNodeContext.mSelectedStatement.mLogOptions = form.Options;
				}
			}
		}

		/// <summary>
		/// Copies column controls into the selected column. Fields tied to a control that may be
		/// disabled are only written while it is enabled, so a disabled control cannot overwrite
		/// the stored value.
		/// </summary>
		private void UpdateColumnFromControls()
		{
			if (mSelectedNodeContext.mSelectedColumn != null)
			{
				if (columnDirectionCombobox.Enabled)
				{
					mSelectedNodeContext.mSelectedColumn.mColumnDirection = ComboboxUtility.GetComboBoxItemData(columnDirectionCombobox);
				}
				mSelectedNodeContext.mSelectedColumn.mExpectedProperties = DBOptionsUtility.SplitStringAndReturnArray(columnExpectedProperties.Text).ToList();
				mSelectedNodeContext.mSelectedColumn.mPrecondition = columnPreconditionExprEdit.Text.Trim();
				if (columnExpressionExprEdit.Enabled)
				{
					mSelectedNodeContext.mSelectedColumn.mExpression = columnExpressionExprEdit.Text.Trim();
				}
				if (columnFormatCombobox.Enabled)
				{
					mSelectedNodeContext.mSelectedColumn.mFormat = columnFormatCombobox.Text;
				}
				if (columnPrimaryKeyCmdText.Enabled)
				{
					mSelectedNodeContext.mSelectedColumn.mPrimaryKeyStatementText = columnPrimaryKeyCmdText.Text;
				}
				// The foreign key combobox text may include a localized parent marker, which is
				// stripped before the name is kept.
				if (foreignKeyStatementCombobox.Enabled)
				{
					mSelectedNodeContext.mSelectedColumn.mForeignKeyStatementName = foreignKeyStatementCombobox.Text;
					RemoveParentEntryFromForeignKeyName();
				}
			}
		}

		private void RemoveParentEntryFromForeignKeyName()
		{
			object outArg = null;
			// The parent marker text comes from the DATABASEOPTIONS resources, so the check
			// follows the UI language.
			string parentText = mEngine.GetResourceString("DATABASEOPTIONS", PARENT, null, out outArg);
			int lastIndexofParent = mSelectedNodeContext.mSelectedColumn.mForeignKeyStatementName.LastIndexOf(parentText, StringComparison.Ordinal);
			// Only the last occurrence counts, and a marker at index 0 is left alone.
			if (lastIndexofParent > 0)
			{
				// If the marker starts at index 5 of a name, Remove(4) drops the character before
				// it and everything after, and Trim removes any remaining spaces.
				mSelectedNodeContext.mSelectedColumn.mForeignKeyStatementName = mSelectedNodeContext.mSelectedColumn.mForeignKeyStatementName.Remove(lastIndexofParent - 1).Trim(); // -1 to remove white space before parent
			}
		}

		private void columnTypeCombobox_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (mSelectedNodeContext.mSelectedColumn != null)
			{
				// Warns about a GUID key with an unsuitable type before the new type is stored.
				CheckGuidKeyDataType();

				int columnType = ComboboxUtility.GetComboBoxItemData(columnTypeCombobox);

				// Only DateTime and Binary columns take a format.
				bool columnTypeHasFormat = columnType == (int)DBOptions.DBOptionsColumnTypes.DBOptionsColumnType_DateTime || columnType == (int)DBOptions.DBOptionsColumnTypes.DBOptionsColumnType_Binary;
				// Allow input of format only for data types that support a format
				columnFormatCombobox.Enabled = columnTypeHasFormat;
				columnFormatLabel.Enabled = columnTypeHasFormat;

				switch (columnType)
				{
					case (int)DBOptions.DBOptionsColumnTypes.DBOptionsColumnType_Bstr:
					case (int)DBOptions.DBOptionsColumnTypes.DBOptionsColumnType_GUID:
					case (int)DBOptions.DBOptionsColumnTypes.DBOptionsColumnType_VarChar:
					case (int)DBOptions.DBOptionsColumnTypes.DBOptionsColumnType_Binary:
						columnSizeCombobox.Enabled = true;
						columnSizeLabel.Enabled = true;
						// Text-like and binary types need a size; an empty size picks the first
						// list entry and stores it as a double in mSize.
						if (string.IsNullOrEmpty(columnSizeCombobox.Text))
						{
							columnSizeCombobox.SelectedIndex = 0;
							mSelectedNodeContext.mSelectedColumn.mSize = Convert.ToDouble(columnSizeCombobox.Text);
						}
						break;
					default:
						columnSizeCombobox.Enabled = false;
						columnSizeLabel.Enabled = false;
						break;
				}
				if (columnTypeHasFormat)
				{
					PopulateColumnFormatComboBox(columnType);

					// This compares against mColumnType before it is overwritten below: a changed
					// type resets the format to the first entry, and the same type restores the
					// stored format.
					if (mSelectedNodeContext.mSelectedColumn.mColumnType != columnType) // Different type selected
					{
						columnFormatCombobox.SelectedIndex = 0;
					}
					else // Same type, Refresh if selected value is modified
					{
						columnFormatCombobox.Text = mSelectedNodeContext.mSelectedColumn.mFormat;
					}
				}
				else
				{
					// Types without a format clear both the selection and any typed text.
					columnFormatCombobox.SelectedIndex = -1;
					columnFormatCombobox.Text = "";
				}
				// The model type is set only after the format comparison above, which depends on
				// the old value.
				mSelectedNodeContext.mSelectedColumn.mColumnType = columnType;
				DBOptions.DBOptionsColumnTypes columnTypeEnum = (DBOptions.DBOptionsColumnTypes)columnType;
				// The expression editor's allowed result types follow the new column type and the
				// current expression.
				columnExpressionExprEdit.RequiredTypes = DBOptionsUtility.GetExpressionType(columnTypeEnum, mSelectedNodeContext.mSelectedColumn.mExpression);
				CheckBinaryColumnDataAndSetErrorProvider();
			}
		}

		/// <summary>
		/// Only warns, changing nothing, when the primary key type is StoreGuid and the column type
		/// is not Bstr, GUID or Binary.
		/// </summary>
		private void CheckGuidKeyDataType()
		{
			// Validate if column data type is correct for GUID key
			if (ComboboxUtility.GetComboBoxItemData(columnPrimaryKeyTypeCombobox) == (int)DBOptions.DBOptionsPrimaryKeyTypes.DBOptionsPrimaryKeyType_StoreGuid)
			{
				int columnType = ComboboxUtility.GetComboBoxItemData(columnTypeCombobox);
				switch (columnType)
				{
					case (int)DBOptions.DBOptionsColumnTypes.DBOptionsColumnType_Bstr:
					case (int)DBOptions.DBOptionsColumnTypes.DBOptionsColumnType_GUID:
					case (int)DBOptions.DBOptionsColumnTypes.DBOptionsColumnType_Binary:
						break;
					default:
						DBOptionsUtility.ShowErrorMessageBox(mEngine, DBOptionsUtility.Translate(mEngine, GUID_DATATYPE_HELP), null, MessageBoxIcon.Warning);
						break;
				}
			}
		}

		private void primaryKeyCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// mPrimaryKeyCheckStateChanging suppresses this handler while the check state is being
			// set without user intent.
			if (!mPrimaryKeyCheckStateChanging)
			{
				if (primaryKeyCheckBox.CheckState == CheckState.Checked)
				{
					if (!mPrimaryKeyCheckStateChanging)
					{
						// Selecting the first key type raises
						// columnPrimaryKeyTypeCombobox_SelectedIndexChanged, which stores that
						// type in the column when it is not NotKey; ValidateForMultiplePrimaryKey
						// below reads that stored type.
						columnPrimaryKeyTypeCombobox.SelectedIndex = 0;
					}
					if (ValidateForMultiplePrimaryKey())
					{
						// Unchecking here raises this handler again, and its unchecked branch
						// clears the type selection, command text and key type.
						primaryKeyCheckBox.CheckState = CheckState.Unchecked;
					}
					else
					{
						// A valid primary key excludes a foreign key on the same column.
						columnForeignKeyCheckbox.CheckState = CheckState.Unchecked;
					}
				}
				else
				{
					// Unchecking clears the type selection and command text and marks the column
					// as not a key.
					columnPrimaryKeyTypeCombobox.SelectedIndex = -1;
					columnPrimaryKeyCmdText.Text = "";
					if (mSelectedNodeContext.mSelectedColumn != null)
					{
						mSelectedNodeContext.mSelectedColumn.mPrimaryKeyStatementText = "";
						mSelectedNodeContext.mSelectedColumn.mPrimaryKeyType = (int)DBOptions.DBOptionsPrimaryKeyTypes.DBOptionsPrimaryKeyType_NotKey;
					}
				}
				bool schemaIsEditable = mSelectedNodeContext.mSelectedSchema.mAllowEditing;
				// The type combobox is editable only when the box is checked and the schema allows
				// editing.
				bool primaryKeyChecked = (primaryKeyCheckBox.CheckState == CheckState.Checked) && schemaIsEditable;
				UpdateEnabledStateOfPrimaryKeyTypeCombobox(primaryKeyChecked);

				bool columnExpressionCanBeEnabled = CanEnableColumnValueExpressionControl();
				UpdateEnabledStateOfColumnExpression(columnExpressionCanBeEnabled, columnExpressionCanBeEnabled && schemaIsEditable);
			}
		}

		private bool CanEnableColumnValueExpressionControl()
		{
			bool primaryKeyChecked = (primaryKeyCheckBox.CheckState == CheckState.Checked);
			bool foreignKeyChecked = (columnForeignKeyCheckbox.CheckState == CheckState.Checked);

			return (!primaryKeyChecked && !foreignKeyChecked) || 
				(primaryKeyChecked && mSelectedNodeContext.mSelectedColumn.mPrimaryKeyType == (int)DBOptions.DBOptionsPrimaryKeyTypes.DBOptionsPrimaryKeyType_AutoGenerated &&
				mSelectedNodeContext.mSelectedStatement.mStatementType == (int)DBOptions.DBOptionsStatementTypes.DBOptionsStatementType_Procedure &&
				mSelectedNodeContext.mSelectedColumn.mColumnDirection == (int)DBOptions.DBOptionsColumnDirections.DBOptionsColumnDirection_InOut) ||
				(mSelectedNodeContext.mSelectedColumn.mPrimaryKeyType == (int)DBOptions.DBOptionsPrimaryKeyTypes.DBOptionsPrimaryKeyType_UseExpression);
		}

		// Multiple primary keys are invalid. So, if any other column in the statement (excluding the current column) has primary key checked, warn the user. 
		// And uncheck the primary key checkbox and reset primary key type
		private bool ValidateForMultiplePrimaryKey()
		{
			DBOptionsColumn selectedColumn = mSelectedNodeContext.mSelectedColumn;
			bool isMultiplePrimaryKeyFound = false;

			// A column that is not a key cannot conflict, so the check only runs for key columns.
			if (selectedColumn.mPrimaryKeyType != (int)DBOptions.DBOptionsPrimaryKeyTypes.DBOptionsPrimaryKeyType_NotKey)
			{
				// The loop does not stop at the first conflict, so one warning is shown for each
				// other key column in the statement, and any of them makes the result true.
				foreach (DBOptionsColumn column in mSelectedNodeContext.mSelectedStatement)
				{
					if (column != selectedColumn && column.mPrimaryKeyType != (int)DBOptions.DBOptionsPrimaryKeyTypes.DBOptionsPrimaryKeyType_NotKey)
					{
						isMultiplePrimaryKeyFound = true;
						selectedColumn.mPrimaryKeyType = (int)DBOptions.DBOptionsPrimaryKeyTypes.DBOptionsPrimaryKeyType_NotKey;
						selectedColumn.mPrimaryKeyStatementText = "";
						DBOptionsUtility.ShowErrorMessageBox(mEngine, DBOptionsUtility.Translate(mEngine, MULTIPLE_PRIMARY_KEY_WARNING, column.mName, selectedColumn.mName), null, MessageBoxIcon.Warning);
					}
				}
			}
			return isMultiplePrimaryKeyFound;
		}

		private void columnPrimaryKeyTypeCombobox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Ignored while the primary key check state is changing without user intent.
			if (mSelectedNodeContext.mSelectedColumn != null && !mPrimaryKeyCheckStateChanging)
			{
				int primaryKeyType = ComboboxUtility.GetComboBoxItemData(columnPrimaryKeyTypeCombobox);
				// NotKey selections leave the model and controls untouched.
				if (primaryKeyType != (int)DBOptions.DBOptionsPrimaryKeyTypes.DBOptionsPrimaryKeyType_NotKey)
				{
					CheckGuidKeyDataType();

					mSelectedNodeContext.mSelectedColumn.mPrimaryKeyType = primaryKeyType;
					// Only the three GetValueFrom types read the key from a statement or
					// procedure; every other type clears the command text.
					bool primaryKeyTypeIsNotCommand = primaryKeyType != (int)DBOptions.DBOptionsPrimaryKeyTypes.DBOptionsPrimaryKeyType_GetValueFromStatement &&
						primaryKeyType != (int)DBOptions.DBOptionsPrimaryKeyTypes.DBOptionsPrimaryKeyType_GetValueFromStoredProcReturnValue &&
						primaryKeyType != (int)DBOptions.DBOptionsPrimaryKeyTypes.DBOptionsPrimaryKeyType_GetValueFromStoredProc;
					if (primaryKeyTypeIsNotCommand)
					{
						columnPrimaryKeyCmdText.Text = "";
					}
					// The command text is editable only for those types, with the box checked and
					// the schema editable.
					bool primaryKeyCmdTextEnabled = primaryKeyCheckBox.Checked && !primaryKeyTypeIsNotCommand && mSelectedNodeContext.mSelectedSchema.mAllowEditing;
					UpdateEnabledStateOfPrimaryCmdText(primaryKeyCmdTextEnabled);

					bool columnExpressionCanBeEnabled = CanEnableColumnValueExpressionControl();
					UpdateEnabledStateOfColumnExpression(columnExpressionCanBeEnabled, columnExpressionCanBeEnabled && mSelectedNodeContext.mSelectedSchema.mAllowEditing);
				}
			}
		}

		private void columnForeignKeyCheckbox_CheckedChanged(object sender, EventArgs e)
		{
			if (!mForeignKeyCheckStateChanging)
			{
				// Checking a foreign key unchecks the primary key, which runs that handler's
				// clearing branch, and preselects the first foreign key statement.
				if (columnForeignKeyCheckbox.CheckState == CheckState.Checked)
				{
					primaryKeyCheckBox.CheckState = CheckState.Unchecked;
					foreignKeyStatementCombobox.SelectedIndex = 0;
				}
				else
				{
					// Unchecking clears the selection, the column's stored statement name and the
					// typed text.
					foreignKeyStatementCombobox.SelectedIndex = -1;
					if (mSelectedNodeContext.mSelectedColumn != null)
					{
						mSelectedNodeContext.mSelectedColumn.mForeignKeyStatementName = "";
					}
					foreignKeyStatementCombobox.Text = "";
				}
				// Any earlier dependency error is dropped whichever way the box changed; it is
				// checked again later.
				foreignKeyDepedencyErrorProvider.Clear();

				bool schemaIsEditable = mSelectedNodeContext.mSelectedSchema.mAllowEditing;
				bool foreignKeyChecked = (columnForeignKeyCheckbox.CheckState == CheckState.Checked) && schemaIsEditable;
				UpdateEnabledStateOfForeignKeyStatementCombobox(foreignKeyChecked);

				bool columnExpressionCanBeEnabled = CanEnableColumnValueExpressionControl();
				UpdateEnabledStateOfColumnExpression(columnExpressionCanBeEnabled, columnExpressionCanBeEnabled && schemaIsEditable);
			}
		}

		/// <summary>
		/// This event method Imports the selected schemas from file
		/// </summary>
		private void ImportSchema()
		{
			try
			{
				object outArg = null;
				string importDialogTitle = mEngine.GetResourceString("DATABASEOPTIONS", IMPORT_DB_SCHEMA, null, out outArg);
				string importButtonName = mEngine.GetResourceString("DATABASEOPTIONS", IMPORT, null, out outArg);
				string dataFilesString = mEngine.GetResourceString("DATABASEOPTIONS", DATAFILES, null, out outArg);
				string[] importPath, fileNames;

				// "DataFiles" resource string is used to show proper language file type. Keep the giving resource as instead of translated string.
				if (mEngine.DisplayFileDialog(importDialogTitle, importButtonName, "", out importPath, out fileNames, 1155, "ini", 4096, dataFilesString + "|*.ini||") && importPath != null)
				{
					// Only the first returned path is imported, and the wait cursor is set only
					// after the dialog returns a path.
					Cursor.Current = Cursors.WaitCursor;
					object schemaObject = null;
					int nodeCount = treeView.Nodes.Count;
					// The result type tells whether schemaObject holds a schema collection or a
					// single schema.
					ImportedSchemaType schemaObjectType = mDBDialogDataUtility.ImportSchema(importPath[0], ref schemaObject);
					if (schemaObject != null) // If issues occur while reading from ini file, each schema is ignored and schemaObject will be null if there are no valid schemas
					{
						if (schemaObjectType == ImportedSchemaType.ImportedSchemaType_Schemas)
						{
							DBOptionsSchemas importedSchemas = schemaObject as DBOptionsSchemas;
							foreach (DBOptionsSchema schema in importedSchemas)
							{
								// Each schema node is inserted before the last root node, so that
								// node stays at the end.
								InsertSchemaNode(schema.mName, treeView.Nodes.Count - 1);
							}
							// With 2 schemas before the import (3 nodes) and 2 imported, the tree
							// has 5 nodes and index 5 - 2 - 1 = 2 selects the first imported
							// schema.
							treeView.SelectedNode = treeView.Nodes[treeView.Nodes.Count - importedSchemas.Count - 1];
						}
						else if (schemaObjectType == ImportedSchemaType.ImportedSchemaType_Schema)
						{
							DBOptionsSchema importedSchema = schemaObject as DBOptionsSchema;
							InsertSchemaNode(importedSchema.mName, treeView.Nodes.Count - 1);
							// A single import lands just before the last node, at Count - 2.
							treeView.SelectedNode = treeView.Nodes[treeView.Nodes.Count - 2];
						}
						// When the tree had no schemas before the import, the newly selected
						// schema is also checked.
						if (nodeCount == 1)
						{
							treeView.SelectedNode.Checked = true;
						}
						treeView.Focus();
					}
					else if (schemaObjectType == ImportedSchemaType.ImportedSchemaType_NoSchema)
					{
						// Only the NoSchema result warns; a null object with another result type
						// shows nothing.
						DBOptionsUtility.ShowErrorMessageBox(mEngine, DBOptionsUtility.Translate(mEngine, NO_SCHEMAS_FOUND), null, MessageBoxIcon.Warning);
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure during import is shown in a message box rather than propagated.
				DBOptionsUtility.ShowErrorMessageBox(mEngine, ex.Message, ex);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// This event method Exports the schemas to selected file
		/// </summary>
		private void ExportSchema()
		{
			try
			{
				// The export choice box is told whether the right-click insert position of the
				// schema list is active.
				bool rightClickToInsertSchema = ((mSelectedNodeContext.mSelectedNodeType == NodeType.NodeType_Schema) && IsRightClickToInsertElement());
				using (ExportMessageBox msgBox = new ExportMessageBox(mEngine, rightClickToInsertSchema))
				{
					// Cancelling the choice box ends the export before the file dialog opens.
					if (msgBox.ShowDialog() == DialogResult.OK)
					{
						object outArg = null;
						string exportDialogTitle = mEngine.GetResourceString("DATABASEOPTIONS", EXPORT_DB_SCHEMA, null, out outArg);
						string exportButtonName = mEngine.GetResourceString("DATABASEOPTIONS", EXPORT, null, out outArg);
						string dataFilesString = mEngine.GetResourceString("DATABASEOPTIONS", DATAFILES, null, out outArg);
						string[] exportPath, fileNames;
						ExportSchemaType schemaType = msgBox.Option;

						// "DataFiles" resource string is used to show proper language file type. Keep the giving resource as instead of translated string.
						bool displayStatus = mEngine.DisplayFileDialog(exportDialogTitle, exportButtonName, "", out exportPath, out fileNames, 1219, "ini", 6, dataFilesString + "|*.ini||");
						// The wait cursor is set even when the file dialog is cancelled, and
						// finally resets it.
						Cursor.Current = Cursors.WaitCursor;
						if (displayStatus && exportPath != null)
						{
							// Update all the db option logging changes before exporting. Also checks if there is an existing matching schema name for import
							SaveControlSettingsOfSelectedNode();
							// Either every schema or only the selected one is written to the first
							// chosen path, after pending edits are saved.
							if (schemaType == ExportSchemaType.ExportSchemaType_AllSchemas)
							{
								mDBDialogDataUtility.ExportAllSchemas(exportPath[0]);
							}
							else
							{
								mDBDialogDataUtility.ExportSelectedSchema(exportPath[0], mSelectedNodeContext.mSelectedSchema);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				DBOptionsUtility.ShowErrorMessageBox(mEngine, ex.Message, ex);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// This event method handles OK button click where schemas and database logging options are validated and written out to the xml file
		/// </summary>
		private void okButton_Click(object sender, EventArgs e)
		{
			// The flag makes SaveOptions set DialogResult, which closes the dialog, after
			// validation passes.
			mIsOKButtonPressed = true;
			// Perform All Schema Validations
			ValidateOptionsAndSave();
		}

		/// <summary>
		/// This method triggers the form to update the configuration with changed contents in controls of currently selected node
		/// </summary>
		private void SaveControlSettingsOfSelectedNode()
		{
			// Nothing is written when no schema is selected or the schema is not editable, so
			// edits in a read-only schema are never stored.
			if (mSelectedNodeContext.mSelectedSchema != null && mSelectedNodeContext.mSelectedSchema.mAllowEditing)
			{
				if (mSelectedNodeContext.mSelectedNodeType == NodeType.NodeType_Schema)
				{
					UpdateSchemaFromControls();
				}
				else if (mSelectedNodeContext.mSelectedNodeType == NodeType.NodeType_Statement)
				{
					UpdateStatementFromControls();
				}
				else if (mSelectedNodeContext.mSelectedNodeType == NodeType.NodeType_Column)
				{
					UpdateColumnFromControls();
				}
			}
		}

		/// <summary>
		/// This method can be used by either OK button or the error dialog to validate the current configuration before updating and
		/// saving them
		/// </summary>
		/// <param name="fromErrorDialog">True if called from Error Dialog, False if called from OK button</param>
		internal void ValidateOptionsAndSave(bool fromErrorDialog = false)
		{
			// Errors from an earlier run are cleared before validating again.
			mErrorDisplayUtility.Clear();
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				// Logging options and the selected node's controls are pulled into the model first
				// so validation sees the current edits.
				UpdateLoggingOptionsFromControls();
				SaveControlSettingsOfSelectedNode();
				string errorMessage = "";
				int errorCount = 0;
				ValidateLoggingOptionsAndDataLinkTab(fromErrorDialog);
				bool usesStoredProcedure = false;
				ValidateOptionsInSchema(ref usesStoredProcedure, ref errorMessage, ref errorCount);
				// The on-the-fly logging warning is only shown from the OK path, when a stored
				// procedure is used.
				if (!fromErrorDialog && usesStoredProcedure)
				{
					if (mDBDialogDataUtility.GetDBOptionsLogging().mUseOnTheFlyLogging)
					{
						DBOptionsUtility.ShowErrorMessageBox(mEngine, DBOptionsUtility.Translate(mEngine, ON_THE_FLY_FOREIGN_KEY_WARNING), null, MessageBoxIcon.Warning, DBOptionsUtility.Translate(mEngine, WARNING));
					}
				}
				// Any error, or an error dialog already open, sends the collected messages to the
				// error dialog instead of saving.
				if (mErrorDisplayUtility.ShouldDisplayErrorDialog() || IsErrorDialogDisplayed)
				{
					LaunchErrorTextBox(errorMessage);
				}
				else
				{
					SaveOptions();
				}
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}


		/// <summary>
		/// This method writes out both the schemas and DB options without any validation checks
		/// </summary>
		internal void SaveOptionsAndSchema()
		{
			// The same write as ValidateOptionsAndSave, without any validation, and the dialog
			// result is still set only after OK was pressed.
			try
			{
				Cursor.Current = Cursors.WaitCursor;
				UpdateLoggingOptionsFromControls();
				SaveControlSettingsOfSelectedNode();
				SaveOptions();
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		private void SaveOptions()
		{
			// Write some database options parameters
			DBOptionsLogging logging = mDBDialogDataUtility.GetDBOptionsLogging();

			// Remove DB transaction mode setting in ini as this option is no longer supported.
			if (onTheFlyCheckbox.Checked)
			{
				// With on-the-fly logging checked, transaction processing is switched off before
				// writing.
				logging.mUseTransactionProcessing = false;
			}
			// The change count rises on every save and wraps: a count of 65535 becomes 65536,
			// which resets to 0.
			logging.mChangeCount++;
			if (logging.mChangeCount > 65535) // Higher value would result in exception while writing to ini integer
			{
				logging.mChangeCount = 0;
			}
			mDBDialogDataUtility.WriteDBOptionsLoggingAndSchemas();
			// Only the OK path sets DialogResult, which closes the modal form; saves started from
			// the error dialog leave it open.
			if (mIsOKButtonPressed)
			{
				DialogResult = DialogResult.OK;
			}
		}
		#endregion

		private void ValidateConnectionStringExpression()
		{
			// Logs an error only when logging is enabled and the expression text is exactly two
			// double-quote characters. The error text is the localized missing-value message, and
			// the name shown is the translated connection string control name.
			if (disableDBLoggingCheckbox.CheckState == CheckState.Unchecked && connectionStringExprEdit.Text == "\"\"")
			{
				object outArg = null;
				string text = mEngine.GetResourceString("DATABASEOPTIONS", EDIT_MISSING_VALUE, null, out outArg) + "\r\n";
				string columnName = DBOptionsUtility.Translate(mEngine, ErrorControlConstants.CONNECTION_STRING_CONTROL);
				mErrorDisplayUtility.SetLoggingOptionsError(connectionStringExprEdit, text, columnName);
			}
		}
	}
}
