/*
 * Edits the dialog's three-level tree of schemas, statements and columns, pairing each tree change
 * with the matching change to the data held by mDBDialogDataUtility. SetSelectedNodeContext turns
 * the selected node into the shared mSelectedNodeContext (node references, data objects and node
 * type). The New, Copy, Cut, Paste, Delete and Move routines read that context, so it must be
 * current before they run. The code treats the last node of the root list, and of each schema's
 * and statement's children, as a placeholder for inserting new items, so insert positions and
 * index bounds subtract one. Moving statements and filling the foreign key combo box compare table
 * names parsed from statement SQL, so that a referenced table comes before the statements that
 * refer to it. The connection string buttons fill, load, save or view the connection through
 * helper utilities and report failures in a message box.
 */
using System;
using System.Drawing;
using NationalInstruments.TestStand.Interop.API;
using NationalInstruments.TestStand.Interop.UI;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace TSDBOptions
{
    // This class defines a dialog box that allows the user to configure
    // database options.
    //
    // To invoke this dialog box, create a new DBOptionsForm instance
    // within your code and call the ShowDialog() method of that
    // instance.

    internal partial class DBOptionsForm : Form
    {
        #region Private Methods
        /// <summary>
        /// Rebuilds mSelectedNodeContext from the node's depth in the tree: level 0 is read as a
        /// schema, 1 as a statement and 2 as a column, and parent links supply the enclosing schema
        /// and statement nodes. Data objects are then looked up by index and set only when the
        /// index falls before the trailing placeholder of its list. Because the three data objects
        /// are cleared first, a lookup that fails leaves them null rather than pointing at the
        /// previous selection. A null node clears only those data objects and leaves the node
        /// references and node type as they were.
        /// </summary>
        private void SetSelectedNodeContext(CustomTreeNode selectedNode)
        {
            // reset
            mSelectedNodeContext.mSelectedSchema = null;
            mSelectedNodeContext.mSelectedStatement = null;
            mSelectedNodeContext.mSelectedColumn = null;

            // Set selectedNode
            if (selectedNode != null)
            {
                // -1 marks a level that does not apply to the selected node, and it fails the >= 0
                // checks below.
                int schemaIndex = -1;
                int statementIndex = -1;
                int columnIndex = -1;

                // schemaCount > 1 since schemas will contain an additional empty node to insert new statements.
                // Once the last node is right-clicked inside a schema, it will insert a statement node. 
                // Therefore the last node will never be selected, hence 'nodeCount - 1' (and 'schemaCount - 1') is used..
                int schemaCount = 0;
                int statementCount = 0;

                // Counts only top-level nodes, so three schemas plus the placeholder give 4.
                int nodeCount = this.treeView.GetNodeCount(false);
                // Relies on schemas sitting at the root, statements under schemas and columns
                // under statements; any other depth falls into the default case.
                NodeType nodeType = (NodeType)selectedNode.Level;
                switch (nodeType)
                {
                    case NodeType.NodeType_Schema:

                        mSelectedNodeContext.mSelectedNodeType = NodeType.NodeType_Schema;
                        schemaIndex = selectedNode.Index;
                        mSelectedNodeContext.mSelectedSchemaNode = selectedNode;
                        mSelectedNodeContext.mSelectedStatementNode = null;
                        mSelectedNodeContext.mSelectedColumnNode = null;
                        break;

                    case NodeType.NodeType_Statement:

                        mSelectedNodeContext.mSelectedNodeType = NodeType.NodeType_Statement;
                        // A statement's parent is its schema node, and each index is a position
                        // within its own sibling list.
                        mSelectedNodeContext.mSelectedSchemaNode = selectedNode.Parent as CustomTreeNode;
                        schemaIndex = mSelectedNodeContext.mSelectedSchemaNode.Index;
                        mSelectedNodeContext.mSelectedStatementNode = selectedNode;
                        statementIndex = mSelectedNodeContext.mSelectedStatementNode.Index;
                        mSelectedNodeContext.mSelectedColumnNode = null;
                        break;

                    case NodeType.NodeType_Column:

                        mSelectedNodeContext.mSelectedNodeType = NodeType.NodeType_Column;
                        // A column's grandparent is the schema node and its parent is the
                        // statement node.
                        mSelectedNodeContext.mSelectedSchemaNode = selectedNode.Parent.Parent as CustomTreeNode;
                        schemaIndex = mSelectedNodeContext.mSelectedSchemaNode.Index;
                        mSelectedNodeContext.mSelectedStatementNode = selectedNode.Parent as CustomTreeNode;
                        statementIndex = mSelectedNodeContext.mSelectedStatementNode.Index;
                        mSelectedNodeContext.mSelectedColumnNode = selectedNode;
                        columnIndex = mSelectedNodeContext.mSelectedColumnNode.Index;
                        break;

                    // Any other depth clears the node references and returns before the lookups,
                    // leaving mSelectedNodeType at its previous value.
                    default:

                        mSelectedNodeContext.mSelectedSchemaNode = null;
                        mSelectedNodeContext.mSelectedStatementNode = null;
                        mSelectedNodeContext.mSelectedColumnNode = null;
                        return;
                }

                // Child counts include the placeholder node, so a schema with two statements
                // reports 3, and only statement indices 0 and 1 pass the check below.
                schemaCount = mSelectedNodeContext.mSelectedSchemaNode.GetNodeCount(false);
                if (mSelectedNodeContext.mSelectedStatementNode != null)
                {
                    statementCount = mSelectedNodeContext.mSelectedStatementNode.GetNodeCount(false);
                }

                // Example: with three schemas nodeCount is 4, so indices 0 to 2 load a schema,
                // while the placeholder at index 3 leaves mSelectedSchema null.
                if (schemaIndex >= 0 && schemaIndex < (nodeCount - 1))
                {
                    mSelectedNodeContext.mSelectedSchema = this.mDBDialogDataUtility.GetSchemaItem(schemaIndex);
                }
                // Each level is loaded only when the level above it was found, so a failed schema
                // lookup also leaves the statement and column null.
                if (mSelectedNodeContext.mSelectedSchema != null && statementIndex >= 0 &&
                    mSelectedNodeContext.mSelectedStatementNode != null && statementIndex < (schemaCount - 1))
                {
                    mSelectedNodeContext.mSelectedStatement = mSelectedNodeContext.mSelectedSchema.Item(statementIndex);
                }
                if (mSelectedNodeContext.mSelectedStatement != null && columnIndex >= 0 &&
                    mSelectedNodeContext.mSelectedColumnNode != null && columnIndex < (statementCount - 1))
                {
                    mSelectedNodeContext.mSelectedColumn = mSelectedNodeContext.mSelectedStatement.Item(columnIndex);
                }

            }
        }

        /// <summary>
        /// Refills the foreign key statement combo box from the selected schema's statements in
        /// schema order. Statements before the selected one are always listed, the selected one is
        /// listed with a localized parent suffix, and those after it are filtered. Requires
        /// mSelectedStatement, mSelectedSchema and mSelectedStatementNode to be set, because their
        /// members are read directly.
        /// </summary>
        private void ColumnForeignKeyStatementName_Fill()
        {
            object dontCare = null;
            foreignKeyStatementCombobox.Items.Clear();
            string selectedStatementName = mSelectedNodeContext.mSelectedStatement.mName;
            // Becomes true at the selected statement, which splits the loop into before, at and
            // after. Matching is by name, so if two statements share the selected name, the first
            // one is taken as the parent.
            bool isParentFound = false;
            foreach (DBOptionsStatement statement in mSelectedNodeContext.mSelectedSchema)
            {
                if (isParentFound)
                {
                    // When the selected statement is a procedure, every later statement is offered
                    // without a table check.
                    if (mSelectedNodeContext.mSelectedStatement.mStatementType == (int)DBOptions.DBOptionsStatementTypes.DBOptionsStatementType_Procedure)
                    {
                        this.foreignKeyStatementCombobox.Items.Add(statement.mName);
                    }
                    else
                    {
                        bool tableNameNotFound = false;
                        bool isTableLoggedForStatement = false;

                        // A later statement whose table name cannot be parsed is offered outright;
                        // otherwise its table must also come from a statement at or before the
                        // selected position.
                        string tablesToCreate = statement.GetTablenameFromStatement(out tableNameNotFound);

                        // If table name could not retrieved from the SQL statement, non-derived statements could be created in preceding statements.
                        // For these statements, foreign key names are allowed to be logged into following statements.
                        
                        if (tableNameNotFound)
                        {
                            isTableLoggedForStatement = true;
                        }
                        else
                        {
                            // Example: with the selected statement at index 2, statement 4
                            // creating table T is offered only if one of statements 0 to 2 also
                            // yields T or yields no table name.
                            isTableLoggedForStatement = IsTableLoggedForStatement(statement, mSelectedNodeContext.mSelectedSchema, 0,
                                mSelectedNodeContext.mSelectedStatementNode.Index, tablesToCreate);
                        }

                        if (isTableLoggedForStatement)
                        {
                            this.foreignKeyStatementCombobox.Items.Add(statement.mName);
                        }
                    }
                }
                else if (selectedStatementName == statement.mName)
                {
                    // The suffix text comes from the PARENT resource, and null is passed as its
                    // fallback.
                    this.foreignKeyStatementCombobox.Items.Add(statement.mName + " (" + this.mEngine.GetResourceString("DATABASEOPTIONS", PARENT, null, out dontCare) + ")");
                    isParentFound = true;  //Allow the next statement to be added in the combobox
                }
                else
                {
                    this.foreignKeyStatementCombobox.Items.Add(statement.mName);
                }
            }
        }

        /// <summary>
        /// Returns true when any statement at positions lowerIndex through upperIndex (both
        /// inclusive), other than statementToCheck itself, yields the given table name or yields no
        /// table name. A negative bound returns false without scanning. upperIndex must be a valid
        /// position, because Item is called for it.
        /// </summary>
        private bool IsTableLoggedForStatement(DBOptionsStatement statementToCheck, DBOptionsSchema schema,
            int lowerIndex, int upperIndex, string statementToCheckTablename)
        {
            bool isTableLoggedForStatement = false;
            if (lowerIndex >= 0 && upperIndex >= 0)
            {
                bool tableNameNotFound = false;
                for (int i = lowerIndex; i <= upperIndex; i++)
                {
                    DBOptionsStatement statement = schema.Item(i);
                    string tablesToCreate = statement.GetTablenameFromStatement(out tableNameNotFound);
                    // statementToCheck is excluded by reference, so a different object with the
                    // same name still counts. A statement whose table name cannot be parsed counts
                    // as a match.
                    if (statement != statementToCheck && (tablesToCreate == statementToCheckTablename 
                        || tableNameNotFound))
                    {
                        isTableLoggedForStatement = true;
                        // The first match settles the answer, so the scan stops.
                        break;
                    }
                }
            }
            return isTableLoggedForStatement;
        }
        #endregion

        #region Private Event Handlers

        #region Button Click Events
        // This event handler takes a connection string and passes it to
        // the Data Link dialog.  The selected connection string is then
        // placed in the connection string editor of DBDialog.
        private void logOptBuildButton_Click(object sender, System.EventArgs e)
        {
            LaunchDatalinkBuildDialog();
        }

        /// <summary>
        /// Opens the connection string builder on the editor's current text. A non-empty result is
        /// escaped and wrapped in double quotes before it replaces the editor text, while an empty
        /// or null result leaves the editor untouched. A failure shows a localized message, and the
        /// finally block restores the cursor whether or not the dialog succeeded.
        /// </summary>
        private void LaunchDatalinkBuildDialog()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // The current editor text is passed in together with this form's window handle.
                string connectionString = DBConnectionStringUtility.DisplayBuildConnectionStringDialog(mEngine, Handle, this.connectionStringExprEdit.Text);

                if (!string.IsNullOrEmpty(connectionString))
                {
                    // Quoting and escaping happen only on this path; the UDL paths below put the
                    // returned string into the editor as it comes back.
                    this.connectionStringExprEdit.Text = "\"" + DBConnectionStringUtility.EscapeString(connectionString) + "\"";
                }
            }
            catch (Exception exception)
            {
                object dontCare = null;
                // The third argument is the English text used when the resource lookup finds no
                // entry; the same pattern is used by the other UDL handlers.
                string resourceString = this.mEngine.GetResourceString("DATABASEOPTIONS", "DATALINK_BUILD_ERROR", "Unable to launch \"Data Link Properties\" dialog", out dontCare);
                DBOptionsUtility.ShowErrorMessageBox(this.mEngine, resourceString, exception, MessageBoxIcon.Hand, "", MessageBoxButtons.OK);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        // This event handler takes the file location of a UDL file and
        // parses the file for the connection string.  The connection
        // string is then placed in the connection string editor of DBDialog.
        private void logOptUseFileButton_Click(object sender, System.EventArgs e)
        {
            UseDatalinkFile();
        }

        /// <summary>
        /// Hands the current editor text to GetUDLConnectionString and replaces the editor text
        /// only when the returned string is non-empty. Any exception shows the USE_UDL_FILE_ERROR
        /// message with the exception attached.
        /// </summary>
        private void UseDatalinkFile()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                string connectionString = DBOptionsUtility.GetUDLConnectionString(this.mEngine, this.connectionStringExprEdit.Text);

                if (!String.IsNullOrEmpty(connectionString))
                {
                    this.connectionStringExprEdit.Text = connectionString;
                }
            }
            catch (Exception exception)
            {
                object dontCare = null;
                string resourceString = this.mEngine.GetResourceString("DATABASEOPTIONS", "USE_UDL_FILE_ERROR", "Unable to use UDL file", out dontCare);
                DBOptionsUtility.ShowErrorMessageBox(this.mEngine, resourceString, exception, MessageBoxIcon.Hand, "", MessageBoxButtons.OK);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        // This event handler triggers the loading of an existing UDL file
        // into the connection string editor of DBDialog.
        private void logOptLoadFileButton_Click(object sender, System.EventArgs e)
        {
            LoadUDLFile();
        }

        /// <summary>
        /// Unlike UseDatalinkFile, the helper receives nothing from the editor. Only a non-empty
        /// returned string replaces the editor text, so an empty result changes nothing.
        /// </summary>
        private void LoadUDLFile()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                string connectionString = DBOptionsUtility.LoadUDLFileHelper(this.mEngine);

                if (!string.IsNullOrEmpty(connectionString))
                {
                    this.connectionStringExprEdit.Text = connectionString;
                }
            }
            catch (Exception exception)
            {
                object dontCare = null;
                string resourceString = this.mEngine.GetResourceString("DATABASEOPTIONS", "LOAD_UDL_FILE_ERROR", "Unable to load UDL file", out dontCare);
                DBOptionsUtility.ShowErrorMessageBox(this.mEngine, resourceString, exception, MessageBoxIcon.Hand, "", MessageBoxButtons.OK);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        // This event handler triggers the launching of the Windows save
        // dialog.  The saved UDL contains the connection string from the
        // connection string editor of DBDialog.
        private void logOptSaveFileButton_Click(object sender, System.EventArgs e)
        {
            SaveUDLFile();
        }

        /// <summary>
        /// Passes the editor text unchanged to SaveUDLFileHelper. The form is not modified
        /// afterwards, and failures appear as the SAVE_UDL_FILE_ERROR message.
        /// </summary>
        private void SaveUDLFile()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                DBOptionsUtility.SaveUDLFileHelper(this.mEngine, this.connectionStringExprEdit.Text);
            }
            catch (Exception exception)
            {
                object dontCare = null;
                string resourceString = this.mEngine.GetResourceString("DATABASEOPTIONS", "SAVE_UDL_FILE_ERROR", "Unable to save UDL file", out dontCare);
                DBOptionsUtility.ShowErrorMessageBox(this.mEngine, resourceString, exception, MessageBoxIcon.Hand, "", MessageBoxButtons.OK);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        // This event handler triggers the display of the database
        // pointed to by the connection string
        // in the connection string editor of DBDialog.
        private void logOptViewButton_Click(object sender, System.EventArgs e)
        {
            ViewDatabase(this.dbmsComboBox.Text);
        }

        /// <summary>
        /// Passes the engine, sequence context, dialog data and the DBMS name from the combo box to
        /// ViewDatabaseHelper. COM failures and all other exceptions are both shown with only their
        /// own message text and no localized heading, unlike the UDL handlers.
        /// </summary>
        private void ViewDatabase(string DBMSTypeName)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                DBOptionsUtility.ViewDatabaseHelper(this.mEngine, this.mSeqContext, this.mDBDialogDataUtility, DBMSTypeName);
            }
            catch (COMException ce)
            {
                DBOptionsUtility.ShowErrorMessageBox(this.mEngine, ce.Message, null, MessageBoxIcon.Hand, "", MessageBoxButtons.OK);
            }
            catch (Exception exception)
            {
                DBOptionsUtility.ShowErrorMessageBox(this.mEngine, exception.Message, null, MessageBoxIcon.Hand, "", MessageBoxButtons.OK);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion

        #region Schema, Statement and Column Nodes

        //Shows the context menu on mouse right click
        private void treeView_MouseUp(object sender, MouseEventArgs e)
        {
            // Only the right button opens the menu; a click on empty space, where GetNodeAt finds
            // no node, does nothing.
            if (e.Button == MouseButtons.Right)
            {
                CustomTreeNode clickedNode = this.treeView.GetNodeAt(e.X, e.Y) as CustomTreeNode;
                if (clickedNode != null)
                {
                    // The node under the pointer becomes the selected node before the menu opens,
                    // so right-clicking an unselected node targets that node rather than the
                    // previous selection.
                    this.treeView.SelectedNode = clickedNode;
                    ShowContextMenu(e.Location);
                }
            }
        }

        /// <summary>
        /// Creates a schema in the data utility, wraps it in a node and inserts it just before the
        /// top-level placeholder, then gives it its own statement placeholder and selects it.
        /// Example: with two schemas the root holds 3 nodes, so the new schema goes in at index 2
        /// and the placeholder moves to 3.
        /// </summary>
        private void NewSchema()
        {
            //Insert a schema node in the treeview
            CustomTreeNode schemaNode = new CustomTreeNode(this.mDBDialogDataUtility.NewSchema());
            int nodeCount = this.treeView.Nodes.Count;

            try
            {
                this.treeView.BeginUpdate();
                this.treeView.Nodes.Insert(nodeCount - 1, schemaNode);
                //Activate newly inserted schema if it is the only schema
                if (nodeCount == 1)
                {
                    // A nodeCount of 1 means only the placeholder existed, so the first schema
                    // created is checked automatically.
                    schemaNode.Checked = true;
                }

                schemaNode.childrenAdded = true;
                AddRightClickToInsertElementNode(schemaNode, INSERT_STATEMENT);
                // The new node is selected last, so New() can scroll to it with EnsureVisible.
                this.treeView.SelectedNode = schemaNode;
            }
            // Guarantee that Node annotations will always be positioned correctly AND
            // to prevent flickering
            finally
            {
                this.treeView.EndUpdate();
            }
        }

        /// <summary>
        /// Copies before deleting, so the clipboard already holds the schema when its data is
        /// removed. If the logging settings name this schema as the database schema, that name is
        /// cleared before the schema is removed. Deletion runs with isCalledFromCut true, so no
        /// confirmation is asked.
        /// </summary>
        private void CutSchema()
        {
            CopySchema();
            if (mDBDialogDataUtility.GetDBOptionsLogging().mDatabaseSchema == this.mSelectedNodeContext.mSelectedSchemaNode.Text)
            {
                mDBDialogDataUtility.GetDBOptionsLogging().mDatabaseSchema = "";
            }
            DeleteSchema(true);
        }

        private void DeleteSchema(bool isCalledFromCut = false)
        {
            // Read before any removal, while the node is still in the tree; the same position
            // indexes the data utility's schema list.
            int index = this.mSelectedNodeContext.mSelectedSchemaNode.Index;

            bool isConfirmedToDelete = true;
            if (!isCalledFromCut)
            {
                isConfirmedToDelete = ShowDeleteMessagePrompt(NodeType.NodeType_Schema);
            }

            if (isConfirmedToDelete)
            {
                // The data schema is deleted before the tree node, which keeps tree positions and
                // data positions aligned for the next operation.
                this.mDBDialogDataUtility.DeleteSchema(index);
                // Guarantee that Node annotations will always be positioned correctly AND
                // to prevent flickering
                try
                {
                    bool isSchemaChecked = false;
                    this.treeView.BeginUpdate();

                    // The checked state is captured first, because the node is gone after Remove.
                    if (mSelectedNodeContext.mSelectedSchemaNode.Checked)
                    {
                        isSchemaChecked = true;
                    }
                    this.treeView.Nodes.Remove(this.mSelectedNodeContext.mSelectedSchemaNode);
                    int newNodeCount = this.treeView.Nodes.Count;
                    // More than one remaining node means at least one schema survives besides the
                    // placeholder. If RecentlySelectedNode now sits at the placeholder's index,
                    // the selection moves to the last real schema. For example, deleting the
                    // second of two schemas leaves 2 nodes and selects index 0.
                    if (newNodeCount > 1)
                    {
                        if (this.mSelectedNodeContext.RecentlySelectedNode.Index == newNodeCount - 1)
                        {
                            this.treeView.SelectedNode = this.treeView.Nodes[newNodeCount - 2];
                        }
                    }
                    else
                    {
                        // Only the placeholder remains, so no schema can still be named as the
                        // logging schema.
                        this.mDBDialogDataUtility.GetDBOptionsLogging().mDatabaseSchema = "";
                    }

                    // When the removed schema was the checked one, the check passes to whichever
                    // node is now selected.
                    if (isSchemaChecked)
                    {
                        this.treeView.SelectedNode.Checked = true;
                    }
                }
                finally
                {
                    this.treeView.EndUpdate();
                }
            }
        }

        /// <summary>
        /// The clipboard receives the result of Clone() rather than the selected schema object
        /// itself.
        /// </summary>
        private void CopySchema()
        {
            this.mDBDialogDataUtility.Copy(this.mSelectedNodeContext.mSelectedSchema.Clone());
        }

        private void PasteSchema()
        {
            // Removing the placeholder from the count gives the number of schemas, which is also
            // the position for the pasted schema: three schemas plus the placeholder give 3.
            int nodeCount = this.treeView.GetNodeCount(false) - 1; // exclude node(Right-Click to insert)
            string schemaName = this.mDBDialogDataUtility.PasteSchema(nodeCount);
            // An empty name means nothing was pasted, so no nodes are built.
            if (!string.IsNullOrEmpty(schemaName))
            {
                CreateNodesInTreeView(schemaName, nodeCount, NodeType.NodeType_Schema);
            }
        }

        /// <summary>
        /// Adds a statement to the selected schema's data and inserts its node before the schema's
        /// placeholder child. The new node gets its own column placeholder and becomes selected.
        /// Requires mSelectedSchema and mSelectedSchemaNode to refer to the same schema.
        /// </summary>
        private void NewStatement()
        {
            CustomTreeNode statementNode = new CustomTreeNode(this.mDBDialogDataUtility.NewStatement(this.mSelectedNodeContext.mSelectedSchema));
            int nodeCount = this.mSelectedNodeContext.mSelectedSchemaNode.Nodes.Count;

            // Guarantee that Node annotations will always be positioned correctly AND
            // to prevent flickering
            try
            {
                this.treeView.BeginUpdate();
                // Inserting at Count - 1 keeps the placeholder last: a schema with two statements
                // has 3 children, so the new statement goes in at 2.
                this.mSelectedNodeContext.mSelectedSchemaNode.Nodes.Insert(nodeCount - 1, statementNode);
                AddRightClickToInsertElementNode(statementNode, INSERT_COLUMN);
                statementNode.childrenAdded = true;
                this.treeView.SelectedNode = statementNode;
            }
            finally
            {
                this.treeView.EndUpdate();
            }
        }

        /// <summary>
        /// Copies first, then deletes without the confirmation prompt.
        /// </summary>
        private void CutStatement()
        {
            CopyStatement();
            DeleteStatement(true);
        }

        private void DeleteStatement(bool isCalledFromCut = false)
        {
            bool isConfirmedToDelete = true;
            if (!isCalledFromCut)
            {
                isConfirmedToDelete = ShowDeleteMessagePrompt(NodeType.NodeType_Statement);
            }

            if (isConfirmedToDelete)
            {
                // The statement's position among its schema's children, which matches its position
                // in the schema's statement list.
                int statementIndex = this.mSelectedNodeContext.mSelectedStatementNode.Index;
                this.mDBDialogDataUtility.DeleteStatement(statementIndex, this.mSelectedNodeContext.mSelectedSchema);

                // Guarantee that Node annotations will always be positioned correctly AND
                // to prevent flickering
                try
                {
                    this.treeView.BeginUpdate();
                    this.mSelectedNodeContext.mSelectedSchemaNode.Nodes.Remove(this.mSelectedNodeContext.mSelectedStatementNode);

                    int newNodeCount = this.mSelectedNodeContext.mSelectedSchemaNode.Nodes.Count;
                    // If RecentlySelectedNode ends up at the placeholder's index, the selection
                    // moves to the last remaining statement. A schema left with only its
                    // placeholder keeps the current selection.
                    if (newNodeCount > 1 && this.mSelectedNodeContext.RecentlySelectedNode.Index == newNodeCount - 1)
                    {
                        this.treeView.SelectedNode = this.mSelectedNodeContext.mSelectedSchemaNode.Nodes[newNodeCount - 2];
                    }
                }
                finally
                {
                    this.treeView.EndUpdate();
                }
            }
        }

        private void CopyStatement()
        {
            this.mDBDialogDataUtility.Copy(this.mSelectedNodeContext.mSelectedStatement.Clone());
        }

        private void PasteStatement()
        {
            // With the placeholder child excluded, the count is both the number of statements and
            // the position for the pasted statement.
            int nodeCount = this.mSelectedNodeContext.mSelectedSchemaNode.Nodes.Count - 1;  //to exclude right-click to insert statement
            string statementName = this.mDBDialogDataUtility.PasteStatement(nodeCount, this.mSelectedNodeContext.mSelectedSchema);
            if (!string.IsNullOrEmpty(statementName))
            {
                CreateNodesInTreeView(statementName, nodeCount, NodeType.NodeType_Statement);
            }
        }

        /// <summary>
        /// Adds a column to the selected statement and inserts its node before the statement's
        /// placeholder child. Unlike schemas and statements, the column gets no placeholder of its
        /// own, and the insert is not wrapped in BeginUpdate/EndUpdate.
        /// </summary>
        private void NewColumn()
        {
            CustomTreeNode columnNode = new CustomTreeNode(this.mDBDialogDataUtility.NewColumn(this.mSelectedNodeContext.mSelectedStatement));
            int nodeCount = this.mSelectedNodeContext.mSelectedStatementNode.Nodes.Count;
            this.mSelectedNodeContext.mSelectedStatementNode.Nodes.Insert(nodeCount - 1, columnNode);
            this.treeView.SelectedNode = columnNode;
        }

        private void CutColumn()
        {
            CopyColumn();
            DeleteColumn(true);
        }
        /// <summary>
        /// Follows the same order as DeleteStatement: confirm unless cutting, delete the column
        /// from the statement data by index, remove the node, then move the selection off the
        /// placeholder.
        /// </summary>
        private void DeleteColumn(bool isCalledFromCut = false)
        {
            bool isConfirmedToDelete = true;
            if (!isCalledFromCut)
            {
                isConfirmedToDelete = ShowDeleteMessagePrompt(NodeType.NodeType_Column);
            }

            if (isConfirmedToDelete)
            {
                int columnIndex = this.mSelectedNodeContext.mSelectedColumnNode.Index;
                this.mDBDialogDataUtility.DeleteColumn(columnIndex, this.mSelectedNodeContext.mSelectedStatement);

                // Guarantee that Node annotations will always be positioned correctly AND
                // to prevent flickering
                try
                {
                    this.treeView.BeginUpdate();
                    this.mSelectedNodeContext.mSelectedStatementNode.Nodes.Remove(this.mSelectedNodeContext.mSelectedColumnNode);

                    int newNodeCount = this.mSelectedNodeContext.mSelectedStatementNode.Nodes.Count;
                    if (newNodeCount > 1 && this.mSelectedNodeContext.RecentlySelectedNode.Index == newNodeCount - 1)
                    {
                        this.treeView.SelectedNode = this.mSelectedNodeContext.mSelectedStatementNode.Nodes[newNodeCount - 2];
                    }
                }
                finally
                {
                    this.treeView.EndUpdate();
                }
            }
        }

        private void CopyColumn()
        {
            this.mDBDialogDataUtility.Copy(this.mSelectedNodeContext.mSelectedColumn.Clone());
        }

        private void PasteColumn()
        {
            // Column count with the placeholder excluded: a statement with four columns has five
            // child nodes, so the pasted column goes to index 4.
            int nodeCount = this.mSelectedNodeContext.mSelectedStatementNode.Nodes.Count - 1;  //to exclude right-click to insert column
            string columnName = this.mDBDialogDataUtility.PasteColumn(nodeCount, this.mSelectedNodeContext.mSelectedStatement);
            if (!string.IsNullOrEmpty(columnName))
            {
                CreateNodesInTreeView(columnName, nodeCount, NodeType.NodeType_Column);
                // Check for multiple primary keys here
                if (ValidateForMultiplePrimaryKey())
                {
                    // After a paste, the primary key check box is cleared whenever
                    // ValidateForMultiplePrimaryKey returns true.
                    primaryKeyCheckBox.CheckState = CheckState.Unchecked;
                }
            }
        }

        /// <summary>
        /// Builds the delete confirmation by replacing %1 in the DELETE_CONFIRMATION resource with
        /// the localized element kind and %2 with the node's text. Returns true only when the user
        /// answers Yes. For a node type outside the three cases, both substitutions are empty
        /// strings.
        /// </summary>
        private bool ShowDeleteMessagePrompt(NodeType nodeType)
        {
            string elementInfo = "";
            string elementName = "";
            object dontCare = null;
            switch (nodeType)
            {
                case NodeType.NodeType_Schema:
                    elementInfo = this.mEngine.GetResourceString("DATABASEOPTIONS", SCHEMA_TAG, null, out dontCare);
                    elementName = this.mSelectedNodeContext.mSelectedSchemaNode.Text ;
                    break;
                case NodeType.NodeType_Statement:
                    elementInfo = this.mEngine.GetResourceString("DATABASEOPTIONS", STATEMENT_TAG, null, out dontCare);
                    elementName = this.mSelectedNodeContext.mSelectedStatementNode.Text;
                    break;
                case NodeType.NodeType_Column:
                    elementInfo = this.mEngine.GetResourceString("DATABASEOPTIONS", COLUMN_TAG, null, out dontCare);
                    elementName = this.mSelectedNodeContext.mSelectedColumnNode.Text;
                    break;
            }

            string deleteConfirmation = this.mEngine.GetResourceString("DATABASEOPTIONS", DELETE_CONFIRMATION, DELETE_CONFIRMATION, out dontCare);
            string title = this.mEngine.GetResourceString("DATABASEOPTIONS", "DATABASE_OPTIONS", "DATABASEOPTIONS", out dontCare);
            return (MessageBox.Show(deleteConfirmation.Replace("%1", elementInfo).Replace("%2", elementName),
                title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes);
        }

        #region Keyboard Shortcuts
        /// <summary>
        /// Maps keyboard shortcuts onto the same operations as the context menu, and each
        /// recognized key sets Handled so the tree does not also process it. Cut, paste, new and
        /// delete first run their Can check, which may fill in a warning. The warning is shown only
        /// when the check fails and the message is non-empty, so a failure without a message is
        /// silent.
        /// </summary>
        private void treeview_keydown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (((e.Shift && (e.KeyCode == System.Windows.Forms.Keys.F10)) || (e.KeyCode == System.Windows.Forms.Keys.Apps)))
            {
                //// Show context menu
                e.Handled = true;
                // Shift+F10 and the Apps key open the menu at the bottom-right corner of the
                // selected node's bounds, in place of the pointer position a mouse click supplies.
                int x = this.mSelectedNodeContext.RecentlySelectedNode.Bounds.X + this.mSelectedNodeContext.RecentlySelectedNode.Bounds.Width;
                int y = this.mSelectedNodeContext.RecentlySelectedNode.Bounds.Y + this.mSelectedNodeContext.RecentlySelectedNode.Bounds.Height;
                Point menuPoint = new Point(x, y);
                ShowContextMenu(menuPoint);
                return;
            }
            //// Ctrl + C,X,V,N initiate copy, cut, paste and new respectively; Delete deletes.
            if (e.Control)
            {
                if (e.KeyCode == System.Windows.Forms.Keys.C)
                {
                    e.Handled = true;
                    if (CanCopySelectedItem())
                    {
                        // CanCopySelectedItem produces no message, so a copy that is not allowed
                        // does nothing.
                        Copy();
                    }
                }
                else if (e.KeyCode == System.Windows.Forms.Keys.X)
                {
                    e.Handled = true;
                    string warningMsg = "";
                    if (CanCutSelectedItem(ref warningMsg))
                    {
                        Cut();
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(warningMsg))
                        {
                            // MessageBoxIcon.Stop has the same value as Hand, so this box shows
                            // the same icon as the other warnings.
                            DBOptionsUtility.ShowErrorMessageBox(this.mEngine, warningMsg, null, System.Windows.Forms.MessageBoxIcon.Stop, "", System.Windows.Forms.MessageBoxButtons.OK);
                            return;
                        }
                    }
                }
                else if (e.KeyCode == System.Windows.Forms.Keys.V)
                {
                    e.Handled = true;
                    string warningMsg = "";
                    if (CanPasteItem(ref warningMsg))
                    {
                        Paste();
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(warningMsg))
                        {
                            DBOptionsUtility.ShowErrorMessageBox(mEngine, warningMsg, null, MessageBoxIcon.Hand, "", MessageBoxButtons.OK);
                            return;
                        }
                    }
                }
                else if (e.KeyCode == System.Windows.Forms.Keys.N)
                {
                    e.Handled = true;
                    string warningMessage = "";
                    if (CanInsertNewItem(ref warningMessage))
                    {
                        New();
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(warningMessage))
                        {
                            DBOptionsUtility.ShowErrorMessageBox(mEngine, warningMessage, null, MessageBoxIcon.Hand, "", MessageBoxButtons.OK);
                            return;
                        }
                    }
                }
                else if (e.KeyCode == System.Windows.Forms.Keys.Up)
                {
                    e.Handled = true;
                    // Ctrl+Up and Ctrl+Down act only when the matching button is enabled, so the
                    // keyboard follows the same limits as the buttons.
                    if (this.upButton.Enabled)
                    {
                        MoveUpOrDown(true);
                    }
                }
                else if (e.KeyCode == System.Windows.Forms.Keys.Down)
                {
                    e.Handled = true;
                    if (this.downButton.Enabled)
                    {
                        MoveUpOrDown(false);
                    }
                }
            }
            else
            {
                // Delete works without Ctrl; any other key is left unhandled.
                if (e.KeyCode == System.Windows.Forms.Keys.Delete)
                {
                    e.Handled = true;
                    string warningMessage = "";
                    if (CanDeleteSelectedItem(ref warningMessage))
                    {
                        Delete();
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(warningMessage))
                        {
                            DBOptionsUtility.ShowErrorMessageBox(mEngine, warningMessage, null, MessageBoxIcon.Hand, "", MessageBoxButtons.OK);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Dispatches on the node type stored by SetSelectedNodeContext. Each New method selects
        /// the node it created, so EnsureVisible scrolls to that node.
        /// </summary>
        private void New()
        {
            switch (this.mSelectedNodeContext.mSelectedNodeType)
            {
                case NodeType.NodeType_Schema:
                    NewSchema();
                    break;
                case NodeType.NodeType_Statement:
                    NewStatement();
                    break;
                case NodeType.NodeType_Column:
                    NewColumn();
                    break;
            }
            this.treeView.SelectedNode.EnsureVisible();
        }

        /// <summary>
        /// Runs SaveControlSettingsOfSelectedNode before cloning, so whatever that method writes
        /// into the selected item is part of the copy. Paste and Delete do not call it.
        /// </summary>
        private void Copy()
        {
            SaveControlSettingsOfSelectedNode();
            switch (this.mSelectedNodeContext.mSelectedNodeType)
            {
                case NodeType.NodeType_Schema:
                    CopySchema();
                    break;
                case NodeType.NodeType_Statement:
                    CopyStatement();
                    break;
                case NodeType.NodeType_Column:
                    CopyColumn();
                    break;
            }
        }

        /// <summary>
        /// Saves the control settings first, as Copy does, because each Cut method begins by
        /// cloning the selected item.
        /// </summary>
        private void Cut()
        {
            SaveControlSettingsOfSelectedNode();
            switch (this.mSelectedNodeContext.mSelectedNodeType)
            {
                case NodeType.NodeType_Schema:
                    CutSchema();
                    break;
                case NodeType.NodeType_Statement:
                    CutStatement();
                    break;
                case NodeType.NodeType_Column:
                    CutColumn();
                    break;
            }
        }

        /// <summary>
        /// Pastes at the selected node's level: a schema after the existing schemas, a statement
        /// after the selected schema's statements, or a column after the selected statement's
        /// columns, each positioned by the item count.
        /// </summary>
        private void Paste()
        {
            switch (this.mSelectedNodeContext.mSelectedNodeType)
            {
                case NodeType.NodeType_Schema:
                    PasteSchema();
                    break;
                case NodeType.NodeType_Statement:
                    PasteStatement();
                    break;
                case NodeType.NodeType_Column:
                    PasteColumn();
                    break;
            }
        }

        /// <summary>
        /// Always passes false, so each Delete method asks for confirmation.
        /// </summary>
        private void Delete()
        {
            switch (this.mSelectedNodeContext.mSelectedNodeType)
            {
                case NodeType.NodeType_Schema:
                    DeleteSchema(false);
                    break;
                case NodeType.NodeType_Statement:
                    DeleteStatement(false);
                    break;
                case NodeType.NodeType_Column:
                    DeleteColumn(false);
                    break;
            }
        }
        #endregion

        #region Save Changes

        //Updates the Schema from it's various components
        private void UpdateSchemaFromControls()
        {
            // Only the comment text is copied into the selected schema, and mSelectedSchema must
            // be non-null.
            this.mSelectedNodeContext.mSelectedSchema.mComment = schemaComment.Text;
        }
        #endregion
        #endregion
        private void importButton_Click(object sender, EventArgs e)
        {
            ImportSchema();
        }

        private void exportButton_Click(object sender, EventArgs e)
        {
            ExportSchema();
        }


        #endregion

        #region Private Methods-Schema, Statement and Column Nodes

        #region Move Node

        /// <summary>
        /// Swaps the selected node with its neighbour at index by removing the neighbour and
        /// reinserting it at the selected node's old position. Example: moving the node at 2 up
        /// passes index 1. Removing node 1 shifts the selected node to 1, and the neighbour goes
        /// back in at 2. Moving down from 2 removes node 3, reinserts it at 2 and leaves the
        /// selected node at 3. In both cases the selected node ends at index.
        /// </summary>
        private void MoveNode(int index, TreeNodeCollection parentNodeCollection)
        {
            // Read before the tree changes, because the removal below shifts indices.
            int recentlySelectedIndex = this.mSelectedNodeContext.RecentlySelectedNode.Index;

            CustomTreeNode escapingNode = null;
            try
            {
                this.treeView.BeginUpdate();
                escapingNode = parentNodeCollection[index] as CustomTreeNode;
                parentNodeCollection.RemoveAt(index);
                parentNodeCollection.Insert(recentlySelectedIndex, escapingNode);
            }
            finally
            {
                this.treeView.EndUpdate();
            }
            // After EndUpdate, the moved node, now at index, is reselected and scrolled into view,
            // and the up/down buttons are updated for the list's size.
            this.treeView.SelectedNode = parentNodeCollection[index];
            this.treeView.SelectedNode.EnsureVisible();
            UpdateEnabledStateOfUpAndDownButtons(parentNodeCollection.Count);
        }

        /// <summary>
        /// Moves the schema data first, then the tree nodes. Both directions pass the lower index
        /// of the two positions being exchanged: moving the schema at 3 up passes 2, and moving it
        /// down passes 3.
        /// </summary>
        private void MoveSchema(bool up)
        {
            //Get current selected node and switch with item below unless it's the first or last item
            int selectedNodeIndex = this.mSelectedNodeContext.RecentlySelectedNode.Index;

            //escapingNodeIndex is the node index one needs to move to
            int escapingNodeIndex = -1;
            if (up)
            {
                escapingNodeIndex = selectedNodeIndex - 1;
                this.mDBDialogDataUtility.MoveSchema(selectedNodeIndex - 1);
            }
            else
            {
                escapingNodeIndex = selectedNodeIndex + 1;
                this.mDBDialogDataUtility.MoveSchema(selectedNodeIndex);
            }

            MoveNode(escapingNodeIndex, this.treeView.Nodes);

        }

        /// <summary>
        /// Swaps the selected statement with its neighbour unless the swap would put a statement
        /// ahead of the table it refers to through a foreign key. In both directions, the check
        /// asks whether the statement that would move down is referenced by the statement that
        /// would move up past it. If it is, a warning is shown and neither the data nor the tree
        /// changes.
        /// </summary>
        private void MoveStatement(bool up)
        {
            //Get current selected node and switch with item below unless it's the first or last item
            int selectedNodeIndex = this.mSelectedNodeContext.RecentlySelectedNode.Index;

            //escapingNodeIndex is the node index one needs to move to
            int escapingNodeIndex = -1;

            bool isForeignKeyDependencyPresent = false;

            DBOptionsStatement statementWithForeignKeyDependency = null;
            DBOptionsColumn columnWithForeignKeyDependency = null;

            if (up)
            {
                escapingNodeIndex = selectedNodeIndex - 1;
                // Moving up: the neighbour above moves down, so the range from its index to the
                // selected index is scanned for columns that refer to it.
                DBOptionsStatement statementToCheck = this.mSelectedNodeContext.mSelectedSchema.Item(escapingNodeIndex);
                isForeignKeyDependencyPresent = CheckForeignKeyDependency(this.mSelectedNodeContext.mSelectedSchema, statementToCheck, escapingNodeIndex, selectedNodeIndex,
                    out statementWithForeignKeyDependency, out columnWithForeignKeyDependency);

                if (!isForeignKeyDependencyPresent)
                {
                    this.mDBDialogDataUtility.MoveStatement(escapingNodeIndex, this.mSelectedNodeContext.mSelectedSchema);
                }
                else
                {
                    // The translated message is filled with the selected statement's name, the
                    // neighbour's name and the foreign key table of the offending column.
                    string message = DBOptionsUtility.Translate(this.mEngine, FOREIGN_KEY_DEPENDENCY_WARNING_ON_MOVING_UP, new object[] { this.mSelectedNodeContext.mSelectedStatement.mName,
                    statementToCheck.mName, columnWithForeignKeyDependency.ForeignKeyTableName });
                    string title = DBOptionsUtility.Translate(this.mEngine, WARNING, new object[] { });
                    DBOptionsUtility.ShowErrorMessageBox(this.mEngine, message, null, MessageBoxIcon.Warning, title, MessageBoxButtons.OK);
                }
            }
            else
            {
                escapingNodeIndex = selectedNodeIndex + 1;
                // Moving down: the selected statement moves down, so the neighbour below is
                // scanned for columns that refer to it.
                DBOptionsStatement statementToCheck = this.mSelectedNodeContext.mSelectedSchema.Item(escapingNodeIndex);
                isForeignKeyDependencyPresent = CheckForeignKeyDependency(this.mSelectedNodeContext.mSelectedSchema, this.mSelectedNodeContext.mSelectedStatement, selectedNodeIndex, escapingNodeIndex,
                    out statementWithForeignKeyDependency, out columnWithForeignKeyDependency);

                if (!isForeignKeyDependencyPresent)
                {
                    // As in MoveSchema, the lower of the two indices is passed.
                    this.mDBDialogDataUtility.MoveStatement(selectedNodeIndex, this.mSelectedNodeContext.mSelectedSchema);
                }
                else
                {
                    string message = DBOptionsUtility.Translate(this.mEngine, FOREIGN_KEY_DEPENDENCY_WARNING_ON_MOVING_DOWN, new object[] { this.mSelectedNodeContext.mSelectedStatement.mName,
                    statementToCheck.mName, columnWithForeignKeyDependency.ForeignKeyTableName });
                    string title = DBOptionsUtility.Translate(this.mEngine, WARNING, new object[] { });
                    DBOptionsUtility.ShowErrorMessageBox(this.mEngine, message, null, MessageBoxIcon.Warning, title, MessageBoxButtons.OK);
                }
            }

            // The tree moves only when the data moved, which keeps both orders the same.
            if (!isForeignKeyDependencyPresent)
            {
                MoveNode(escapingNodeIndex, this.mSelectedNodeContext.mSelectedSchemaNode.Nodes);
            }
        }
        #endregion

        #region Check Foreign Key Dependency
        /// <summary>
        /// This method can be used for checking foreign key dependency while performing move operation on schema. This check is required to ensure that the table to 
        /// be created by referred statement is available before we create a foreign key dependency statement.
        /// <param name="statementToCheck">statement with table name which needs to be compared for logged foreign keys aliases</param>
        /// <param name="schema">the schema where statements are logged</param>
        /// <param name="lowerIndex">Lower index in schema combobox</param>
        /// <param name="upperIndex">Upper index in schema combobox</param>
        /// <param name="statementWithDependency">Out, avaialble if returned true, statement having foreign key dependency with statementToCheck</param>
        /// <param name="columnWithDependency">Out, avaialble if returned true, column having foreign key dependency with statementToCheck</param>
        /// 
        /// <returns> Returns true if statementToCheck has foreign key dependency with any other statement in defined positions </returns>
        /// </summary>
        private bool CheckForeignKeyDependency(DBOptionsSchema schema, DBOptionsStatement statementToCheck,
            int lowerIndex, int upperIndex, out DBOptionsStatement statementWithDependency, out DBOptionsColumn columnWithDependency)
        {
            bool isDependencyPresent = false;
            statementWithDependency = null;
            columnWithDependency = null;

            bool tableNameNotFound = false;
            // Other statements' foreign keys must resolve to this table name to count as a
            // dependency.
            string tablenameToCompare = statementToCheck.GetTablenameFromStatement(out tableNameNotFound);

            // Table name could not be retrieved from SQL statement. This implies there are no foreign key dependency
            if (tableNameNotFound)
            {
                return isDependencyPresent;
            }

            // The range is inclusive; the flag check ends the outer loop once the inner loop has
            // recorded a dependency.
            for (int statementIndex = lowerIndex; statementIndex <= upperIndex; statementIndex++)
            {
                if (isDependencyPresent == true)
                {
                    break;
                }

                DBOptionsStatement statement = schema.Item(statementIndex);
                // Procedure statements and statementToCheck itself are never treated as holding a
                // dependency.
                if (statement != statementToCheck && statement.mStatementType != (int)DBOptions.DBOptionsStatementTypes.DBOptionsStatementType_Procedure)
                {
                    foreach (DBOptionsColumn column in statement)
                    {
                        if (!String.IsNullOrEmpty(column.mForeignKeyStatementName))
                        {
                            string foreignKeyTablename = GetForeignKeyTableForColumn(column, schema);
                            if (!String.IsNullOrEmpty(foreignKeyTablename))
                            {
                                // Both the referenced statement name and its resolved table must
                                // match statementToCheck.
                                if (column.mForeignKeyStatementName == statementToCheck.mName && foreignKeyTablename == tablenameToCompare)
                                {
                                    // A matching reference is not counted when another statement
                                    // at positions 0 through this one yields the same table or no
                                    // table name. The indices are the positions before the move.
                                    if (!IsTableLoggedForStatement(statementToCheck, schema, 0, statementIndex, tablenameToCompare))
                                    {
                                        isDependencyPresent = true;
                                        statementWithDependency = statement;
                                        columnWithDependency = column;
                                        break;
                                    }
                                }
                            }

                        }
                    }
                }
            }

            return isDependencyPresent;
        }
        #endregion

        #region Retrieve foreign key table name
        /// <summary>
        /// Finds the statement named by the column's foreign key statement name and returns the
        /// table name parsed from its SQL. Returns an empty string when no statement has that name
        /// or its table name cannot be parsed; callers treat an empty result as no dependency.
        /// </summary>
        private string GetForeignKeyTableForColumn(DBOptionsColumn column, DBOptionsSchema schema)
        {
            string fkColumnTablename = "";
            // The lookup is by name, so the column's link follows whichever statement currently
            // has that name in the schema.
            DBOptionsStatement foreignKeyStatement = SQLStrings.GetStatementWithName(schema, column.mForeignKeyStatementName);

            if (foreignKeyStatement != null)
            {
                bool tableNameNotFound = false;
                string tablenameOfForeignKeyColumn = foreignKeyStatement.GetTablenameFromStatement(out tableNameNotFound);

                if (!tableNameNotFound)
                {
                    fkColumnTablename = tablenameOfForeignKeyColumn;
                }
            }

            return fkColumnTablename;

        }
        #endregion
        #endregion
    }
}
