/*
 * Shows a list of schema validation messages in a dialog where the user can filter them by
 * category, sort them by column, run the validation again and generate SQL for one of three schema
 * tools. The constructor stores the engine, schema, connection and messages, and builds the
 * controls. InitControls then fills the combo boxes and column headers with localized strings and
 * builds one row per message. Every row is kept in mListViewItems, which is the master list, while
 * the list view shows only the rows that pass the current filter. Filtering copies rows back from
 * the master list or removes them by name. Revalidating rebuilds both lists from the new results
 * and applies the filter again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NationalInstruments.TestStand.Interop.API;
using NationalInstruments.TestStand.TSUtils;
using NationalInstruments.TestStand.Utility;

using ADODB;   // ADO definitions

namespace TSDBOptions
{
    /// <summary>
    /// Modal dialog whose Done button closes it with DialogResult.OK.
    /// </summary>
    internal class SchemaValidationDilaog : Form
    {
        #region Fields
        /// <summary>
        /// Resource keys looked up in the DATABASEOPTIONS category through
        /// Engine.GetResourceString. Each call site supplies an English default for when the key is
        /// not found.
        /// </summary>
        static internal readonly string AddMissingItems = "ADD_MISSING_ITEMS";
        static internal readonly string DropAllSchemaTablesAndOrProcedures = "DROP_ALL_SCHEMA_TABLES_AND_OR_PROCEDURES";
        static internal readonly string ClearAllSchemaTables = "CLEAR_ALL_SCHEMA_TABLES";
        static internal readonly string ErrorsAndWarnings = "ERRORS_AND_WARNINGS";
        static internal readonly string ErrorsOnly = "ERRORS_ONLY";
        static internal readonly string WarningsOnly = "WARNINGS_ONLY";
        static internal readonly string MessageCategory = "MESSAGE_CATEGORY";
        static internal readonly string Statement = "STATEMENT";
        static internal readonly string DescriptionMessage = "DESCRIPTION_MESSAGE";
        /// <summary>
        /// Added to the end of a column header as a space and then one arrow character. The column
        /// click handler strips exactly two characters to remove it, so the suffix must stay this
        /// length.
        /// </summary>
        static internal readonly char SortingUpArrow = '△';
        static internal readonly char SortingDownArrow = '▽';
        /// <summary>
        /// This field is static, so every instance of the dialog shares one sorter. The sorted
        /// column and order therefore carry over from one dialog to the next within the process. It
        /// starts at column 0 with SortOrder.None.
        /// </summary>
        static private ListViewItemSorter mListViewItemSorter = new ListViewItemSorter(0, SortOrder.None);

        /// <summary>
        /// Current validation results. They are passed unchanged to GenerateSQLCommands and are
        /// replaced by RefreshValidationErrorsList.
        /// </summary>
        List<DBValidationError> mErrors = null;
        Engine mEngine = null;
        DBOptionsSchema mSchema = null;
        string mConnectionString = null;
        Connection mConnection = null;
        SQLStrings.DBMSTypes mDBMSType = SQLStrings.DBMSTypes.DBMSTypes_Unknown;
        ImageList mImageList = null;
        /// <summary>
        /// Master list of every row built from mErrors, whether or not it is shown. Rows that the
        /// filter removes from the view stay here so they can be added back later.
        /// </summary>
        List<ListViewItem> mListViewItems = null;
        #endregion

        #region Constructor

        /// <summary>
        /// The order of steps matters here. InitializeComponent must create the controls before
        /// InitControls fills them. Localization runs last and sees the final control texts.
        /// </summary>
        internal SchemaValidationDilaog(Engine engine, DBOptionsSchema schema, string connectionString,
            Connection connection, SQLStrings.DBMSTypes dbmsType, List<DBValidationError> errors, ImageList imageList)
        {
            mErrors = errors;
            mEngine = engine;
            mSchema = schema;
            mConnectionString = connectionString;
            mConnection = connection;
            mDBMSType = dbmsType;
            mImageList = imageList;
            mListViewItems = new List<ListViewItem>();

            InitializeComponent();
            this.Icon = TSImages.GetTestStandIcon(engine);
            InitControls();
            try
            {
                // Any exception from creating the Localizer or localizing the form is swallowed.
                // The dialog still opens, keeping the texts set earlier.
                Localizer = new Localizer(mEngine);
                Localizer.LocalizeForm(this, "DATABASEOPTIONS", false);
            }
            catch (Exception)
            {
            }
        }

        #endregion
        #region Properties

        private Localizer Localizer { get; set; }
        /// <summary>
        /// Gives other code in the assembly direct access to the message list view.
        /// </summary>
        internal ListView ListViewMessages => dbValidationErrorListView;

        #endregion

        #region Private Methods

        /// <summary>
        /// Builds a row with the columns category, statement name and description. Name holds the
        /// category text, which RemoveValidationMessages matches against. ImageIndex holds the
        /// numeric category, which picks the icon from the image list and is compared with
        /// (int)category in AddValidationMessages.
        /// </summary>
        private static ListViewItem GetListViewItemForValidationError(DBValidationError error)
        {
            ListViewItem listViewItem = new ListViewItem(error.CategoryString);
            listViewItem.SubItems.Add(error.StatementName);
            listViewItem.SubItems.Add(error.ErrorMessage);
            listViewItem.Name = error.CategoryString;
            listViewItem.ToolTipText = error.CategoryString
                   + "\n     Statement   :   " + error.StatementName
                   + "\n     Description :   " + error.ErrorMessage;
            listViewItem.ImageIndex = (int)error.MessageCategory;

            return listViewItem;
        }

        /// <summary>
        /// Adds the row to the master list and to the view, which keeps the two in step.
        /// </summary>
        private void AddListViewItemForValidationError(DBValidationError error)
        {
            ListViewItem listViewItem = GetListViewItemForValidationError(error);
            mListViewItems.Add(listViewItem);
            dbValidationErrorListView.Items.Add(listViewItem);
        }

        /// <summary>
        /// Redraw is suspended while the rows are added. Nothing is cleared first, so a caller that
        /// repopulates must clear both lists beforehand to avoid duplicates.
        /// </summary>
        private void PopulateValidationErrorListView()
        {
            dbValidationErrorListView.BeginUpdate();
            foreach (DBValidationError error in mErrors)
            {
                AddListViewItemForValidationError(error);
            }
            dbValidationErrorListView.EndUpdate();
        }

        /// <summary>
        /// Clears the view and the master list together, so no row stays in one without the other.
        /// </summary>
        private void ClearValidationErrorListView()
        {
            dbValidationErrorListView.Items.Clear();
            mListViewItems.Clear();
        }

        /// <summary>
        /// The order of the combo items matters. The filter box indices 0, 1 and 2 are the cases in
        /// errorWarningComboBox_SelectedIndexChanged. The tools box index is passed as-is to
        /// GenerateSQLCommands. The out parameter reporting a missing resource is ignored.
        /// </summary>
        private void InitControls()
        {
            // Fill in the strings for the error/warning messages dropdown box
            object missingBSTRResourceError = null;
            string resourceString = mEngine.GetResourceString("DATABASEOPTIONS", ErrorsAndWarnings, "Errors and Warnings",
                out missingBSTRResourceError);
            errorWarningComboBox.Items.Add(resourceString);

            resourceString = mEngine.GetResourceString("DATABASEOPTIONS", ErrorsOnly, "Errors Only", out missingBSTRResourceError);
            errorWarningComboBox.Items.Add(resourceString);

            resourceString = mEngine.GetResourceString("DATABASEOPTIONS", WarningsOnly, "Warnings Only", out missingBSTRResourceError);
            errorWarningComboBox.Items.Add(resourceString);

            // Setting this index fires SelectedIndexChanged. At that point the master list is
            // still empty, so the handler adds nothing, and the rows come from
            // PopulateValidationErrorListView below.
            errorWarningComboBox.SelectedIndex = 0;

            resourceString = mEngine.GetResourceString("DATABASEOPTIONS", MessageCategory, "Category", out missingBSTRResourceError);
            dbValidationErrorListView.Columns[0].Text = resourceString;

            resourceString = mEngine.GetResourceString("DATABASEOPTIONS", Statement, "Statement", out missingBSTRResourceError);
            dbValidationErrorListView.Columns[1].Text = resourceString;

            resourceString = mEngine.GetResourceString("DATABASEOPTIONS", DescriptionMessage, "Description", out missingBSTRResourceError);
            dbValidationErrorListView.Columns[2].Text = resourceString;
            dbValidationErrorListView.LargeImageList = mImageList;
            dbValidationErrorListView.SmallImageList = mImageList;
            dbValidationErrorListView.ListViewItemSorter = mListViewItemSorter;
            PopulateValidationErrorListView();

            // Gives the Done button the initial focus.
            schemaValDlgDoneButton.Select();

            // Fill in the strings for the "Schema Tools" dropdown box.
            resourceString = mEngine.GetResourceString("DATABASEOPTIONS", AddMissingItems, "Add Missing Items", out missingBSTRResourceError);
            schemaValDlgComboBox.Items.Add(resourceString);

            resourceString = mEngine.GetResourceString("DATABASEOPTIONS", DropAllSchemaTablesAndOrProcedures,
                "Drop All Schema Tables and/or Procedures", out missingBSTRResourceError);
            schemaValDlgComboBox.Items.Add(resourceString);

            resourceString = mEngine.GetResourceString("DATABASEOPTIONS", ClearAllSchemaTables, "Clear All Schema Tables", out missingBSTRResourceError);
            schemaValDlgComboBox.Items.Add(resourceString);
            schemaValDlgComboBox.SelectedIndex = 0;

            // Escape clicks Done, so closing with Escape also returns DialogResult.OK.
            this.CancelButton = schemaValDlgDoneButton;
            // F1 opens the same help topic as the Help button.
            this.HelpRequested += schemaValDlgHelpButton_Click;
        }

        #endregion

        #region Event Handlers
        private void schemaValDlgDoneButton_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// The selected tool index follows the item order set in InitControls: 0 adds missing
        /// items, 1 drops schema tables and/or procedures, and 2 clears schema tables. The message
        /// list is not refreshed afterwards.
        /// </summary>
        private void schemaValDlgGenButton_Click(object sender, EventArgs e)
        {
            SQLStrings.GenerateSQLCommands(mEngine, mConnection, mConnectionString, mSchema, mDBMSType, mErrors,
                schemaValDlgComboBox.SelectedIndex);
        }

        private void schemaValDlgHelpButton_Click(object sender, EventArgs e)
        {
            mEngine.DisplayHelpTopic(2560, "", "", "", "", "");
        }

        /// <summary>
        /// Each case first adds back the wanted category and then removes the other one. For
        /// example, going from Errors Only to Warnings Only copies the warning rows back from the
        /// master list and then deletes the error rows. An index outside 0 to 2 leaves the view
        /// unchanged.
        /// </summary>
        private void errorWarningComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            dbValidationErrorListView.BeginUpdate();
            switch (errorWarningComboBox.SelectedIndex)
            {
                case 0: // Both Errors and Warnings
                    AddValidationMessages(DBValidationError.ValidationMessageCategory.ValidationMessageCategory_ErrorsOnly);
                    AddValidationMessages(DBValidationError.ValidationMessageCategory.ValidationMessageCategory_WarningsOnly);
                    break;
                case 1: // Errors Only
                    AddValidationMessages(DBValidationError.ValidationMessageCategory.ValidationMessageCategory_ErrorsOnly);
                    RemoveValidationMessages(DBValidationError.ValidationMessageCategory.ValidationMessageCategory_WarningsOnly);
                    break;
                case 2: // Warnings Only
                    AddValidationMessages(DBValidationError.ValidationMessageCategory.ValidationMessageCategory_WarningsOnly);
                    RemoveValidationMessages(DBValidationError.ValidationMessageCategory.ValidationMessageCategory_ErrorsOnly);
                    break;
            }
            dbValidationErrorListView.EndUpdate();
        }

        private void RemoveValidationMessages(DBValidationError.ValidationMessageCategory category)
        {
            // Any category other than ErrorsOnly maps to the Warning string. A row is removed only
            // if its Name, which is its CategoryString, equals this value.
            string categoryString = ((category == DBValidationError.ValidationMessageCategory.ValidationMessageCategory_ErrorsOnly) ? DBValidationError.Error
                : DBValidationError.Warning);
            // The loop runs backwards so that RemoveAt does not shift the indices of rows not yet
            // checked.
            for (int i = dbValidationErrorListView.Items.Count - 1; i >= 0; --i)
            {
                if (dbValidationErrorListView.Items[i].Name == categoryString)
                {
                    dbValidationErrorListView.Items.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Rows are taken from the master list in their original order. The Contains check matters
        /// because a ListView throws when an item that already belongs to it is added again.
        /// </summary>
        private void AddValidationMessages(DBValidationError.ValidationMessageCategory category)
        {
            foreach (ListViewItem listViewItem in mListViewItems)
            {
                if ((listViewItem.ImageIndex == (int)category) && !dbValidationErrorListView.Items.Contains(listViewItem))
                {
                    dbValidationErrorListView.Items.Add(listViewItem);
                }
            }
        }

        private void dbValidationErrorListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Clicking the same column flips the order; any order other than Ascending, including
            // the initial None, becomes Ascending. For example, "Statement" becomes "Statement △"
            // on the first click and "Statement ▽" on the second.
            if (mListViewItemSorter.ColumnIndex == e.Column)
            {
                if (mListViewItemSorter.Sorting == SortOrder.Ascending)
                {
                    mListViewItemSorter.Sorting = SortOrder.Descending;
                    if (dbValidationErrorListView.Columns[e.Column].Text.Contains(SortingUpArrow.ToString()))
                    {
                        dbValidationErrorListView.Columns[e.Column].Text = dbValidationErrorListView.Columns[e.Column].Text.Replace(SortingUpArrow, SortingDownArrow);
                    }
                    else
                    {
                        dbValidationErrorListView.Columns[e.Column].Text = dbValidationErrorListView.Columns[e.Column].Text + " " + SortingDownArrow.ToString();
                    }
                }
                else
                {
                    mListViewItemSorter.Sorting = SortOrder.Ascending;
                    if (dbValidationErrorListView.Columns[e.Column].Text.Contains(SortingDownArrow.ToString()))
                    {
                        dbValidationErrorListView.Columns[e.Column].Text = dbValidationErrorListView.Columns[e.Column].Text.Replace(SortingDownArrow, SortingUpArrow);
                    }
                    else
                    {
                        dbValidationErrorListView.Columns[e.Column].Text = dbValidationErrorListView.Columns[e.Column].Text + " " + SortingUpArrow.ToString();
                    }
                }
            }
            else
            {
                // Clicking a new column strips the arrow suffix from the previous column's header.
                // If the previous header has no arrow, as with the initial column 0, it is left as
                // it is.
                if (dbValidationErrorListView.Columns[mListViewItemSorter.ColumnIndex].Text.Contains(SortingUpArrow.ToString())
                    || dbValidationErrorListView.Columns[mListViewItemSorter.ColumnIndex].Text.Contains(SortingDownArrow.ToString()))
                {
                    // Removes the space and arrow that were appended at the end of the header
                    // text.
                    dbValidationErrorListView.Columns[mListViewItemSorter.ColumnIndex].Text = dbValidationErrorListView.Columns[mListViewItemSorter.ColumnIndex].Text.Substring(0, dbValidationErrorListView.Columns[mListViewItemSorter.ColumnIndex].Text.Length - 2);
                }

                // For example, with Statement sorted, clicking Category turns "Statement ▽" back
                // into "Statement" and "Category" into "Category △", sorted ascending.
                mListViewItemSorter.ColumnIndex = e.Column;
                mListViewItemSorter.Sorting = SortOrder.Ascending;
                dbValidationErrorListView.Columns[e.Column].Text = dbValidationErrorListView.Columns[e.Column].Text + " " + SortingUpArrow.ToString();
            }

            // The order is copied to the list view before Sort() reapplies the shared comparer.
            dbValidationErrorListView.Sorting = mListViewItemSorter.Sorting;
            dbValidationErrorListView.Sort();
        }
        /// <summary>
        /// Replaces the stored errors, rebuilds every row from the new list and shows the rows of
        /// the category chosen in the filter box.
        /// </summary>
        internal void RefreshValidationErrorsList(List<DBValidationError> errors)
        {
            mErrors = errors;
            ClearValidationErrorListView();
            PopulateValidationErrorListView();
            // PopulateValidationErrorListView shows every row whatever the filter. Running the
            // handler afterwards reapplies the current filter, so with Errors Only selected the
            // warning rows are removed again.
            errorWarningComboBox_SelectedIndexChanged(errorWarningComboBox, EventArgs.Empty);
        }
        private void schemaValDlgRevalidateButton_Click(object sender, EventArgs e)
        {
            // The wait cursor stays up while the validation runs against the database.
            Cursor.Current = Cursors.WaitCursor;
            // This local variable shadows the field. The field itself is updated inside
            // RefreshValidationErrorsList.
            List<DBValidationError> mErrors = ValidateSchema.GetValidationErrors(mEngine, mSchema, mConnection);
            RefreshValidationErrorsList(mErrors);
            Cursor.Current = Cursors.Default;
        }
        #endregion
        #region Windows Form Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are disposed, and only when disposing is true. The
            // connection passed in is not disposed here.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.schemaValDlgLabel = new System.Windows.Forms.Label();
            this.schemaValDlgGroupBox = new System.Windows.Forms.GroupBox();
            this.schemaValDlgGenButton = new System.Windows.Forms.Button();
            this.schemaValDlgComboBox = new System.Windows.Forms.ComboBox();
            this.schemaValDlgHelpButton = new System.Windows.Forms.Button();
            this.schemaValDlgDoneButton = new System.Windows.Forms.Button();
            this.schemaValidationDialogToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.dbValidationErrorListView = new System.Windows.Forms.ListView();
            this.messageCategory = new System.Windows.Forms.ColumnHeader();
            this.statement = new System.Windows.Forms.ColumnHeader();
            this.descriptionMessage = new System.Windows.Forms.ColumnHeader();
            this.errorWarningComboBox = new System.Windows.Forms.ComboBox();
            this.messageLevelGroupBox = new System.Windows.Forms.GroupBox();
            this.schemaValDlgRevalidateButton = new System.Windows.Forms.Button();
            this.schemaValDlgGroupBox.SuspendLayout();
            this.messageLevelGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // schemaValDlgLabel
            // 
            this.schemaValDlgLabel.AutoSize = true;
            this.schemaValDlgLabel.Location = new System.Drawing.Point(12, 9);
            this.schemaValDlgLabel.Name = "schemaValDlgLabel";
            this.schemaValDlgLabel.Size = new System.Drawing.Size(125, 13);
            this.schemaValDlgLabel.TabIndex = 0;
            this.schemaValDlgLabel.Text = "DIFFERENCES_FOUND";
            // 
            // schemaValDlgGroupBox
            // 
            this.schemaValDlgGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.schemaValDlgGroupBox.Controls.Add(this.schemaValDlgGenButton);
            this.schemaValDlgGroupBox.Controls.Add(this.schemaValDlgComboBox);
            this.schemaValDlgGroupBox.Location = new System.Drawing.Point(15, 367);
            this.schemaValDlgGroupBox.Name = "schemaValDlgGroupBox";
            this.schemaValDlgGroupBox.Size = new System.Drawing.Size(390, 48);
            this.schemaValDlgGroupBox.TabIndex = 3;
            this.schemaValDlgGroupBox.TabStop = false;
            this.schemaValDlgGroupBox.Text = "SQL_TOOLS";
            // 
            // schemaValDlgGenButton
            // 
            this.schemaValDlgGenButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.schemaValDlgGenButton.Location = new System.Drawing.Point(281, 16);
            this.schemaValDlgGenButton.Name = "schemaValDlgGenButton";
            this.schemaValDlgGenButton.Size = new System.Drawing.Size(101, 21);
            this.schemaValDlgGenButton.TabIndex = 5;
            this.schemaValDlgGenButton.Text = "GENERATE_SQL";
            this.schemaValDlgGenButton.UseVisualStyleBackColor = true;
            this.schemaValDlgGenButton.Click += new System.EventHandler(this.schemaValDlgGenButton_Click);
            // 
            // schemaValDlgComboBox
            // 
            this.schemaValDlgComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.schemaValDlgComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.schemaValDlgComboBox.FormattingEnabled = true;
            this.schemaValDlgComboBox.Location = new System.Drawing.Point(9, 16);
            this.schemaValDlgComboBox.Name = "schemaValDlgComboBox";
            this.schemaValDlgComboBox.Size = new System.Drawing.Size(250, 21);
            this.schemaValDlgComboBox.TabIndex = 4;
            // 
            // schemaValDlgHelpButton
            // 
            this.schemaValDlgHelpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.schemaValDlgHelpButton.Location = new System.Drawing.Point(15, 421);
            this.schemaValDlgHelpButton.Name = "schemaValDlgHelpButton";
            this.schemaValDlgHelpButton.Size = new System.Drawing.Size(75, 23);
            this.schemaValDlgHelpButton.TabIndex = 6;
            this.schemaValDlgHelpButton.Text = "Help";
            this.schemaValDlgHelpButton.UseVisualStyleBackColor = true;
            this.schemaValDlgHelpButton.Click += new System.EventHandler(this.schemaValDlgHelpButton_Click);
            // 
            // schemaValDlgDoneButton
            // 
            this.schemaValDlgDoneButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.schemaValDlgDoneButton.Location = new System.Drawing.Point(442, 421);
            this.schemaValDlgDoneButton.Name = "schemaValDlgDoneButton";
            this.schemaValDlgDoneButton.Size = new System.Drawing.Size(75, 23);
            this.schemaValDlgDoneButton.TabIndex = 5;
            this.schemaValDlgDoneButton.Text = "Done";
            this.schemaValDlgDoneButton.UseVisualStyleBackColor = true;
            this.schemaValDlgDoneButton.Click += new System.EventHandler(this.schemaValDlgDoneButton_Click);
            // 
            // dbValidationErrorListView
            // 
            this.dbValidationErrorListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dbValidationErrorListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.messageCategory,
            this.statement,
            this.descriptionMessage});
            this.dbValidationErrorListView.FullRowSelect = true;
            this.dbValidationErrorListView.HideSelection = false;
            this.dbValidationErrorListView.Location = new System.Drawing.Point(15, 77);
            this.dbValidationErrorListView.MinimumSize = new System.Drawing.Size(489, 106);
            this.dbValidationErrorListView.MultiSelect = false;
            this.dbValidationErrorListView.Name = "dbValidationErrorListView";
            this.dbValidationErrorListView.ShowItemToolTips = true;
            this.dbValidationErrorListView.Size = new System.Drawing.Size(499, 283);
            this.dbValidationErrorListView.TabIndex = 2;
            this.dbValidationErrorListView.UseCompatibleStateImageBehavior = false;
            this.dbValidationErrorListView.View = System.Windows.Forms.View.Details;
            this.dbValidationErrorListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.dbValidationErrorListView_ColumnClick);
            // 
            // messageCategory
            // 
            this.messageCategory.Text = "MESSAGE_CATEGORY";
            this.messageCategory.Width = 76;
            // 
            // statement
            // 
            this.statement.Text = "STATEMENT";
            this.statement.Width = 166;
            // 
            // descriptionMessage
            // 
            this.descriptionMessage.Text = "DESCRIPTION_MESSAGE";
            this.descriptionMessage.Width = 252;
            // 
            // errorWarningComboBox
            // 
            this.errorWarningComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.errorWarningComboBox.FormattingEnabled = true;
            this.errorWarningComboBox.Location = new System.Drawing.Point(9, 15);
            this.errorWarningComboBox.Name = "errorWarningComboBox";
            this.errorWarningComboBox.Size = new System.Drawing.Size(250, 21);
            this.errorWarningComboBox.TabIndex = 1;
            this.errorWarningComboBox.SelectedIndexChanged += new System.EventHandler(this.errorWarningComboBox_SelectedIndexChanged);
            // 
            // messageLevelGroupBox
            // 
            this.messageLevelGroupBox.Controls.Add(this.errorWarningComboBox);
            this.messageLevelGroupBox.Location = new System.Drawing.Point(15, 26);
            this.messageLevelGroupBox.Name = "messageLevelGroupBox";
            this.messageLevelGroupBox.Size = new System.Drawing.Size(268, 44);
            this.messageLevelGroupBox.TabIndex = 0;
            this.messageLevelGroupBox.TabStop = false;
            this.messageLevelGroupBox.Text = "MESSAGE_LEVEL";
            // 
            // schemaValDlgRevalidateButton
            // 
            this.schemaValDlgRevalidateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.schemaValDlgRevalidateButton.Location = new System.Drawing.Point(361, 421);
            this.schemaValDlgRevalidateButton.Name = "schemaValDlgRevalidateButton";
            this.schemaValDlgRevalidateButton.Size = new System.Drawing.Size(75, 23);
            this.schemaValDlgRevalidateButton.TabIndex = 4;
            this.schemaValDlgRevalidateButton.Text = "REVALIDATE";
            this.schemaValDlgRevalidateButton.UseVisualStyleBackColor = true;
            this.schemaValDlgRevalidateButton.Click += new System.EventHandler(this.schemaValDlgRevalidateButton_Click);
            // 
            // SchemaValidationDilaog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(529, 452);
            this.Controls.Add(this.schemaValDlgRevalidateButton);
            this.Controls.Add(this.messageLevelGroupBox);
            this.Controls.Add(this.dbValidationErrorListView);
            this.Controls.Add(this.schemaValDlgDoneButton);
            this.Controls.Add(this.schemaValDlgHelpButton);
            this.Controls.Add(this.schemaValDlgGroupBox);
            this.Controls.Add(this.schemaValDlgLabel);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(535, 313);
            this.Name = "SchemaValidationDilaog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "SCHEMA_VALIDATION";
            this.schemaValDlgGroupBox.ResumeLayout(false);
            this.messageLevelGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label schemaValDlgLabel;
        private System.Windows.Forms.GroupBox schemaValDlgGroupBox;
        private System.Windows.Forms.Button schemaValDlgGenButton;
        private System.Windows.Forms.ComboBox schemaValDlgComboBox;
        private System.Windows.Forms.Button schemaValDlgHelpButton;
        private System.Windows.Forms.Button schemaValDlgDoneButton;
        private System.Windows.Forms.ToolTip schemaValidationDialogToolTip;
        private System.Windows.Forms.ListView dbValidationErrorListView;
        private System.Windows.Forms.ColumnHeader messageCategory;
        private System.Windows.Forms.ColumnHeader statement;
        private System.Windows.Forms.ColumnHeader descriptionMessage;
        private System.Windows.Forms.ComboBox errorWarningComboBox;
        private System.Windows.Forms.GroupBox messageLevelGroupBox;
        private System.Windows.Forms.Button schemaValDlgRevalidateButton;
        #endregion
        #region Nested Structures
        /// <summary>
        /// Compares the text in the sorted column with the invariant culture. Column 0 is the
        /// item's own text, which is the category, and columns 1 and 2 are the statement and the
        /// description. Both SortOrder.None and SortOrder.Ascending sort ascending. Only Descending
        /// reverses the result.
        /// </summary>
        class ListViewItemSorter : IComparer
        {
            int mColumnIndex = 0;
            SortOrder mSorting = SortOrder.None;

            internal ListViewItemSorter(int columnIndex = 0, SortOrder sortOrder = SortOrder.None)
            {
                mColumnIndex = columnIndex;
                mSorting = sortOrder;
            }

            internal int ColumnIndex { get { return mColumnIndex; } set { mColumnIndex = value; } }
            internal SortOrder Sorting { get { return mSorting; } set { mSorting = value; } }
            public int Compare(object x, object y) {
                // Both objects are cast to ListViewItem, and each row has three subitems, so
                // ColumnIndex must be between 0 and 2.
                int result = string.Compare(((ListViewItem)x).SubItems[mColumnIndex].Text, ((ListViewItem)y).SubItems[mColumnIndex].Text, StringComparison.InvariantCulture);
                // For example, "Error" against "Warning" gives a negative result. In descending
                // order that becomes positive, so Warning rows come first.
                if (mSorting == SortOrder.Descending)
                    result *= -1;
                return result;
            }
        }
        #endregion

    }
}
