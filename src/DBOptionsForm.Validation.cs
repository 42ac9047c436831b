/*
 * Checks the database options dialog's settings and reports problems, then lets the user jump from
 * a reported problem back to the control that caused it. On the logging tab, the connection string
 * and result filtering expressions are checked for syntax and then evaluated. On the schema side,
 * every statement and column of the schema chosen for logging is checked, and each finding is
 * recorded through mErrorDisplayUtility. ErrorDisplayDialog shows these findings, and
 * SetFocusOnControl maps a chosen entry back to a tree node, a tab and a control. The rest handles
 * form events: the expected properties and types-to-log pickers, column size entry, the context
 * menu's enable rules, SQL file building, schema reload, help and releasing resources on close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using NationalInstruments.TestStand.Interop.API;
using NationalInstruments.TestStand.Interop.UI.Ax;

namespace TSDBOptions
{
	/// <summary>
	/// Summary description for DBOptionsForm.
	/// </summary>

	#region DBOptionsForm Class
	internal partial class DBOptionsForm : System.Windows.Forms.Form
	{
		#region Validate Expressions on Database Options Tab

		/// <summary>
		/// Runs in a fixed order: the data link path warning first, then
		/// ValidateConnectionStringExpression, then the syntax-and-evaluate check of both
		/// expression edits, each failure recorded as a logging options error.
		/// </summary>
		private void ValidateLoggingOptionsAndDataLinkTab(bool fromErrorDialog)
		{
			CheckIfDataLinkReferToTestStandDirectory(fromErrorDialog);

			ValidateConnectionStringExpression();

			string errMsg = "";
			if (!EvaluateAndCheckExpression(this.connectionStringExprEdit, ref errMsg))
			{
				string controlString = DBOptionsUtility.Translate(mEngine, ErrorControlConstants.CONNECTION_STRING_CONTROL);
				this.mErrorDisplayUtility.SetLoggingOptionsError(this.connectionStringExprEdit, errMsg, controlString);
				// EvaluateAndCheckExpression appends to errMsg, so it is cleared here; otherwise
				// the result filtering error would also carry the connection string's text.
				errMsg = "";
			}

			if (!EvaluateAndCheckExpression(this.resultFilteringExprEdit, ref errMsg))
			{
				string controlString = DBOptionsUtility.Translate(mEngine, ErrorControlConstants.RESULT_FILTERING_EXPRESSION_CONTROL);
				this.mErrorDisplayUtility.SetLoggingOptionsError(this.resultFilteringExprEdit, errMsg, controlString);
			}
		}

		private void CheckIfDataLinkReferToTestStandDirectory(bool fromErrorDialog)
		{
			// The trailing backslash limits the match to the directory itself, so "C:\TS\" matches
			// "C:\TS\x.mdb" but not "C:\TS2\x.mdb".
			string testStandPath = mEngine.GetTestStandPath(TestStandPaths.TestStandPath_TestStand) + "\\";
			string sequenceFilePath = mEngine.GetTestStandPath(TestStandPaths.TestStandPath_SequenceFilesDir) + "\\";

			// The comparison uses the unescaped form of the expression text rather than its raw,
			// escaped text.
			string conString = DBConnectionStringUtility.UnescapeString(this.connectionStringExprEdit.Text, false);

			// When called again from the error dialog, the message box is skipped so that
			// re-validating does not repeat the warning.
			if (!fromErrorDialog)
			{
				if (conString.Contains(testStandPath))
				{
					object obj = null;
					string message = mEngine.GetResourceString("DATABASEOPTIONS", COMPONENT_PATH_WARNING, null, out obj);

					// The resource text holds %1 and %2 placeholders, which take the TestStand
					// directory and the sequence files directory.
					message = message.Replace("%1", testStandPath);
					message = message.Replace("%2", sequenceFilePath);

					DBOptionsUtility.ShowErrorMessageBox(mEngine, message, null, MessageBoxIcon.Warning, "", MessageBoxButtons.OK);
				}
			}

		}

		/// <summary>
		/// Only the schema whose name equals the logging options' selected schema is validated; if
		/// none matches, nothing is checked and errorMessage is left unchanged. Within it, each
		/// statement is checked, followed by each of its columns. usesStoredProcedure goes through
		/// to ValidateColumn, which can only set it to true.
		/// </summary>
		private void ValidateOptionsInSchema(ref bool usesStoredProcedure, ref string errorMessage, ref int errorCount)
		{
			string syntaxErrMsg = "";

			// Get DBOptions schema using mDBDialogDataUtility.
			DBOptionsSchemas schemas = mDBDialogDataUtility.GetDBOptionsSchemas();

			string schemaName = mDBDialogDataUtility.GetDBOptionsLogging().mDatabaseSchema;

			DBOptionsSchema schema = null;

			foreach (DBOptionsSchema sch in schemas)
			{
				if (schemaName == sch.mName)
				{
					schema = sch;
					// The matched name is stored on the error display utility before any statement
					// or column error is recorded.
					this.mErrorDisplayUtility.SchemaName = schema.mName;
					break;
				}
			}

			if (schema != null)
			{
				foreach (DBOptionsStatement statement in schema)
				{
					ValidateStatement(schema, statement, ref syntaxErrMsg, ref errorCount);

					foreach (DBOptionsColumn column in statement)
					{
						ValidateColumn(schema, statement, column, ref usesStoredProcedure, ref syntaxErrMsg, ref errorCount);
					}
				}

				// Only when text has gathered in syntaxErrMsg, it gets a prefix naming the schema
				// and is appended under the schema tab heading, after a blank line.
				if (!string.IsNullOrEmpty(syntaxErrMsg))
				{
					syntaxErrMsg = DBOptionsUtility.Translate(mEngine, "SYNTAX_ERROR_PREFIX", schema.mName) + syntaxErrMsg + "\r\n";
					errorMessage += DBOptionsUtility.Translate( mEngine, "SCHEMA_TAB_ERROR") + "\r\n" + "\r\n" + syntaxErrMsg;
				}
			}
		}

		/// <summary>
		/// Returns true only when on-the-fly logging is on, this statement is a recordset with a
		/// read-only lock, and some column in any statement of the schema names this statement as
		/// its foreign key statement. The search stops at the first such column.
		/// </summary>
		private bool ReadOnlyLockTypeForRecordset(DBOptionsSchema schema, DBOptionsStatement statement)
		{
			// Constructing warning for select/callable statement with Dim Columns of it set.
			// If such a statement's lock type is set as read-only, an appropriate warning should be displayed showing
			// previously set Dim Columns will not be used.
			bool constructWarning = false;

			if (mDBDialogDataUtility.GetDBOptionsLogging().mUseOnTheFlyLogging )
			{
				if (statement.mStatementType == (int)DBOptions.DBOptionsStatementTypes.DBOptionsStatementType_RecordSet && statement.mLockType == (int)DBOptions.DBOptionsLockTypes.DBOptionsLockType_ReadOnly)
				{
					foreach (DBOptionsStatement stmt in schema)
					{
						foreach (DBOptionsColumn column in stmt)
						{								
							if(column.mForeignKeyStatementName == statement.mName)
							{
								constructWarning = true;
								return constructWarning;
							}
						}
					}
				}
			}

			return constructWarning;
		}

		/// <summary>
		/// Order of checks: the text and precondition expressions, the read-only lock warning,
		/// foreign key dependency, then the expected properties and types-to-log lists.
		/// </summary>
		private void ValidateStatement(DBOptionsSchema schema, DBOptionsStatement statement, ref string syntaxErrMsg, ref int totalErrorCount)
		{
			EvaluateExpressionAndCreateErrorMessage(statement.mStatementText, schema, statement, null, "SYNTAX_ERROR_STATEMENT_TEXT", this.statementCmdTextExpressionEdit);
			EvaluateExpressionAndCreateErrorMessage(statement.mPrecondition, schema, statement, null, "SYNTAX_ERROR_STATEMENT_PRECOND", this.statementPreconditionExprEdit);

			if (ReadOnlyLockTypeForRecordset(schema, statement))
			{
				this.ConstructWarningMessageForStatement(ON_FLY_READONLY_LOCKTYPE_WARNING_ON_OK, this.statementLockTypeCombobox, ErrorControlConstants.LOCK_TYPE_CONTROL, schema, statement, null, false);
			}

			// The statement's position in the schema, with 0, sets the index range handed to
			// CheckForeignKeyDependency.
			int schemaStatementIndex = schema.IndexOf(statement);
			DBOptionsStatement dependsStatement = null;
			DBOptionsColumn dependsColumn = null;

			if (this.CheckForeignKeyDependency(schema, statement, 0, schemaStatementIndex, out dependsStatement, out dependsColumn))
			{
				string onForeignKeyDependency = DBOptionsUtility.Translate(mEngine, FOREIGN_KEY_DEPENDENCY_WARNING, statement.mName);
				string controlName = DBOptionsUtility.Translate(mEngine, ErrorControlConstants.FOREIGN_KEY_CONTROL);
				// The error is attached to the statement and column returned through the out
				// parameters, while the message names the statement being validated; false records
				// it as a warning.
				this.mErrorDisplayUtility.SetSchemaError(this.foreignKeyStatementCombobox, onForeignKeyDependency, schema, dependsStatement, dependsColumn, false, controlName);
			}

			// The property list is joined into one string before validation, and a failure is
			// recorded as an error (true) rather than a warning.
			if (!DBOptionsUtility.isInputStringValid(mEngine, DBOptionsUtility.TrimAndAppendFromList(statement.mExpectedProperties)))
			{
				this.ConstructWarningMessageForStatement(EXPECTED_PROPERTIES_INVALID, this.statementExpectedProperties, 
					ErrorControlConstants.EXPECTED_PROPERTIES_CONTROL, schema, statement, null, true);
			}

			if (!DBOptionsUtility.isInputStringValid(mEngine, DBOptionsUtility.TrimAndAppendFromList(statement.mTypesToLog)))
			{
				this.ConstructWarningMessageForStatement(STATEMENT_TYPES_TO_LOG_INVALID, this.statementTypesToLog, 
					ErrorControlConstants.TYPES_TO_LOG_CONTROL, schema, statement, null, true);
			}
		}

		/// <summary>
		/// Translates the message with the statement name, plus the column name when a column is
		/// given. The control label is translated only when non-empty, otherwise it stays "".
		/// isError is passed through unchanged, so the same helper records both warnings and
		/// errors.
		/// </summary>
		private void ConstructWarningMessageForStatement(string errorMessageString, Control control, string controlName, DBOptionsSchema schema, DBOptionsStatement statement, DBOptionsColumn column, bool isError)
		{
			string errorString;
			if (column != null)
			{
				errorString = DBOptionsUtility.Translate(mEngine, errorMessageString, statement.mName, column.mName);
			}
			else
			{
				errorString = DBOptionsUtility.Translate(mEngine, errorMessageString, statement.mName);
			}

			string name = "";
			if (!String.IsNullOrEmpty(controlName))
			{
				name = DBOptionsUtility.Translate(mEngine, controlName);
			}
			this.mErrorDisplayUtility.SetSchemaError(control, errorString, schema, statement, column, isError, name);
		}

		/// <summary>
		/// Both expressions are always evaluated. The remaining checks run only for the schema
		/// selected for logging, which always holds when called from ValidateOptionsInSchema,
		/// because that method picks the schema by the same name.
		/// </summary>
		private void ValidateColumn(DBOptionsSchema schema, DBOptionsStatement statement, DBOptionsColumn column, ref bool usesStoredProcedure, ref string syntaxErrMsg, ref int totalErrorCount)
		{
			EvaluateExpressionAndCreateErrorMessage(column.mPrecondition, schema, statement, column, "SYNTAX_ERROR_COLUMN_PRECOND", this.columnPreconditionExprEdit);
			EvaluateExpressionAndCreateErrorMessage(column.mExpression, schema, statement, column, "SYNTAX_ERROR_COLUMN_TEXT", this.columnExpressionExprEdit);

			if (schema.mName == mDBDialogDataUtility.GetDBOptionsLogging().mDatabaseSchema)
			{
				//usesStoredProcedure is set to false outside the foreach loop ( statement loop).
				//Its value should not reset to false.
				if (usesStoredProcedure == false)
				{
					// Stored procedure detection only looks at non-key columns that name a foreign
					// key statement.
					if (column.mPrimaryKeyType == (int)DBOptions.DBOptionsPrimaryKeyTypes.DBOptionsPrimaryKeyType_NotKey)
					{
						if (!string.IsNullOrEmpty(column.mForeignKeyStatementName))
						{
							// Quotes are trimmed so the INSERT prefix test sees the leading
							// keyword of the statement text.
							string stmt = DBConnectionStringUtility.TrimDoubleQuotes(statement.mStatementText);

							// A procedure, or a command whose text does not start with INSERT
							// (case-insensitive), qualifies; the flag is set here only when the
							// column's foreign key names its own statement.
							if (statement.mStatementType == (int)DBOptions.DBOptionsStatementTypes.DBOptionsStatementType_Procedure ||
									(statement.mStatementType == (int)DBOptions.DBOptionsStatementTypes.DBOptionsStatementType_Command &&
									!stmt.StartsWith(INSERT, StringComparison.OrdinalIgnoreCase)))
							{
								// The foreign key statement is a stored procedure.
								// Oracle requires the use of stored procedures to output rows.
								if (column.mForeignKeyStatementName == statement.mName)
								{
									usesStoredProcedure = true;
								}
							}

							// Otherwise the schema is searched for the named foreign key
							// statement; the flag is set only if that statement qualifies and its
							// result type equals the recordset value.
							if (usesStoredProcedure == false) // Condition = Foreign Key Statement is not in the statement in which it is referred; or not a Stored Proc.
							{
								foreach (DBOptionsStatement stmtInSchema in schema)
								{
									stmt = DBConnectionStringUtility.TrimDoubleQuotes(stmtInSchema.mStatementText);
									if ((stmtInSchema.mStatementType == (int)DBOptions.DBOptionsStatementTypes.DBOptionsStatementType_Procedure ||
											(stmtInSchema.mStatementType == (int)DBOptions.DBOptionsStatementTypes.DBOptionsStatementType_Command &&
											!stmt.StartsWith(INSERT, StringComparison.OrdinalIgnoreCase))) &&
											column.mForeignKeyStatementName == stmtInSchema.mName)
									{
										if (stmtInSchema.mResultType == (int)DBOptions.DBOptionsStatementTypes.DBOptionsStatementType_RecordSet)
										{
											// The foreign key statement is a stored procedure.
											// Oracle requires the use of stored procedures to output rows .
											usesStoredProcedure = true;
										}
										// Stops at the first qualifying statement with the
										// matching name, whether or not the flag was set.
										break;
									}
								}
							}
						}
					}
				}

				// Warns about Oracle binary logging; CheckBinaryColumnData gives the exact
				// conditions.
				if (CheckBinaryColumnData(column))
				{
					this.ConstructWarningMessageForStatement(ORACLE_BINARY_DATA_LOGGING_WARNING, this.columnTypeCombobox, ErrorControlConstants.TYPE_CONTROL, schema, statement, column, false);
				}

				if (!DBOptionsUtility.isInputStringValid(mEngine, DBOptionsUtility.TrimAndAppendFromList(column.mExpectedProperties)))
				{
					this.ConstructWarningMessageForStatement(EXPECTED_PROPERTIES_INVALID, this.columnExpectedProperties, 
						ErrorControlConstants.EXPECTED_PROPERTIES_CONTROL, schema, statement, column, true);
				}

				// A non-empty foreign key name with no matching statement in the schema gets a
				// warning.
				if (!string.IsNullOrEmpty(column.mForeignKeyStatementName) && (!this.CheckIfForeignKeyStatementFound(column, schema)))
				{
					this.ConstructWarningMessageForStatement(FOREIGN_KEY_STATEMENT_NOT_FOUND, this.foreignKeyStatementCombobox, ErrorControlConstants.FOREIGN_KEY_CONTROL, 
						schema, statement, column, false);
				}
			}
		}

		/// <summary>
		/// True only when the column is binary, the DBMS name is exactly "Oracle" (case-sensitive),
		/// handles are shared, and either on-the-fly logging is on or transaction processing is
		/// off. For example, with on-the-fly logging off and transactions on, it returns false.
		/// </summary>
		private bool CheckBinaryColumnData(DBOptionsColumn column)
		{
			bool binaryConditionSatisfied = false;

			DBOptionsLogging logging = mDBDialogDataUtility.GetDBOptionsLogging();

			if (column.mColumnType == (int)DBOptions.DBOptionsColumnTypes.DBOptionsColumnType_Binary && logging.mDatabaseManagementSystem == "Oracle" && logging.mShareHandles)
			{
				if (logging.mUseOnTheFlyLogging || !logging.mUseTransactionProcessing)
				{
					binaryConditionSatisfied = true;
				}
			}
			return binaryConditionSatisfied;
		}
		#endregion

		#region Error Display Tab

		/// <summary>
		/// TopMost is cleared so the error dialog can appear over the form. On the first call, the
		/// form moves to the left edge, vertically centred on the primary screen, and the dialog
		/// fills the remaining width to its right at the same height. On a 1920x1080 screen with an
		/// 800x600 form: locationY = 540 - 300 = 240, dialog width = 1120, dialog X = 1920 - 1120 =
		/// 800. Later calls only focus and refresh the existing dialog.
		/// </summary>
		private void LaunchErrorTextBox(string errorMessage)
		{
			this.TopMost = false;

			if (!this.IsErrorDialogDisplayed)
			{
				// The flag is set before the dialog is built, so repeated validations reuse one
				// dialog instead of opening another.
				this.IsErrorDialogDisplayed = true;

				int locationY = (Screen.PrimaryScreen.Bounds.Height / 2) - (this.Height / 2);
				this.Location = new Point(0, locationY);

				mErrorDisplayDialog = new ErrorDisplayDialog(mEngine, mErrorDisplayUtility, this);
				mErrorDisplayDialog.Width =  Screen.PrimaryScreen.Bounds.Width - this.Width;

				Point point = new Point(Screen.PrimaryScreen.Bounds.Width - mErrorDisplayDialog.Width, locationY);
				mErrorDisplayDialog.Location = point;

				mErrorDisplayDialog.Show(this);
			}
			else
			{
				mErrorDisplayDialog.Focus();
				mErrorDisplayDialog.UpdateView();
			}
		}
			
		/// <summary>
		/// index selects an entry from SchemaErrorDetailsList or LoggingOptionsErrorDetailsList,
		/// depending on the tab. For schema errors, the tree is filled lazily, editing is turned
		/// on, and the schema, statement and column positions are found by name. The deepest named
		/// node is then selected before the tab is switched and the error control focused.
		/// </summary>
		internal void SetFocusOnControl(int index, DBOptionsTab tab)
		{
			int schemaIndex = -1;
			int statementIndex = -1;
			int columnIndex = -1;

			if (tab == DBOptionsTab.DBOptionsTab_Schema)
			{
				ErrorDisplayUtility.SchemaErrorDetails errorDetail = mErrorDisplayUtility.SchemaErrorDetailsList[index];
				this.AddSchemaNodesIfNotadded();

				// The flag is true only around the CheckState assignment, so code that reads it
				// while the resulting check-state change is handled sees true.
				this.mAllowEditingChanging = true;
				this.allowEditingCheckbox.CheckState = CheckState.Checked;
				this.mAllowEditingChanging = false;

				DBOptionsSchemas schemas = mDBDialogDataUtility.GetDBOptionsSchemas();

				// Tree nodes are indexed in the same order as the schemas collection, so the
				// collection position is used directly as the node position.
				for (int i = 0; i < schemas.Count; i++)
				{
					if (schemas.Item(i).mName == errorDetail.Schema.mName)
					{
						schemaIndex = i;
						break;
					}
				}

				CustomTreeNode schemaNode = (this.treeView.Nodes[schemaIndex] as CustomTreeNode);
				if (!schemaNode.childrenAdded)
				{
					// Statement nodes are added on demand; without this, Nodes[statementIndex]
					// would not exist yet.
					this.AddStatementsInSchema(errorDetail.Schema, schemaNode, true);
				}

				if (errorDetail.Statement != null)
				{
					for (int i = 0; i < errorDetail.Schema.Count; i++)
					{
						if (errorDetail.Schema.Item(i).mName == errorDetail.Statement.mName)
						{
							statementIndex = i;
							break;
						}
					}
				}

				// statementIndex stays -1 for an error that names only a schema; then no statement's
				// columns are added.
				CustomTreeNode selectedNode = (statementIndex < 0) ? null : (this.treeView.Nodes[schemaIndex].Nodes[statementIndex] as CustomTreeNode);
				if (selectedNode != null && !selectedNode.childrenAdded)
				{
					this.AddColumnsInStatement(mErrorDisplayUtility.SchemaErrorDetailsList[index].Statement, selectedNode);
				}

				if (errorDetail.Column != null)
				{
					// The column position comes from the error's own statement, matched by column
					// name.
					for (int i = 0; i < errorDetail.Statement.Count; i++)
					{
						if (errorDetail.Statement.Item(i).mName == errorDetail.Column.mName)
						{
							columnIndex = i;
							break;
						}
					}
				}

				CustomTreeNode node = null;

				// Picks the deepest node the error names: schema only, statement, or column.
				// Parent nodes are expanded so that the selected node is visible.
				if (errorDetail.Schema != null && errorDetail.Statement == null)
				{
					node = (this.treeView.Nodes[schemaIndex] as CustomTreeNode);
				}
				else if (errorDetail.Statement != null && errorDetail.Column == null)
				{
					node = (this.treeView.Nodes[schemaIndex].Nodes[statementIndex] as CustomTreeNode);
					this.treeView.Nodes[schemaIndex].Expand();
				}
				else if (errorDetail.Column != null)
				{
					node = (this.treeView.Nodes[schemaIndex].Nodes[statementIndex].Nodes[columnIndex] as CustomTreeNode);
					this.treeView.Nodes[schemaIndex].Expand();
					this.treeView.Nodes[schemaIndex].Nodes[statementIndex].Expand();
				}

				this.treeView.SelectedNode = node;
				// The tab is selected before Focus is called, because a control on a hidden tab
				// page cannot take focus.
				this.SetNewFocusOnTab((int)DBOptionsTab.DBOptionsTab_Schema, errorDetail.ErrorControl);
			}
			else if (tab == DBOptionsTab.DBOptionsTab_Logging)
			{
				this.SetNewFocusOnTab((int)DBOptionsTab.DBOptionsTab_Logging, mErrorDisplayUtility.LoggingOptionsErrorDetailsList[index].ErrorControl);
			}
		}

		private void SetNewFocusOnTab(int tabIndex, Control control)
		{
			this.tabControl1.SelectedIndex = tabIndex;
			control.Focus();
		}
		#endregion

		#region General Helper Functions

		/// <summary>
		/// Places the error icon at the top left of the control and sets its message; an empty
		/// message clears it, as ErrorProvider does.
		/// </summary>
		private void SetErrorProvider(ErrorProvider errorProvider, string errorMessage, Control control)
		{
			errorProvider.SetIconAlignment(control, ErrorIconAlignment.TopLeft);
			errorProvider.SetError(control, errorMessage);
		}

		/// <summary>
		/// Evaluates the expression against the sequence context's property object. A COM error for
		/// an unknown variable or property still counts as success, so expressions naming
		/// properties absent from this context pass. Any other COM error appends "message(code)" to
		/// errorMsg and returns false. Non-COM exceptions are not caught here.
		/// </summary>
		private bool EvaluateExpression(string expr, ref string errorMsg)
		{
			bool successfull = true;

			try
			{
				mSeqContext.AsPropertyObject().EvaluateEx(expr, 23);
			}
			catch (System.Runtime.InteropServices.COMException exception)
			{
				if (exception.ErrorCode == (int)TSError.TS_Err_UnknownVariableOrProperty)
				{
					successfull = true;
				}
				else
				{
					errorMsg += exception.Message + "(" + exception.ErrorCode.ToString() + ")";
					successfull = false;
				}
			}

			return successfull;
		}

		/// <summary>
		/// On failure, the evaluation text becomes the error message, and the translated resource
		/// string becomes the node's label, recorded as an error (true).
		/// </summary>
		private void EvaluateExpressionAndCreateErrorMessage(string expression, DBOptionsSchema schema, DBOptionsStatement statement, DBOptionsColumn column,
																string resourceString, AxExpressionEdit expressionEdit)
		{
			string evaluationError = "";

			if (!EvaluateExpression(expression, ref evaluationError))
			{
				string nodeErrorText = DBOptionsUtility.Translate(mEngine, resourceString);

				this.mErrorDisplayUtility.SetSchemaError(expressionEdit, evaluationError, schema, statement, column, true, nodeErrorText);
			}
		}

		/// <summary>
		/// Evaluation runs only after the edit control's own syntax check passes, so at most one of
		/// the two messages is appended per call.
		/// </summary>
		private bool EvaluateAndCheckExpression(AxExpressionEdit control, ref string errorMessage)
		{
			bool success = CheckForValidTseEditSyntax(control, ref errorMessage);

			if (success)
			{
				success = EvaluateExpression(control.Text, ref errorMessage);
			}
			return success;
		}

		/// <summary>
		/// The edit control's checker reports the error range, which is ignored here; an unknown
		/// variable or property is accepted as valid syntax, and other errors append their text
		/// plus CRLF.
		/// </summary>
		private bool CheckForValidTseEditSyntax(AxExpressionEdit control, ref string errorMessage)
		{
			int startPos, endPos;
			string errMsg;
			TSError result = control.CheckExpression(out errMsg, out startPos, out endPos);
			bool isValidTseSyntax = ( result == TSError.TS_Err_NoError ) || ( result == TSError.TS_Err_UnknownVariableOrProperty );
			if (! isValidTseSyntax )
			{
				errorMessage += errMsg + "\r\n";
			}
			return isValidTseSyntax;
		}

		/// <summary>
		/// The error dialog is closed before the resources it may use are released.
		/// </summary>
		private void DBOptionsForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			if(mErrorDisplayDialog != null)
			{
				mErrorDisplayDialog.Close();
			}

			ReleaseResources();
		}

		/// <summary>
		/// Clears the engine and sequence context and disposes the six expression edits; anything
		/// that still uses them must run before this.
		/// </summary>
		internal void ReleaseResources()
		{
			mEngine = null;
			mSeqContext = null;

			// Release the components
			this.resultFilteringExprEdit.Dispose();
			this.connectionStringExprEdit.Dispose();
			this.statementCmdTextExpressionEdit.Dispose();
			this.columnExpressionExprEdit.Dispose();
			this.columnPreconditionExprEdit.Dispose();
			this.statementPreconditionExprEdit.Dispose();
		}

		/// <summary>
		/// The picker opens only if the current text passes validation, and the text is replaced
		/// only when the dialog returns OK.
		/// </summary>
		private void expectedPropertiesButton_Click(object sender, System.EventArgs e)
		{
			if (ValidateInputStringAndSetErrorProvider(this.statementExpectedProperties.Text, this.expectedPropertiesErrorProvider, this.statementExpectedProperties))
			{
				string expectedProperties = "";
				if (LaunchExpectedPropertiesDialog(this.statementExpectedProperties.Text, ref expectedProperties))
				{
					this.statementExpectedProperties.Text = expectedProperties;
				}
			}
		}

		private bool LaunchExpectedPropertiesDialog(string expectedProperties, ref string outExpectedProperties)
		{
			bool isOkPressed = false;

			// The picker's tree is rooted at the sequence context's "Logging" property.
			PropertyObject root = mSeqContext.AsPropertyObject().GetPropertyObject("Logging", 0);
			// using disposes the dialog after ShowDialog returns, whichever button closed it.
			using (TreeViewDialog treeViewDialog = new TreeViewDialog(mEngine, root, expectedProperties, true, true))
			{ 
				object obj = null;
				treeViewDialog.Text = mEngine.GetResourceString("DATABASEOPTIONS", SELECT_EXPECTED_PROPERTIES, null, out obj);
				if (treeViewDialog.ShowDialog() == DialogResult.OK)
				{
					outExpectedProperties = treeViewDialog.CheckedNodes;
					isOkPressed = true;
				}
			}

			return isOkPressed;
		}

		private void typesToLogButton_Click(object sender, System.EventArgs e)
		{
			if(ValidateInputStringAndSetErrorProvider(this.statementTypesToLog.Text, this.statementTypesToLogErrorProvider, this.statementTypesToLog))
			{
				// The flag is true when the statement's apply-to setting is the step result type,
				// and it is passed to the picker; unlike expected properties, no property root is
				// given.
				bool isStatementStateInUI = (ComboboxUtility.GetComboBoxItemData(this.statementApplyToCombobox) == (int)DBOptions.DBOptionsResultTypes.DBOptionsResultType_Step);
				string typesToLogStrLine = this.statementTypesToLog.Text;
				using (TreeViewDialog treeViewDialog =  new TreeViewDialog(mEngine, null, typesToLogStrLine, false, isStatementStateInUI))
				{
					object obj = null;
					treeViewDialog.Text = mEngine.GetResourceString("DATABASEOPTIONS", SELECT_TYPES_TO_LOG, null, out obj);
					if (treeViewDialog.ShowDialog() == DialogResult.OK)
					{
							this.statementTypesToLog.Text = treeViewDialog.CheckedNodes;
					}
				}
			}
		}

		private void columnExpectedPropertiesButton_Click(object sender, System.EventArgs e)
		{
			// Column expected properties share the statement's error provider.
			if (ValidateInputStringAndSetErrorProvider(this.columnExpectedProperties.Text, this.expectedPropertiesErrorProvider, this.columnExpectedProperties))
			{
				string expectedProperties = "";
				if (LaunchExpectedPropertiesDialog(this.columnExpectedProperties.Text, ref expectedProperties))
				{
					this.columnExpectedProperties.Text = expectedProperties;
				}
			}
		}

		/// <summary>
		/// Saves the edits of the node being left before the selection moves, so they are stored on
		/// that node and not on the new one.
		/// </summary>
		private void treeView_BeforeSelect(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			this.SaveControlSettingsOfSelectedNode();
		}

		private void buildSQLFileButton_Click(object sender, System.EventArgs e)
		{
			BuildSQLFile();
		}

		/// <summary>
		/// The selected node is saved first so the SQL file includes unsaved edits; any failure is
		/// shown in a message box, and the cursor is always restored.
		/// </summary>
		private void BuildSQLFile()
		{
			Cursor.Current = Cursors.WaitCursor;

			try
			{
				this.SaveControlSettingsOfSelectedNode();
				SQLStrings.BuildSQLFile(this.mEngine, this.mSelectedNodeContext.mSelectedSchema, this.connectionStringExprEdit.Text, this.dbmsComboBox.Text);
			}
			catch (Exception ex)
			{
				DBOptionsUtility.ShowErrorMessageBox(this.mEngine, ex.Message, null, MessageBoxIcon.Error, "", MessageBoxButtons.OK);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		private void reloadButton_Click(object sender, System.EventArgs e)
		{
			ReloadSchemas();
		}

		/// <summary>
		/// Pending edits are saved before the reload dialog; on OK, the tree is rebuilt from
		/// scratch because the schemas may have changed.
		/// </summary>
		private void ReloadSchemas()
		{
			this.SaveControlSettingsOfSelectedNode();

			try
			{
				using (ReloadSchemasDialog reloadSchemasDialog = new ReloadSchemasDialog(mEngine, mDBDialogDataUtility))
				{
					if(reloadSchemasDialog.ShowDialog() == DialogResult.OK)
					{
						this.DeleteSchemaNodes();
						this.AddSchemaNodes();
					}
				}   
			}
			catch(Exception ex)
			{
				DBOptionsUtility.ShowErrorMessageBox(this.mEngine, ex.Message, null, MessageBoxIcon.Error, "", MessageBoxButtons.OK);
			}
		}
		
		/// <summary>
		/// Only digits, backspace and tab are let through; anything else, including a period
		/// (rejected by the outer test), is marked Handled and never reaches the box.
		/// </summary>
		private void columnSizeCombobox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			char ch =  e.KeyChar;
			bool isCharValid = false;

			if (e.KeyChar != '.')
			{
				if((Char.IsDigit(ch)) || (e.KeyChar == (char)Keys.Back) || (e.KeyChar == (char)Keys.Tab) || (e.KeyChar == '.'))
				{
					isCharValid = true;
				}
			}

			if (!isCharValid)
				e.Handled = true;
		}

		/// <summary>
		/// Clearing mIsOKButtonPressed tells the shared validate-and-save path that this save came
		/// from Apply.
		/// </summary>
		private void apply_Click_1(object sender, System.EventArgs e)
		{
			mIsOKButtonPressed = false;
			this.ValidateOptionsAndSave(false);
		}

		/// <summary>
		/// Adds the composited extended window style to the form's creation parameters.
		/// </summary>
		protected override CreateParams CreateParams
		{
			get
			{
				// Demand throws a security exception if the callers lack unmanaged code
				// permission, before the style is added.
				new System.Security.Permissions.SecurityPermission(
				System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode).Demand();
				CreateParams cp = base.CreateParams;
				cp.ExStyle = cp.ExStyle | 0x02000000; // WS_EX_COMPOSITED
				return cp;
			}
		}

		private void helpButton_Click(object sender, System.EventArgs e)
		{
			DisplayHelpTopic();
		}

		/// <summary>
		/// The first tab has a single topic; elsewhere, the topic depends on whether a schema,
		/// statement or column node is selected, and any other node type shows nothing.
		/// </summary>
		private void DisplayHelpTopic()
		{
			if( this.tabControl1.SelectedIndex == 0)
			{
				mEngine.DisplayHelpTopic(2510, "", "", "", "", "");	
			}
			else if( this.mSelectedNodeContext.mSelectedNodeType == NodeType.NodeType_Schema)
			{
				mEngine.DisplayHelpTopic(2530, "", "", "", "", "");
			}
			else if( this.mSelectedNodeContext.mSelectedNodeType == NodeType.NodeType_Statement )
			{
				mEngine.DisplayHelpTopic(2540, "", "", "", "", "");
			}
			else if( this.mSelectedNodeContext.mSelectedNodeType ==  NodeType.NodeType_Column)
			{
				mEngine.DisplayHelpTopic(2550, "", "", "", "", "");
			}
		}

		/// <summary>
		/// Non-empty text that parses to a positive number is stored as the size. Zero or negative
		/// values, empty text and unparsable text fall back to the combobox's first item, which
		/// must exist and parse as a number. Zero and empty warn only for the string, GUID, binary
		/// and varchar types in isExceedingLimit; unparsable text always warns. Text such as
		/// "1e400", beyond double's range, is clamped to Double.MaxValue with a warning.
		/// </summary>
		private void columnSizeCombobox_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			bool isExceedingLimit = mSelectedNodeContext.mSelectedColumn.mColumnType == (int)DBOptions.DBOptionsColumnTypes.DBOptionsColumnType_Bstr ||
									mSelectedNodeContext.mSelectedColumn.mColumnType == (int)DBOptions.DBOptionsColumnTypes.DBOptionsColumnType_GUID ||
									mSelectedNodeContext.mSelectedColumn.mColumnType == (int)DBOptions.DBOptionsColumnTypes.DBOptionsColumnType_Binary ||
									mSelectedNodeContext.mSelectedColumn.mColumnType == (int)DBOptions.DBOptionsColumnTypes.DBOptionsColumnType_Bstr ||
									mSelectedNodeContext.mSelectedColumn.mColumnType == (int)DBOptions.DBOptionsColumnTypes.DBOptionsColumnType_VarChar;

			if (this.columnSizeCombobox.Text.Length != 0)
			{
				double sizeAsDouble = 0;

				try
				{
					sizeAsDouble = Convert.ToDouble(this.columnSizeCombobox.Text);
					if (sizeAsDouble > 0)
					{
						mSelectedNodeContext.mSelectedColumn.mSize = sizeAsDouble;
					}
					else
					{
						this.columnSizeCombobox.Text = this.columnSizeCombobox.Items[0].ToString();
						mSelectedNodeContext.mSelectedColumn.mSize = Convert.ToDouble(this.columnSizeCombobox.Text);
						if (isExceedingLimit)
						{
							DBOptionsUtility.ShowErrorMessageBox(this.mEngine, DBOptionsUtility.Translate(mEngine, COLUMN_SIZE_ZERO_WARNING), 
								null,MessageBoxIcon.Warning, "", MessageBoxButtons.OK);
						}
					}

				}
				catch (OverflowException)
				{
					sizeAsDouble = Double.MaxValue;
					this.columnSizeCombobox.Text = sizeAsDouble.ToString();
					mSelectedNodeContext.mSelectedColumn.mSize = sizeAsDouble;
					DBOptionsUtility.ShowErrorMessageBox(this.mEngine, DBOptionsUtility.Translate(mEngine, COLUMN_SIZE_EXCEEDED_LIMIT), 
						null,MessageBoxIcon.Warning, "", MessageBoxButtons.OK);
				}
				catch (FormatException)
				{
					this.columnSizeCombobox.Text = this.columnSizeCombobox.Items[0].ToString();
					mSelectedNodeContext.mSelectedColumn.mSize = Convert.ToDouble(this.columnSizeCombobox.Text);
					DBOptionsUtility.ShowErrorMessageBox(this.mEngine, DBOptionsUtility.Translate(mEngine, COLUMN_SIZE_INVALID_FORMAT),
						null,MessageBoxIcon.Warning, "", MessageBoxButtons.OK);
				}
			}
			else
			{
				this.columnSizeCombobox.Text = this.columnSizeCombobox.Items[0].ToString();
				mSelectedNodeContext.mSelectedColumn.mSize = Convert.ToDouble(this.columnSizeCombobox.Text);
				if (isExceedingLimit)
				{
					DBOptionsUtility.ShowErrorMessageBox(this.mEngine, 
					DBOptionsUtility.Translate(mEngine, COLUMN_SIZE_EMPTY_WARNING),
						null,MessageBoxIcon.Warning, "", MessageBoxButtons.OK);
				}
			}
		}

		private void contextMenu_Opening(object sender, System.EventArgs e)
		{
			UpdateContextMenuItems();
		}

		/// <summary>
		/// Re-evaluated each time the menu opens, so the enabled state follows the current node and
		/// the copied object.
		/// </summary>
		private void UpdateContextMenuItems()
		{
			newMenuItem.Enabled				 = CanInsertNewItem();
			copyMenuItem.Enabled			 = CanCopySelectedItem();
			cutMenuItem.Enabled				 = CanCutSelectedItem();
			deleteMenuItem.Enabled			 = CanDeleteSelectedItem();
			pasteMenuItem.Enabled			 = CanPasteItem();
		}

		/// <summary>
		/// Copy is refused only on an insert placeholder node.
		/// </summary>
		private bool CanCopySelectedItem()
		{
			return !IsRightClickToInsertElement();
		}

		/// <summary>
		/// Cut also needs the selected schema to allow editing.
		/// </summary>
		private bool CanCutSelectedItem()
		{
			bool canCut;

			if(IsRightClickToInsertElement())
			{
				canCut = false;
			}
			else
			{
				canCut = mSelectedNodeContext.mSelectedSchema.mAllowEditing;
			}

			return canCut;
		}

		/// <summary>
		/// A message is set only when editing is disabled; for an insert placeholder, errorMessage
		/// is left as passed in.
		/// </summary>
		private bool CanCutSelectedItem(ref string errorMessage)
		{
			bool stmtCanCut =  this.CanCutSelectedItem();
			if(!stmtCanCut)
			{
				if(!IsRightClickToInsertElement())
				{
					object obj = null;
					errorMessage = mEngine.GetResourceString("DATABASEOPTIONS", ALLOW_EDITING_DISABLED, ALLOW_EDITING_DISABLED, out obj);
				}
			}
			return stmtCanCut;
		}

		/// <summary>
		/// New is always allowed on a schema node; below the schema level, the schema must allow
		/// editing.
		/// </summary>
		private bool CanInsertNewItem()
		{
			bool insertNewItem;

			if(mSelectedNodeContext.mSelectedNodeType == NodeType.NodeType_Schema)
			{
				insertNewItem = true;
			}
			else
			{
				insertNewItem =  mSelectedNodeContext.mSelectedSchema.mAllowEditing;
			}

			return insertNewItem;
		}

		private bool CanInsertNewItem(ref string errorMessage)
		{
			bool stmtCanInsertNewItem = this.CanInsertNewItem();
			if(!stmtCanInsertNewItem)
			{
				object obj = null;
				errorMessage =  mEngine.GetResourceString("DATABASEOPTIONS", ALLOW_EDITING_DISABLED, ALLOW_EDITING_DISABLED, out obj);
			}
			return stmtCanInsertNewItem;
		}

		/// <summary>
		/// The copied object's type must match the selected level: a schema on a schema node, a
		/// statement on a statement node, and a column otherwise. Below schema level, the schema
		/// must also allow editing.
		/// </summary>
		private bool CanPasteItem()
		{
			bool canPaste = false;
			bool allowEditing = false;

			string typeOfCopiedObj = mDBDialogDataUtility.GetTypeOfCopiedObject();

			if(mSelectedNodeContext.mSelectedNodeType == NodeType.NodeType_Schema)
			{
				canPaste = (typeOfCopiedObj == DBOPTIONS_SCHEMA_TYPE);
			}
			else
			{
				allowEditing = mSelectedNodeContext.mSelectedSchema.mAllowEditing;

				if(mSelectedNodeContext.mSelectedNodeType == NodeType.NodeType_Statement)
				{
					canPaste = ((typeOfCopiedObj == DBOPTIONS_STATEMENT_TYPE) && allowEditing);
				}
				else
				{
					canPaste = ((typeOfCopiedObj == DBOPTIONS_COLUMN_TYPE) && allowEditing);
				}
			}
			
			return canPaste;
		}

		/// <summary>
		/// Picks the editing-disabled message when that caused the refusal, and the type mismatch
		/// message otherwise.
		/// </summary>
		private bool CanPasteItem(ref string errorMessage)
		{
			bool stmtCanPaste = this.CanPasteItem();
			if(!stmtCanPaste)
			{
				object obj = null;
				if((mSelectedNodeContext.mSelectedNodeType != NodeType.NodeType_Schema)&& !(mSelectedNodeContext.mSelectedSchema.mAllowEditing))
				{
					errorMessage =  DBOptionsUtility.Translate(mEngine, ALLOW_EDITING_DISABLED);
				}
				else
				{
					errorMessage = mEngine.GetResourceString("DATABASEOPTIONS", OBJECT_TYPE_MISMATCH, OBJECT_TYPE_MISMATCH, out obj);
				}
			}
			return stmtCanPaste;
		}

		/// <summary>
		/// Delete follows exactly the same rules as cut.
		/// </summary>
		private bool CanDeleteSelectedItem()
		{
			return CanCutSelectedItem();
		}

		private bool CanDeleteSelectedItem(ref string errorMessage)
		{
			return CanCutSelectedItem(ref errorMessage);
		}

		/// <summary>
		/// The node at the selected level is an insert placeholder when its Tag's text equals
		/// INSERT_TAG; a null Tag never counts.
		/// </summary>
		private bool IsRightClickToInsertElement()
		{
			bool rightClickedInsertElement = false;

			if(mSelectedNodeContext.mSelectedNodeType == NodeType.NodeType_Schema)
			{
				rightClickedInsertElement =  mSelectedNodeContext.mSelectedSchemaNode.Tag != null && mSelectedNodeContext.mSelectedSchemaNode.Tag.ToString() == INSERT_TAG;
			}
			else if(mSelectedNodeContext.mSelectedNodeType == NodeType.NodeType_Statement)
			{
				rightClickedInsertElement =  mSelectedNodeContext.mSelectedStatementNode.Tag != null && mSelectedNodeContext.mSelectedStatementNode.Tag.ToString() == INSERT_TAG;
			}
			else if(mSelectedNodeContext.mSelectedNodeType == NodeType.NodeType_Column)
			{
				rightClickedInsertElement = mSelectedNodeContext.mSelectedColumnNode.Tag != null && mSelectedNodeContext.mSelectedColumnNode.Tag.ToString() == INSERT_TAG;
			}

			return rightClickedInsertElement;
		}

		/// <summary>
		/// Dispatches on the clicked item's text against the item constants; text matching none of
		/// them does nothing.
		/// </summary>
		private void contextMenu_ItemClicked(object sender, System.EventArgs e)
		{
			string itemText = ((MenuItem) sender).Text;

			if(itemText == ITEM_NEW)
			{
				this.New();
			}
			else if(itemText == ITEM_COPY)
			{
				this.Copy();
			}
			else if(itemText == ITEM_CUT)
			{
				this.Cut();
			}
			else if(itemText == ITEM_PASTE)
			{
				this.Paste();
			}
			else if(itemText == ITEM_DELETE)
			{
				this.Delete();
			}
		}
		#endregion
	}
	#endregion

}
