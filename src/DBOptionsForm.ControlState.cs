/*
 * Keeps the database options dialog's schema, statement and column panels in step with a
 * three-level tree of schemas, statements and columns, and writes a few edits back into the
 * logging options. Tree events drive everything: selecting a node first records it in
 * mSelectedNodeContext, then the matching UpdateControlsOf* method loads the model values into the
 * controls, validates them and recomputes which controls are enabled. Enabled states come from the
 * schema's allow-editing flag, whether the level has nodes, and the selected statement, result,
 * column or key type. Tree levels fill lazily: each unexpanded node holds one "dummy" child that
 * is swapped for real nodes on first expansion. Each level ends in an italic placeholder node that
 * disables the editing panels when it is selected.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using ADODB;
using NationalInstruments.TestStand.Interop.API;
using static TSDBOptions.DBOptions;
using NationalInstruments.TestStand.Interop.UI;

namespace TSDBOptions
{
    internal partial class DBOptionsForm : System.Windows.Forms.Form
    {
        #region User Code
        // This method invoked on change of Connection Status Text
        private void connectionStringExprEdit_Change(object sender, EventArgs e)
        {
            // Copies the text into the logging options on every change, so the stored connection
            // string always matches what the control shows.
            mDBDialogDataUtility.GetDBOptionsLogging().mConnectionString = connectionStringExprEdit.Text;
        }
        #endregion

        #region UI State Change Method

        /// <summary>
        /// Loads the selected schema into the schema panel, or blanks the panel when there is none,
        /// and then refreshes which of its controls can be edited.
        /// </summary>
        private void UpdateControlsOfSelectedSchema()
        {
            if (mSelectedNodeContext.mSelectedSchema != null)
            {
                schemaName.Text = mSelectedNodeContext.mSelectedSchema.mName;
                schemaComment.Text = mSelectedNodeContext.mSelectedSchema.mComment;

                // The flag is held true only while the checkbox is set from the model, which marks
                // this assignment as a load rather than a user click.
                mAllowEditingChanging = true;
                allowEditingCheckbox.Checked = mSelectedNodeContext.mSelectedSchema.mAllowEditing;
                mAllowEditingChanging = false;
            }
            else
            {
                // With no schema selected, the panel is blanked and allow-editing is unchecked, so
                // the read-only state computed next follows.
                schemaName.Text = "";
                schemaComment.Text = "";
                allowEditingCheckbox.Checked = false;
            }

            // This runs after the values are loaded because the enabled state depends on the
            // schema's allow-editing flag.
            UpdateEnabledStateOfControlsOnSchemaPanel();
        }

        /// <summary>
        /// Loads the selected statement into the statement panel and validates it, or resets the
        /// panel to defaults, and always finishes by recomputing enabled states.
        /// </summary>
        internal void UpdateControlsOfSelectedStatement()
        {
            if (mSelectedNodeContext.mSelectedStatement != null)
            {
                // Publish up-to-date data in the controls
                statementTextbox.Text = mSelectedNodeContext.mSelectedStatement.mName;

                // Combobox selections are matched by the stored integer item data, not by the
                // index or the display text.
                ComboboxUtility.SetComboBoxUsingItemData(statementTypeComboBox, mSelectedNodeContext.mSelectedStatement.mStatementType);
                statementCmdTextExpressionEdit.Text = mSelectedNodeContext.mSelectedStatement.mStatementText;

                ComboboxUtility.SetComboBoxUsingItemData(statementApplyToCombobox, mSelectedNodeContext.mSelectedStatement.mResultType);

                // A non-null list is joined into one line for display by TrimAndAppendFromList;
                // otherwise the textbox is cleared, so text from a previously selected statement
                // does not linger.
                if(mSelectedNodeContext.mSelectedStatement.mTypesToLog != null  && 
                   string.IsNullOrEmpty(mSelectedNodeContext.mSelectedStatement.mTypesToLog.ToString()) == false)
                {
                    List<string> typesToLog = mSelectedNodeContext.mSelectedStatement.mTypesToLog;
                    statementTypesToLog.Text = DBOptionsUtility.TrimAndAppendFromList(typesToLog);
                }
                else
                {
                    statementTypesToLog.Text = "";
                }

                if(mSelectedNodeContext.mSelectedStatement.mExpectedProperties != null &&
                   string.IsNullOrEmpty(mSelectedNodeContext.mSelectedStatement.mExpectedProperties.ToString()) == false)
                {
                    List<string> expectedProperties = mSelectedNodeContext.mSelectedStatement.mExpectedProperties;
                    statementExpectedProperties.Text = DBOptionsUtility.TrimAndAppendFromList(expectedProperties);
                }
                else
                {
                    statementExpectedProperties.Text = "";
                }

                statementPreconditionExprEdit.Text = mSelectedNodeContext.mSelectedStatement.mPrecondition;

                ComboboxUtility.SetComboBoxUsingItemData(statementCursorTypeCombobox, mSelectedNodeContext.mSelectedStatement.mCursorType);
                ComboboxUtility.SetComboBoxUsingItemData(statementCursorLocationCombobox, mSelectedNodeContext.mSelectedStatement.mCursorLocation);
                ComboboxUtility.SetComboBoxUsingItemData(statementLockTypeCombobox, mSelectedNodeContext.mSelectedStatement.mLockType);

                // Validation runs only for a real statement; the else branch clears the same three
                // error providers instead of validating defaults.
                ValidateSelectedStatementControls();
            }
            else
            {
                // Defaults for a blank panel are a record-set statement applied to the UUT,
                // server-side cursor, and unspecified cursor and lock types.
                statementTextbox.Text = "";

                ComboboxUtility.SetComboBoxUsingItemData(statementTypeComboBox, (int)DBOptionsStatementTypes.DBOptionsStatementType_RecordSet);
                // The command text is an expression, so the default is written with embedded
                // quotes to make it a string literal.
                statementCmdTextExpressionEdit.Text = "\"SELECT * FROM\"";

                ComboboxUtility.SetComboBoxUsingItemData(statementApplyToCombobox, (int)DBOptionsResultTypes.DBOptionsResultType_UUT);

                statementTypesToLog.Text = "";
                statementExpectedProperties.Text = "";
                statementPreconditionExprEdit.Text = "";

                ComboboxUtility.SetComboBoxUsingItemData(statementCursorTypeCombobox, (int)DBOptionsCursorTypes.DBOptionsCursorType_Unspecified);

                ComboboxUtility.SetComboBoxUsingItemData(statementCursorLocationCombobox, (int)DBOptionsCursorLocations.DBOptionsCursorLocation_Server);

                ComboboxUtility.SetComboBoxUsingItemData(statementLockTypeCombobox, (int)DBOptionsLockTypes.DBOptionsLockType_Unspecified);

                // The expected-properties provider is shared with the column panel, so it is
                // cleared here as well as there.
                expectedPropertiesErrorProvider.Clear();
                statementTypesToLogErrorProvider.Clear();
                readOnlyErrorProvider.Clear();
            }

            UpdateEnabledStateOfControlsOnStatementsPanel();
        }

        /// <summary>
        /// Flags each invalid list field with its own error provider and then checks the lock type
        /// against the record-set settings.
        /// </summary>
        private void ValidateSelectedStatementControls()
        {
            ValidateInputStringAndSetErrorProvider(statementExpectedProperties.Text, expectedPropertiesErrorProvider, statementExpectedProperties);
            ValidateInputStringAndSetErrorProvider(statementTypesToLog.Text, statementTypesToLogErrorProvider, statementTypesToLog);
           
            CheckReadOnlyLockTypeForRecordsetAndSetErrorProvider();
        }

        /// <summary>
        /// Returns whether the engine-aware check accepts the string. On failure the translated
        /// invalid-input message is attached to the given control; on success the provider is
        /// cleared, so an earlier error disappears once the text is corrected.
        /// </summary>
        private bool ValidateInputStringAndSetErrorProvider(string inputString, ErrorProvider errorProvider, Control control)
        {
            bool isValidInputString = DBOptionsUtility.isInputStringValid(mEngine, inputString);

            if(isValidInputString == false)
            {
                SetErrorProvider(errorProvider, DBOptionsUtility.Translate(mEngine, INVALID_INPUT_STRING), control);
            }
            else
            {
                errorProvider.Clear();
            }

            return isValidInputString;
        }

        /// <summary>
        /// Loads the selected column into the column panel. The order matters: the type combobox is
        /// set before it is read back for the size, and guard flags are raised around the key
        /// checkboxes.
        /// </summary>
        private void UpdateControlsOfSelectedColumn()
        {
            if (mSelectedNodeContext.mSelectedColumn != null)
            {
                // The foreign-key statement list is refilled before the stored foreign-key name is
                // looked up in it further down.
                ColumnForeignKeyStatementName_Fill();
                // Clearing the key type first matters because the non-key branch below never
                // touches this combobox, so a previous column's key type would otherwise stay
                // selected.
                columnPrimaryKeyTypeCombobox.SelectedIndex = -1;

                columnName.Text = mSelectedNodeContext.mSelectedColumn.mName;
                columnFormatCombobox.Text = mSelectedNodeContext.mSelectedColumn.mFormat;

                ComboboxUtility.SetComboBoxUsingItemData(columnTypeCombobox, mSelectedNodeContext.mSelectedColumn.mColumnType);

                // Only stored procedures support parameter directions other than input.
                if (mSelectedNodeContext.mSelectedStatement.mStatementType != (int)DBOptionsStatementTypes.DBOptionsStatementType_Procedure)
                {
                    // This writes back into the model, so opening a column under a non-procedure
                    // statement resets its stored direction to input.
                    mSelectedNodeContext.mSelectedColumn.mColumnDirection = (int)DBOptionsColumnDirections.DBOptionsColumnDirection_Input;
                }

                // For non-procedure statements the direction written just above is what gets
                // displayed here.
                ComboboxUtility.SetComboBoxUsingItemData(columnDirectionCombobox, mSelectedNodeContext.mSelectedColumn.mColumnDirection);

                columnPreconditionExprEdit.Text = mSelectedNodeContext.mSelectedColumn.mPrecondition;

                if (mSelectedNodeContext.mSelectedColumn.mExpectedProperties != null &&
                    string.IsNullOrEmpty(mSelectedNodeContext.mSelectedColumn.mExpectedProperties.ToString()) == false)
                {
                    List<string> expectedProperties = mSelectedNodeContext.mSelectedColumn.mExpectedProperties;
                    columnExpectedProperties.Text = DBOptionsUtility.TrimAndAppendFromList(expectedProperties);
                }
                else
                {
                    columnExpectedProperties.Text = "";
                }

                columnExpressionExprEdit.Text = mSelectedNodeContext.mSelectedColumn.mExpression;

                // Size is shown only for the five listed types. For any other type the size
                // combobox keeps its previous text, and the enabled-state pass later disables it.
                string colSize = mSelectedNodeContext.mSelectedColumn.mSize.ToString();
                // The type is read back from the combobox just set, so the switch works on what
                // the control actually selected.
                Int32 colType = ComboboxUtility.GetComboBoxItemData(columnTypeCombobox);

                switch (colType)
                {
                    case (int)DBOptionsColumnTypes.DBOptionsColumnType_Bstr:
                    case (int)DBOptionsColumnTypes.DBOptionsColumnType_VarChar:
                    case (int)DBOptionsColumnTypes.DBOptionsColumnType_Binary:
                    case (int)DBOptionsColumnTypes.DBOptionsColumnType_DateTime:
                    case (int)DBOptionsColumnTypes.DBOptionsColumnType_GUID:
                        {
                            columnSizeCombobox.Text = colSize;
                            break;
                        }
                }

                // The flag is true only while the key checkbox and command text are set from the
                // model, marking these changes as a load rather than user input.
                mPrimaryKeyCheckStateChanging = true;
                // Any key type other than NotKey counts as a primary key. That value checks the
                // box and selects the type; NotKey leaves the type combobox at the cleared
                // selection from above.
                if (mSelectedNodeContext.mSelectedColumn.mPrimaryKeyType != (int)DBOptionsPrimaryKeyTypes.DBOptionsPrimaryKeyType_NotKey)
                {
                    primaryKeyCheckBox.CheckState = CheckState.Checked;
                    ComboboxUtility.SetComboBoxUsingItemData(columnPrimaryKeyTypeCombobox,
                                                             mSelectedNodeContext.mSelectedColumn.mPrimaryKeyType);
                }
                else
                {
                    primaryKeyCheckBox.CheckState = CheckState.Unchecked;
                }

                columnPrimaryKeyCmdText.Text = mSelectedNodeContext.mSelectedColumn.mPrimaryKeyStatementText;
                mPrimaryKeyCheckStateChanging = false;

                mForeignKeyCheckStateChanging = true;
                // A column counts as a foreign key exactly when it stores a non-empty foreign-key
                // statement name.
                if (!string.IsNullOrEmpty(mSelectedNodeContext.mSelectedColumn.mForeignKeyStatementName))
                {
                    columnForeignKeyCheckbox.CheckState = CheckState.Checked;
                    // The name is matched against the item strings refilled at the start of this
                    // method.
                    ComboboxUtility.SetComboBoxUsingItemString(foreignKeyStatementCombobox,
                                                               mSelectedNodeContext.mSelectedColumn.mForeignKeyStatementName);
                }
                else
                {
                    columnForeignKeyCheckbox.CheckState = CheckState.Unchecked;
                    foreignKeyStatementCombobox.Text = "";
                }
                mForeignKeyCheckStateChanging = false;

                // Update expression selector
                DBOptionsColumnTypes dbColType = (DBOptionsColumnTypes)mSelectedNodeContext.mSelectedColumn.mColumnType;
                
                // The expression editor's accepted types are derived from both the column type and
                // its current expression.
                columnExpressionExprEdit.RequiredTypes =
                    DBOptionsUtility.GetExpressionType(dbColType, mSelectedNodeContext.mSelectedColumn.mExpression);

                // Validation runs only when a column exists; the blank-panel branch clears the
                // same error providers instead.
                ValidateSelectedColumnControls();
            }
            else
            {
                // Defaults for a blank panel are a Bstr column, the first size entry, no format,
                // NotKey, no foreign key and no type restriction on the expression.
                columnName.Text = "";

                ComboboxUtility.SetComboBoxUsingItemData(columnTypeCombobox, (int)DBOptionsColumnTypes.DBOptionsColumnType_Bstr);

                columnPreconditionExprEdit.Text = "";
                columnExpressionExprEdit.Text = "";
                columnExpectedProperties.Text = "";
                columnSizeCombobox.SelectedIndex = 0;
                columnFormatCombobox.SelectedIndex = -1;

                // The key type is deselected and then set to NotKey through item data, so the
                // combobox ends on NotKey if that item exists.
                columnPrimaryKeyTypeCombobox.SelectedIndex = -1;
                ComboboxUtility.SetComboBoxUsingItemData(columnPrimaryKeyTypeCombobox, (int)DBOptionsPrimaryKeyTypes.DBOptionsPrimaryKeyType_NotKey);
                columnPrimaryKeyCmdText.Text = "";

                columnForeignKeyCheckbox.CheckState = CheckState.Unchecked;
                foreignKeyStatementCombobox.SelectedIndex = -1;

                // A value of -1 is assigned here, whereas a selected column gets a type from
                // GetExpressionType.
                columnExpressionExprEdit.RequiredTypes = -1;

                expectedPropertiesErrorProvider.Clear();
                binaryDataErrorProvider.Clear();
                foreignKeyDepedencyErrorProvider.Clear();
            }

            UpdateEnabledStateOfControlsOnColumnsPanel();
        }

        /// <summary>
        /// Runs the foreign-key dependency check, the expected-properties validation and the
        /// binary-data check, each of which manages its own error indicator.
        /// </summary>
        private void ValidateSelectedColumnControls()
        {
            // The other checks do not depend on this call's result, so the order here only sets
            // the order in which indicators update.
            CheckForeignKeyDependencyFromColumn();
            ValidateInputStringAndSetErrorProvider(columnExpectedProperties.Text, expectedPropertiesErrorProvider, columnExpectedProperties);
            CheckBinaryColumnDataAndSetErrorProvider();
        }

        /// <summary>
        /// Shows the translated binary-data warning on the column type combobox whenever
        /// CheckBinaryColumnData reports the selected column, and clears it otherwise.
        /// </summary>
        private void CheckBinaryColumnDataAndSetErrorProvider()
        {
            if (CheckBinaryColumnData(mSelectedNodeContext.mSelectedColumn))
            {
                SetErrorProvider(binaryDataErrorProvider, DBOptionsUtility.Translate(mEngine, ORACLE_BINARY_DATA_LOGGING_ERRORPROVIDER), columnTypeCombobox);
            }
            else
            {
                binaryDataErrorProvider.Clear();
            }
        }

        // Update enabled state of controls on schema panel.
        private void UpdateEnabledStateOfControlsOnSchemaPanel()
        {
            bool allowEditing = false;
            bool schemaExists = false;
            // The placeholder test is taken first because selecting it disables the whole group
            // and skips the rest.
            bool isRightClickToInsertElement = IsRightClickToInsertElement();
            DBOptionsSchema schema = mSelectedNodeContext.mSelectedSchema;

            if (schema != null)
            {
                allowEditing = schema.mAllowEditing;
            }

            // This counts every root node, the insert placeholder included, so one root node is
            // enough to enable the schema labels and buttons.
            if (treeView.Nodes.Count > 0)
            {
                schemaExists = true;
            }

            if (isRightClickToInsertElement)
            {
                schemaGroupBox.Enabled = false;
                return;
            }

            // Both of the atomic conditions should be true in order
            // to be able to modify the schema controls.
            bool modifySchemaControls = (schemaExists && allowEditing);

            // The group is re-enabled explicitly because an earlier placeholder selection may have
            // disabled it.
            schemaGroupBox.Enabled = true;

            schemaNameLabel.Enabled = schemaExists;
            schemaCommentLabel.Enabled = schemaExists;
            schemasValidateButton.Enabled = schemaExists;
            buildSQLFileButton.Enabled = schemaExists;
            allowEditingCheckbox.Enabled = schemaExists;

            // Name and comment stay enabled but become read-only unless a schema exists and
            // editing is allowed.
            UpdateEnabledStateOfControlsOnAllowEditingChange(modifySchemaControls);
        }

        /// <summary>
        /// Switches the schema name and comment between editable and read-only; the controls stay
        /// enabled either way.
        /// </summary>
        private void UpdateEnabledStateOfControlsOnAllowEditingChange(bool allowEditing)
        {
            schemaComment.ReadOnly = !allowEditing;
            schemaName.ReadOnly = !allowEditing;
        }

        // Update enabled state of controls on the statements panel.
        private void UpdateEnabledStateOfControlsOnStatementsPanel()
        {
            // Labels follow whether the schema level has child nodes. Editors also need the
            // schema's allow-editing flag.
            bool columnsCollectionEnabled = false;
            bool allowEditing = false;
            bool isRightClickToInsertElement = IsRightClickToInsertElement();

            DBOptionsResultTypes currentResultType = DBOptionsResultTypes.DBOptionsResultType_UUT;

            DBOptionsStatementTypes statementType = DBOptionsStatementTypes.DBOptionsStatementType_RecordSet;

            DBOptionsSchema schema = mSelectedNodeContext.mSelectedSchema;
            CustomTreeNode schemaNode = mSelectedNodeContext.mSelectedSchemaNode;

            if(schema != null)
            {
                allowEditing = schema.mAllowEditing;
            }

            // Any child of the schema node counts, whether it is the unexpanded dummy, a statement
            // or the insert placeholder.
            if (schemaNode != null && schemaNode.Nodes.Count > 0)
            {
                columnsCollectionEnabled = true;
            }

            if (isRightClickToInsertElement)
            {
                statementGroupbox.Enabled = false;
                return;
            }

            // Both of the atomic conditions should be true in order
            // to be able to modify the statement controls.
            bool enableStatementsModificationControls = (columnsCollectionEnabled && allowEditing);

            statementGroupbox.Enabled = true;

            statementNameLabel.Enabled = columnsCollectionEnabled;
            statementTextbox.Enabled = enableStatementsModificationControls;

            statementTypeLabel.Enabled = columnsCollectionEnabled;
            statementTypeComboBox.Enabled = enableStatementsModificationControls;

            statementCmdTextExpressionEdit.Enabled = enableStatementsModificationControls;
            statementCmdTextLabel.Enabled = columnsCollectionEnabled;

            statementApplyToCombobox.Enabled = enableStatementsModificationControls;
            statementApplyToLabel.Enabled = columnsCollectionEnabled;

            // If nothing is selected in the apply-to combobox, the UUT default above is used.
            if (statementApplyToCombobox.SelectedItem != null)
            {
                currentResultType = (DBOptionsResultTypes)(statementApplyToCombobox.SelectedItem as ComboboxData).Value;
            }
            // Types to log is enabled only if the apply to is Step or Property.
            bool enableControllerStatement = (currentResultType == DBOptionsResultTypes.DBOptionsResultType_Step ||
                                              currentResultType == DBOptionsResultTypes.DBOptionsResultType_Property);

            // Example: editing allowed, nodes present and apply-to set to Step gives true for both
            // arguments, so the types-to-log label, textbox and button are all enabled; with UUT
            // all three are disabled.
            UpdateEnabledStateOfControlsOnResultTypeChange((columnsCollectionEnabled && enableControllerStatement), 
                                                       enableStatementsModificationControls && enableControllerStatement);

            statementExpectedPropLabel.Enabled = columnsCollectionEnabled;
            statementExpectedProperties.Enabled = enableStatementsModificationControls;
            expectedPropertiesButton.Enabled = enableStatementsModificationControls;

            statementPreconditionLabel.Enabled = columnsCollectionEnabled;
            statementPreconditionExprEdit.Enabled = enableStatementsModificationControls;

            // If nothing is selected in the statement type combobox, RecordSet is assumed.
            if(statementTypeComboBox.SelectedItem != null)
            {
                statementType = (DBOptionsStatementTypes)(statementTypeComboBox.SelectedItem as ComboboxData).Value;
            }

            bool recordSetSelected = (statementType == DBOptionsStatementTypes.DBOptionsStatementType_RecordSet);

            // The non-short-circuit & gives the same result as && here because both operands are
            // plain booleans.
            bool enableStatementTypeData = enableStatementsModificationControls & recordSetSelected;
            bool enableStatementPanelControls = columnsCollectionEnabled & recordSetSelected;

            // Cursor type, cursor location and lock type apply only to record-set statements; for
            // any other statement type their labels and comboboxes are disabled.
            UpdateEnabledStateOfControlsOnStatementTypeChange(enableStatementPanelControls, enableStatementTypeData);

            ////////////////////////////////////////////
            // Traversal
            ////////////////////////////////////////////
            traversingOptionbutton.Enabled = columnsCollectionEnabled;
        }

        /// <summary>
        /// The label and the input controls are separate so the label can stay enabled while
        /// editing is off.
        /// </summary>
        private void UpdateEnabledStateOfControlsOnResultTypeChange(bool enableTypesToLogLabel, bool enableTypesToLogTextBoxAndButton)
        {
            statementTypestoLogLabel.Enabled = enableTypesToLogLabel;
            statementTypesToLog.Enabled = enableTypesToLogTextBoxAndButton;
            typesToLogButton.Enabled = enableTypesToLogTextBoxAndButton;
        }

        /// <summary>
        /// Same label-versus-editor split as above, applied to the three cursor and lock settings.
        /// </summary>
        private void UpdateEnabledStateOfControlsOnStatementTypeChange(bool enableLabel, bool enableComboBox)
        {
            statementCursorTypeLabel.Enabled = enableLabel;
            statementCursorTypeCombobox.Enabled = enableComboBox;

            statementCursorLocationLabel.Enabled = enableLabel;
            statementCursorLocationCombobox.Enabled = enableComboBox;

            statementLockTypeLabel.Enabled = enableLabel;
            statementLockTypeCombobox.Enabled = enableComboBox;
        }

        // Update enabled state of controls on the columns panel.
        private void UpdateEnabledStateOfControlsOnColumnsPanel()
        {
            bool columnsExist = false;
            bool allowEditing = false;
            bool isRightClickToInsertElement = IsRightClickToInsertElement();

            if (mSelectedNodeContext.mSelectedSchema != null)
            {
                allowEditing = mSelectedNodeContext.mSelectedSchema.mAllowEditing;
            }

            // Columns count as present only when a statement is selected and its node has
            // children, the insert placeholder included.
            if (mSelectedNodeContext.mSelectedStatement != null &&
                mSelectedNodeContext.mSelectedStatementNode != null &&
                mSelectedNodeContext.mSelectedStatementNode.Nodes.Count > 0)
            {
                columnsExist = true;
            }

            if (isRightClickToInsertElement)
            {
                columnGroupbox.Enabled = false;
                return;
            }

            // The group is re-enabled explicitly because an earlier placeholder selection may have
            // disabled it.
            columnGroupbox.Enabled = true;

            // Both of the atomic conditions should be true in order
            // to be able to modify the column controls.
            bool enableColumnsModificationControls = columnsExist && allowEditing;

            columnName.Enabled = enableColumnsModificationControls;
            columnNameLabel.Enabled = columnsExist;

            columnTypeCombobox.Enabled = enableColumnsModificationControls;
            columnTypeLabel.Enabled = columnsExist;

            columnDirectionLabel.Enabled = columnsExist;

            bool enableDirectionStatement = false;

            if (mSelectedNodeContext.mSelectedStatement != null)
            {
                // Procedures are the only type that allows editing the column direction,
                // matching the reset applied when the column is loaded.
                enableDirectionStatement = (mSelectedNodeContext.mSelectedStatement.mStatementType == (int)DBOptionsStatementTypes.DBOptionsStatementType_Procedure);
            }
            // Example: an editable schema with a record-set statement leaves the direction
            // disabled, while the same column under a procedure statement can change direction.
            columnDirectionCombobox.Enabled = enableColumnsModificationControls && enableDirectionStatement;

            columnPreconditionLabel.Enabled = columnsExist;
            columnPreconditionExprEdit.Enabled = enableColumnsModificationControls;

            columnExpectedPropertiesLabel.Enabled = columnsExist;
            columnExpectedProperties.Enabled = enableColumnsModificationControls;
            columnExpectedPropertiesButton.Enabled = enableColumnsModificationControls;

            // The expression controls also depend on CanEnableColumnValueExpressionControl; its
            // result is combined with allowEditing only for the editor, not the label.
            bool columnValueExpressionEnabledState = columnsExist && CanEnableColumnValueExpressionControl();
            UpdateEnabledStateOfColumnExpression(columnValueExpressionEnabledState, (columnValueExpressionEnabledState && allowEditing)); 

            // Update the state of the column size combobox.
            bool enableSizeCombo = (mSelectedNodeContext.mSelectedColumn.mColumnType == (int)DBOptionsColumnTypes.DBOptionsColumnType_Bstr) ||
                                    (mSelectedNodeContext.mSelectedColumn.mColumnType == (int)DBOptionsColumnTypes.DBOptionsColumnType_VarChar) ||
                                    (mSelectedNodeContext.mSelectedColumn.mColumnType == (int)DBOptionsColumnTypes.DBOptionsColumnType_Binary) ||
                                    (mSelectedNodeContext.mSelectedColumn.mColumnType == (int)DBOptionsColumnTypes.DBOptionsColumnType_GUID);

            // Size applies to Bstr, VarChar, Binary and GUID. DateTime is not included here,
            // although its size is still shown when a column is loaded.
            columnSizeLabel.Enabled = columnsExist && enableSizeCombo;
            columnSizeCombobox.Enabled = columnsExist && allowEditing && enableSizeCombo;

            // Update the state of the column format combobox.
            enableSizeCombo = (mSelectedNodeContext.mSelectedColumn.mColumnType == (int)DBOptionsColumnTypes.DBOptionsColumnType_DateTime) ||
                              (mSelectedNodeContext.mSelectedColumn.mColumnType == (int)DBOptionsColumnTypes.DBOptionsColumnType_Binary);

            // The variable is reused here to mean that the type has formats: DateTime or Binary.
            // Unlike the other labels, the format label also requires allowEditing.
            columnFormatLabel.Enabled = columnsExist && allowEditing && enableSizeCombo;
            columnFormatCombobox.Enabled = columnsExist && allowEditing && enableSizeCombo; 

            // Update the state of the primarykey controls.
            primaryKeyCheckBox.Enabled = columnsExist && allowEditing;

            // The checked state is read from the checkbox just loaded by
            // UpdateControlsOfSelectedColumn, so that method must run first.
            bool primaryKeyChecked = columnsExist &&
                                     primaryKeyCheckBox.CheckState == CheckState.Checked;

            UpdateEnabledStateOfPrimaryKeyTypeCombobox(primaryKeyChecked && allowEditing);

            // The key type is read from the combobox's item data, not from the model.
            Int32 primaryKeyTypeSelected =
                ComboboxUtility.GetComboBoxItemData(columnPrimaryKeyTypeCombobox);

            // A command text is needed only for the key types that get the value from a statement
            // or stored procedure.
            bool enablePrimaryKeyCmdText = primaryKeyChecked && 
                                            (primaryKeyTypeSelected == (int)DBOptionsPrimaryKeyTypes.DBOptionsPrimaryKeyType_GetValueFromStatement ||
                                            primaryKeyTypeSelected == (int)DBOptionsPrimaryKeyTypes.DBOptionsPrimaryKeyType_GetValueFromStoredProc || 
                                            primaryKeyTypeSelected == (int)DBOptionsPrimaryKeyTypes.DBOptionsPrimaryKeyType_GetValueFromStoredProcReturnValue);

            // Example: a checked key of type GetValueFromStoredProc in an editable schema enables
            // the command text; any other key type leaves it disabled.
            UpdateEnabledStateOfPrimaryCmdText(enablePrimaryKeyCmdText && allowEditing);

            // Update the state of the foreignkey controls.
            columnForeignKeyCheckbox.Enabled = columnsExist && allowEditing;

            // The foreign-key statement combobox opens only when the checkbox is checked and the
            // schema is editable.
            bool foreignKeyChecked = columnsExist && 
                                     columnForeignKeyCheckbox.CheckState == CheckState.Checked;

            UpdateEnabledStateOfForeignKeyStatementCombobox(foreignKeyChecked && allowEditing);
        }

        private void UpdateEnabledStateOfColumnExpression(bool enableLabel, bool enableExpressionControl)
        {
            columnExpressionLabel.Enabled = enableLabel;
            columnExpressionExprEdit.Enabled = enableExpressionControl;
        }

        private void UpdateEnabledStateOfPrimaryKeyTypeCombobox(bool enable)
        {
            columnPrimaryKeyTypeCombobox.Enabled = enable;
        }

        private void UpdateEnabledStateOfPrimaryCmdText(bool enable)
        {
            columnPrimaryKeyCmdText.Enabled = enable;
        }

        private void UpdateEnabledStateOfForeignKeyStatementCombobox(bool enable)
        {
            foreignKeyStatementCombobox.Enabled = enable;
        }
        #endregion

        #region DrawNode
        // to display the checkbox at the root level
        private void treeView_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            // Default drawing is kept; only the checkbox is removed, so checkboxes remain on real
            // schema nodes at the root level.
            e.DrawDefault = true;
            // The insert placeholder is also a root node, so it is excluded by its tag.
            if (e.Node.Level != 0 || (e.Node.Tag != null && e.Node.Tag.ToString() == INSERT_TAG))
            {
                CustomTreeView.HideCheckBox(treeView, e.Node);
            }
        }

        // This method invoked on 'after check'.
        private void treeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Root checkboxes behave like radio buttons: the checked schema is the one written to
            // the logging options.
            if (e.Node.Level == 0)
            {
                // Only user actions are enforced. Programmatic changes, including the unchecks and
                // re-check below, re-enter this handler with an Unknown action and skip this
                // block.
                if (e.Action != TreeViewAction.Unknown)
                {
                    if (e.Node.Checked)
                    {
                        foreach (TreeNode node in treeView.Nodes)
                        {
                            if (node.Checked && node != e.Node)
                            {
                                // Each uncheck re-enters this handler, which selects that node and
                                // writes its name. The outer call continues afterwards and
                                // overwrites both with the clicked node.
                                node.Checked = false;
                            }
                        }
                    }

                    // Ensure at least one node is always checked
                    else if (!e.Node.Checked)
                    {
                        // Unchecking the only checked schema is undone, so a user click can never
                        // leave no schema checked.
                        e.Node.Checked = true;
                    }
                }

                // Select the clicked node
                treeView.SelectedNode = e.Node;

                // Update the schema label accordingly
                if (e.Node.Tag != null && e.Node.Tag.ToString() == INSERT_TAG)
                {
                    // The placeholder is never stored as the schema. The label keeps showing the
                    // current schema when at least one real schema exists, meaning more than one
                    // root node, and is empty otherwise.
                    mCheckedSchemaLabel.Text =  treeView.Nodes.Count > 1 ? (mCheckedSchemaLocalizedString + mDBDialogDataUtility.GetDBOptionsLogging().mDatabaseSchema)
                                                                                : string.Empty;

                    return;
                }

                // The checked schema is identified by its node text.
                mDBDialogDataUtility.GetDBOptionsLogging().mDatabaseSchema = e.Node.Text;
                mCheckedSchemaLabel.Text = mCheckedSchemaLocalizedString + e.Node.Text;
            }
        }

        // Applies the new selection and the updates the UI Controls.
        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The selection context must be updated before the switch because every
            // UpdateControlsOf* method reads mSelectedNodeContext.
            CustomTreeNode currentNode = e.Node as CustomTreeNode;
            Int32 numberOfExistingNodesAtCurrentLevel = 0;

            try
            {
                // Switch is controlled by the node level.
                SetSelectedNodeContext(currentNode);

                switch (e.Node.Level)
                {
                    // Schema level.
                    case 0:
                        {
                            UpdateControlsOfSelectedSchema();
                            schemaGroupBox.Visible = true;
                            statementGroupbox.Visible = false;
                            columnGroupbox.Visible = false;
                            // At the root, the count covers all schema nodes plus the placeholder.
                            // At lower levels, GetNodeCount(false) counts only the parent's direct
                            // children.
                            numberOfExistingNodesAtCurrentLevel = treeView.Nodes.Count;
                            break;
                        }

                    // Statements level.
                    case 1:
                        {
                            UpdateControlsOfSelectedStatement();
                            schemaGroupBox.Visible = false;
                            statementGroupbox.Visible = true;
                            columnGroupbox.Visible = false;
                            numberOfExistingNodesAtCurrentLevel = mSelectedNodeContext.RecentlySelectedNode.Parent.GetNodeCount(false);
                            break;
                        }

                    // Columns level.
                    case 2:
                        {
                            UpdateControlsOfSelectedColumn();
                            schemaGroupBox.Visible = false;
                            statementGroupbox.Visible = false;
                            columnGroupbox.Visible = true;
                            numberOfExistingNodesAtCurrentLevel = mSelectedNodeContext.RecentlySelectedNode.Parent.GetNodeCount(false);
                            break;
                        }
                }

                //Enable/Disable the Up and Down buttons on all TreeView selection changes (except Insert)
                UpdateEnabledStateOfUpAndDownButtons(numberOfExistingNodesAtCurrentLevel);

                // Errors are shown to the user in a message box and not rethrown, so a failed
                // refresh leaves the dialog open.
                UpdateEnabledStateOfExportButton();
            }
            catch (Exception exc)
            {
                DBOptionsUtility.ShowErrorMessageBox(mEngine, exc.Message, null, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Fills a node's children on first expansion and then selects the node, which runs the
        /// selection handler.
        /// </summary>
        private void treeView_AfterExpand(object sender, TreeViewEventArgs e)
        {
            CustomTreeNode currentNode = (CustomTreeNode)e.Node;
            DBOptionsSchema schema = null;
            DBOptionsStatement statement = null;
            Int32 nodeIndex = 0;

            try
            {
                // If we want to populate a schema-level node, we check whether
                // adding statements in the schema is required.
                // Same applies for columns.
                switch (e.Node.Level)
                {
                    //Schema Node
                    case 0:
                        {
                            // The tree index is used as the model index, so tree order must match
                            // the order of schemas and statements in the model.
                            nodeIndex = currentNode.Index;

                            schema = mDBDialogDataUtility.GetSchemaItem(nodeIndex);

                            // childrenAdded makes the fill one-time; later expansions only
                            // reselect the node.
                            if (!currentNode.childrenAdded)
                            {
                                AddStatementsInSchema(schema, currentNode);
                            }
                            break;
                        }
                    // Statement node
                    case 1:
                        {
                            nodeIndex = currentNode.Index;

                            CustomTreeNode schemaNode = (CustomTreeNode)e.Node.Parent;
                            schema = mDBDialogDataUtility.GetSchemaItem(schemaNode.Index);

                            // The parent's index identifies the schema, and this node's index
                            // identifies the statement inside it.
                            statement = schema.Item(nodeIndex);

                            if (!currentNode.childrenAdded)
                            {
                                AddColumnsInStatement(statement, currentNode);
                            }
                            break;
                        }

                }
                treeView.SelectedNode = e.Node;
            }
            catch (Exception exc)
            {
                DBOptionsUtility.ShowErrorMessageBox(mEngine, exc.Message, exc, MessageBoxIcon.Error);
            }
        }

        // Add statements within schema to the schema node
        private void AddStatementsInSchema(DBOptionsSchema schema, CustomTreeNode schemaNode, bool addColumns = false)
        {
            // Replaces the schema node's dummy child with one node per statement plus a trailing
            // insert placeholder. With addColumns, each statement's columns are filled as well.
            if (!schemaNode.childrenAdded)
            {
                try
                {
                    treeView.BeginUpdate();

                    // remove the dummy node
                    if (schemaNode.Nodes.Count > 0)
                    {
                        // Only the first child is removed, on the assumption that an unfilled node
                        // holds just the dummy.
                        schemaNode.Nodes.RemoveAt(0);
                    }
                    // The flag is set before children are added, so a re-entrant call for the same
                    // node does nothing.
                    schemaNode.childrenAdded = true;

                    // now add all the statements
                    foreach (DBOptionsStatement statement in schema)
                    {
                        CustomTreeNode dbStatementNode = new CustomTreeNode(statement.mName);
                        schemaNode.Nodes.Add(dbStatementNode);

                        // The dummy gives each statement an expand glyph until its columns are
                        // loaded.
                        dbStatementNode.Nodes.Add("dummy");

                        // add columns statements for this schema as well
                        if (addColumns == true)
                        {
                            // Filling eagerly removes the dummy just added and marks the statement
                            // as filled.
                            AddColumnsInStatement(statement, dbStatementNode);
                        }
                    }

                    // Add "Right Click To Insert Statement" as the last node in statements.
                    AddRightClickToInsertElementNode(schemaNode, INSERT_STATEMENT);
                }
                finally
                {
                    // EndUpdate in finally restores tree painting even if filling throws.
                    treeView.EndUpdate();
                }
            }
        }

        // Add all the columns for a particular statement to a treenode
        private void AddColumnsInStatement(DBOptionsStatement statement, CustomTreeNode statementNode)
        {
            // Replaces the statement node's dummy with column nodes. Columns get no dummy, so they
            // are leaves, and the insert placeholder is appended last.
            if (!statementNode.childrenAdded)
            {
                try
                {
                    treeView.BeginUpdate();
                    // remove the dummy node
                    if (statementNode.Nodes.Count > 0)
                    {
                        statementNode.Nodes.RemoveAt(0);
                    }

                    statementNode.childrenAdded = true;
                    foreach (DBOptionsColumn column in statement)
                    {
                        CustomTreeNode dbColumnNode = new CustomTreeNode(column.mName);
                        statementNode.Nodes.Add(dbColumnNode);
                    }

                    // Add "Right Click To Insert Column" as the last node in columns.
                    AddRightClickToInsertElementNode(statementNode, INSERT_COLUMN);
                }
                finally
                {
                    treeView.EndUpdate();
                }
            }
        }

        // Add the "Right Click To Insert" entry in the tree view.
        private void AddRightClickToInsertElementNode(CustomTreeNode parentNode = null, string text = "<Right Click To Insert Schema>")
        {
            CustomTreeNode insertNode = new CustomTreeNode(text);

            if (parentNode == null)
            {
                treeView.Nodes.Add(insertNode);
            }
            else
            {
                parentNode.Nodes.Add(insertNode);
            }

            // The tag identifies placeholders for drawing, checking and enabling. Marking them
            // filled keeps them from ever being lazily populated.
            insertNode.Tag = INSERT_TAG;
            insertNode.childrenAdded = true;
            insertNode.NodeFont = new Font(treeView.Font, FontStyle.Italic);
        }

        // Creates a node in the treeview.
        private void CreateNodesInTreeView(string name, Int32 index, NodeType nodeType)
        {
            try
            {
                treeView.BeginUpdate();

                switch (nodeType)
                {
                    // Add new schema node at the end of treeview.
                    case NodeType.NodeType_Schema:
                        CustomTreeNode addedSchemaNode = InsertSchemaNode(name, index);
                        treeView.SelectedNode = addedSchemaNode;
                        break;

                    case NodeType.NodeType_Statement:
                        CustomTreeNode addedStatementNode = new CustomTreeNode(name);
                        // Statement nodes get a dummy child so they can be expanded; column nodes
                        // are leaves.
                        mSelectedNodeContext.mSelectedSchemaNode.Nodes.Insert(index, addedStatementNode);

                        addedStatementNode.Nodes.Add("dummy");
                        treeView.SelectedNode = addedStatementNode;
                        break;

                    case NodeType.NodeType_Column:
                        CustomTreeNode addedColumnNode = new CustomTreeNode(name);
                        mSelectedNodeContext.mSelectedStatementNode.Nodes.Insert(index, addedColumnNode);
                        treeView.SelectedNode = addedColumnNode;
                        break;

                    default:
                        break;
                }
            }
            finally
            {
                treeView.EndUpdate();
            }
            // Scrolling happens after EndUpdate so the tree has been repainted with the new node.
            treeView.SelectedNode.EnsureVisible();
        }

        // Helper method to insert new schema node in the treeview.
        private CustomTreeNode InsertSchemaNode(string name, Int32 index)
        {
            // The dummy child makes the new schema expandable, so its statements load on first
            // expansion.
            CustomTreeNode schemaNode = new CustomTreeNode(name);
            treeView.Nodes.Insert(index, schemaNode);
            schemaNode.Nodes.Add("dummy");

            return schemaNode;
        }

        // Populates the DBMS combobox with the supported database systems
        private static void PopulateDBMSComboBox(ComboBox comboBox)
        {
            // The five names are added in this order, after any items the combobox already holds.
            comboBox.Items.Add("Access");
            comboBox.Items.Add("Oracle");
            comboBox.Items.Add("SQL Server");
            comboBox.Items.Add("MySQL");
            comboBox.Items.Add("Sybase");
        }

        // Populates the result filtering expression combobox with the predefined filters
        private void PopulateResultFilteringExprComboBox(NationalInstruments.TestStand.Interop.UI.Ax.AxExpressionEdit expressionEdit)
        {
            // Each entry is inserted at index 0, so the final order is the reverse of the code:
            // all results, ignore passed/done/skipped, passed/done only, then exclude flow
            // control, ahead of any existing items.
            object dontCare = null;
            // Insert "Ignore Flow Contol Steps" expression at the front of ComboBoxItems
            string caption = mEngine.GetResourceString("DATABASEOPTIONS", EXCLUDE_FLOW_CONTROL, EXCLUDE_FLOW_CONTROL, out dontCare);
            string expression = FILTER_EXPRESSION_SKIP_FLOWCONTROL;
            expressionEdit.ComboBoxItems.Insert(0, expression, caption, null);

            caption = mEngine.GetResourceString("DATABASEOPTIONS", PASSED_DONE_ONLY, PASSED_DONE_ONLY, out dontCare);
            expression = FILTER_EXPRESSION_PASS_DONE_ONLY;
            expressionEdit.ComboBoxItems.Insert(0, expression, caption, null);

            caption = mEngine.GetResourceString("DATABASEOPTIONS", IGNORE_PASSED_DONE_SKIPPED, IGNORE_PASSED_DONE_SKIPPED, out dontCare);
            expression = FILTER_EXPRESSION_SKIP_PASS_DONE;
            expressionEdit.ComboBoxItems.Insert(0, expression, caption, null);

            caption = mEngine.GetResourceString("DATABASEOPTIONS", ALL_RESULTS, ALL_RESULTS, out dontCare);
            expression = FILTER_EXPRESSION_ALL_RESULTS;
            expressionEdit.ComboBoxItems.Insert(0, expression, caption, null);
        }

        // Populates the columnFormat combobox based on the type.
        private void PopulateColumnFormatComboBox(Int32 type)
        {
            // Binary gets seven numeric formats and DateTime two patterns. Any other type returns
            // early and leaves the combobox as it is.
            String[] formats = null;

            switch (type)
            {
                case (Int32)DBOptionsColumnTypes.DBOptionsColumnType_Binary:
                    {
                        formats = new string[] { "R8",
                                                 "R4",
                                                 "I4",
                                                 "I2",
                                                 "I1",
                                                 "I8",
                                                 "UI8"};
                        break;
                    }

                case (Int32)DBOptionsColumnTypes.DBOptionsColumnType_DateTime:
                    {
                        formats = new string[] { "mm-dd-yyyy hh:ii:ss",
											     "m/d/yyyy h:ii:ss.sss AM/PM" };
                        break;
                    }
                default:
                    return;
            }

            if (formats != null)
            {
                // If formats are already added to the combobox,
                // check if they are the same.
                if (columnFormatCombobox.Items.Count > 0)
                {
                    // Existing items are compared with the new formats position by position, and
                    // the first mismatch forces a clear and refill.
                    bool addFormats = false;
                    Int32 formatComboIndex = 0;

                    foreach (string format in formats)
                    {
                        // Example: switching from DateTime to Binary compares "R8" with the first
                        // date pattern, finds a mismatch and refills with the seven binary
                        // formats.
                        if (format != columnFormatCombobox.Items[formatComboIndex++].ToString())
                        {
                            addFormats = true;
                            break;
                        }
                    }

                    // If the formats are the same, keep them.
                    if (!addFormats)
                    {
                        // When every format matches, the items and the current selection are left
                        // as they are.
                        return;
                    }
                }

                // Clearing the items also removes the current selection before the new formats are
                // added.
                columnFormatCombobox.Items.Clear();
                foreach (string formatToAdd in formats)
                {
                    columnFormatCombobox.Items.Add(formatToAdd);
                }
            }
        }
        #endregion
    }
}
