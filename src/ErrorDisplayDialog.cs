using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using static TSDBOptions.DBOptionsForm;
using NationalInstruments.TestStand.Interop.API;
using NationalInstruments.TestStand.Utility;


namespace TSDBOptions
{
    internal partial class ErrorDisplayDialog : Form
    {
        internal String mErrorsAndWarnings;
        internal String mErrors;
        internal String mWarnings;
        internal String mLoggingOptionsTab;
        internal String mInfoMessage;
        internal String mFix;
        internal String mTestStandComponentsPath;

        private ErrorDisplayUtility mErrorDisplayUtility;
        private Localizer mLocalizer;
        private DBOptionsForm mParentForm;
        private Engine mEngine;
        private FilterLevel mFilterLevelForSchema;
        private FilterLevel mFilterLevelForLoggingOptions;

        private int LoggingOptionsErrorCount
        {
            get { return mErrorDisplayUtility.LoggingOptionsErrorDetailsList.Count; }
        }

        private int SchemaErrorCount
        {
            get { return mErrorDisplayUtility.SchemaErrorDetailsList.Count; }
        }

        /*
         * Enums used for the TabPage/listview
         * E.g, for LoggingDataView, LoggingDataView_Order =0, LoggingDataView_Fix = 1
         * Add new controls in the enums too
         */
        enum SchemaDataView
        {
            SchemaDataView_Order,
            SchemaDataView_ErrorOrWarning,
            SchemaDataView_Statement,
            SchemaDataView_Column,
            SchemaDataView_Control,
            SchemaDataView_Description,
            SchemaDataView_Fix
        };

        enum LoggingDataView
        {
            LoggingDataView_Order,
            LoggingDataView_Error,
            LoggingDataView_Control,
            LoggingDataView_Description,
            LoggingDataView_Fix
        };

        internal ErrorDisplayDialog(Engine engine, ErrorDisplayUtility errorDisplayUtility, DBOptionsForm parentForm)
        {
            this.mErrorDisplayUtility = errorDisplayUtility;
            this.mParentForm = parentForm;
            this.mEngine = engine;

            InitializeComponent();
            // Display strings must be stored before InitControls, which uses them for the filter
            // items and the Fix header.
            StoreDisplayStrings();

            // Set the inital level of the user prefered filter for schema 
            // checks and logging validations
            mFilterLevelForSchema = FilterLevel.FilterLevel_ErrorAndWarnings;
            mFilterLevelForLoggingOptions = FilterLevel.FilterLevel_ErrorAndWarnings;

            InitControls();

            //Localize the strings on the form
            try
            {
                // Localization failure is only printed, so the form then shows its raw resource
                // keys as text.
                mLocalizer = new Localizer(engine);
              
                mLocalizer.LocalizeForm(this, "DATABASEOPTIONS", false);
            }
            catch(Exception ex )
            {
                Debug.Print(ex.Message);
            }
        }

        private void StoreDisplayStrings()
        {
            mErrorsAndWarnings = DBOptionsUtility.Translate(mEngine,ErrorControlConstants.ERRORS_AND_WARNINGS);
            mErrors = DBOptionsUtility.Translate(mEngine,ErrorControlConstants.ERRORS_ONLY);
            mWarnings = DBOptionsUtility.Translate(mEngine, ErrorControlConstants.WARNINGS_ONLY);
            mInfoMessage = DBOptionsUtility.Translate(mEngine, ErrorControlConstants.INFORMATION_MESSAGE);
            mLoggingOptionsTab = DBOptionsUtility.Translate(mEngine, ErrorControlConstants.LOGGING_OPTIONS);
            mFix = DBOptionsUtility.Translate(mEngine, ErrorControlConstants.FIX_COLUMN);
            mTestStandComponentsPath = mEngine.GetTestStandPath(TestStandPaths.TestStandPaths_CommonComponentsDir);
        }
        /*
         *  Initializes the comboboxes, datagridviews & tabpages
         */
        internal void InitControls()
        {
            DataGridViewDoubleBuffer.DoubleBuffered(mSchemaDataGridView, true);
            ComboboxUtility.PopulateComboBox(mFilterCombobox, GetWarningsList());
            ComboboxUtility.PopulateComboBox(mFilterComboboxLogging, GetWarningsList());

            // Set user preferred filter level in the combobox
            ComboboxUtility.SetComboBoxUsingItemData(mFilterCombobox, (int)mFilterLevelForSchema);
            ComboboxUtility.SetComboBoxUsingItemData(mFilterComboboxLogging, (int)mFilterLevelForLoggingOptions);
            
            //Initialize the datagridview for logging and schema tabpages
            InitLoggingErrorView();
            InitSchemaErrorView();
        }
        /*
         * This function calls the supporting Functions  to initialize the GridView
         * - adds colummns to the grid view and set custom column header and values
         * - To set custom column header, use the values that are already localized and 
         * stored in DBOptionsUtility.Translate for the strings
         * 
         */
        internal void InitLoggingErrorView()
        {
            // Order Column
            AddColumnsToGridView("", mLoggingDataGridView);

            //Error or Warning Icon Column
            DataGridViewImageColumn imgErrorOrWarning = new DataGridViewImageColumn();
            mLoggingDataGridView.Columns.Add(imgErrorOrWarning);

            //GUIElement
            string controlColumnName = DBOptionsUtility.Translate(this.mEngine, ErrorControlConstants.CONTROL_COLUMN);
            AddColumnsToGridView(controlColumnName, mLoggingDataGridView);

            //Description
            string descColumnName = DBOptionsUtility.Translate(this.mEngine, ErrorControlConstants.DESCRIPTION_COLUMN);
            AddColumnsToGridView(descColumnName, mLoggingDataGridView);

            //Fix
            mLoggingDataGridView.Columns.Add(GetFixColumn());

            // Rows are filled only when there is something to list; an empty list gets its
            // information row later from AddOrRemoveTabs.
            if (LoggingOptionsErrorCount > 0)
                UpdateLoggingErrorListView();

            InitGridView(mLoggingDataGridView);
        }

        
        private void InitSchemaErrorView()
        {
            // Order Column
            AddColumnsToGridView("", mSchemaDataGridView);
            //Error or Warning Icon Column
            DataGridViewImageColumn imgErrorOrWarning = new DataGridViewImageColumn();
            mSchemaDataGridView.Columns.Add(imgErrorOrWarning);

            //Statement
            string statementColumnName = DBOptionsUtility.Translate(mEngine, ErrorControlConstants.STATEMENT_COLUMN);
            AddColumnsToGridView(statementColumnName, mSchemaDataGridView);

            //Column
            string columnName = DBOptionsUtility.Translate(mEngine, ErrorControlConstants.COLUMN_COLUMN);
            AddColumnsToGridView(columnName, mSchemaDataGridView);

            //GUIElement
            string controlColumnName = DBOptionsUtility.Translate(mEngine, ErrorControlConstants.CONTROL_COLUMN);
            AddColumnsToGridView(controlColumnName, mSchemaDataGridView);

            //Description
            string descColumnName = DBOptionsUtility.Translate(mEngine, ErrorControlConstants.DESCRIPTION_COLUMN);
            AddColumnsToGridView(descColumnName, mSchemaDataGridView);

            //Fix
            mSchemaDataGridView.Columns.Add(GetFixColumn());

            InitGridView(mSchemaDataGridView);

            // Here InitGridView runs before the rows are filled, unlike the logging view, so the
            // schema rows are added with wrapping and Fill sizing already set.
            if (SchemaErrorCount > 0)
                UpdateSchemaErrorListView();

        }

        /*
         * Function to set gridview properties
         */
        private void InitGridView(DataGridView gridView)
        {
            //Allow Wrapping of Text
            gridView.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            
            //Width of the columns should be set to Fill in available space
            gridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
         
            //Set the height of the rows to auto
            gridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            
            //Hide the First column in the grid view, it is used to store the
            //index of the error item 
            gridView.Columns[(int)LoggingDataView.LoggingDataView_Order].Visible = false;
        }

        /*
         * Function to return a DataGridViewImageColumn
         *
         */
        private DataGridViewImageColumn GetFixColumn()
        {
            string fixColumnName = mFix;
            DataGridViewImageColumn imgFix = new DataGridViewImageColumn();
            imgFix.Resizable = DataGridViewTriState.False;
            imgFix.HeaderText = fixColumnName;
            imgFix.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            string imagePath = Path.Combine(mTestStandComponentsPath, ErrorControlConstants.FIX_ICON_PATH);
            // The icon file is read from the TestStand common components folder; Image.FromFile
            // throws if it is missing, and the constructor does not catch that.
            using (Image icon = Image.FromFile(imagePath))
            {
                imgFix.Image = icon.GetThumbnailImage(20, 20, null, IntPtr.Zero);
            }
            return imgFix;


        }

        private void AddColumnsToGridView(string headerText, DataGridView gridView)
        {
            DataGridViewTextBoxColumn column = new DataGridViewTextBoxColumn();
            column.HeaderText = headerText;
            gridView.Columns.Add(column);
        }

        /// <summary>
        /// Measures the column once at the width of its displayed cells, then fixes that width with
        /// AutoSizeMode None, so Fill mode no longer stretches or shrinks it afterwards.
        /// </summary>
        private void SetColumnWidth(int column)
        {
            mSchemaDataGridView.Columns[column].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
            int width = mSchemaDataGridView.Columns[column].Width;
            mSchemaDataGridView.Columns[column].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            mSchemaDataGridView.Columns[column].Width = width;
        }

        internal void UpdateLoggingErrorListView()
        {
            int rowIndex = 0;
            int arrayIndex = 0;

            mLoggingDataGridView.Rows.Clear();
            bool shouldAddError = true;

            //For each error item , insert its data into the listview
            foreach (ErrorDisplayUtility.LoggingOptionsErrorDetails error in mErrorDisplayUtility.LoggingOptionsErrorDetailsList)
            {
                // Logging option entries are treated as errors only, so the warnings-only filter
                // hides every entry and the grid ends up empty; the errors filter shows them all.
                if (mFilterLevelForLoggingOptions == FilterLevel.FilterLevel_Warnings)
                    shouldAddError = false;
                if (shouldAddError)
                {
                    // store the error array index hidden column data , to later 
                    // navigate to the control which has error
                    string[] data = { rowIndex.ToString(), null, error.ControlName, error.ErrorDescription };

                    mLoggingDataGridView.Rows.Add(data);
                    // dummy image to replace null value
                    ((DataGridViewImageCell)mLoggingDataGridView.Rows[arrayIndex].Cells[1]).Value = GetImageIcon(true);
                    arrayIndex++;
                }
                rowIndex++;
                shouldAddError = true;
            }
            mLoggingDataGridView.Columns[(int)LoggingDataView.LoggingDataView_Error].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
        }

        /// <summary>
        /// Same two counters as the logging view: rowIndex is the list position kept in the hidden
        /// Order column, arrayIndex the grid row just added. With a warnings-only filter over
        /// [error, warning, warning], the grid rows 0 and 1 hold list positions 1 and 2.
        /// </summary>
        internal void UpdateSchemaErrorListView()
        {
            int rowIndex = 0;
            int arrayIndex = 0;
            mSchemaDataGridView.Rows.Clear();
            bool shouldAddError = false;

            //For each error item , insert its data into the listview

            foreach (ErrorDisplayUtility.SchemaErrorDetails error in mErrorDisplayUtility.SchemaErrorDetailsList)
            {
                // shouldAddError is reset to false after each item, so each item is judged on this
                // test alone.
                if (((mFilterLevelForSchema == FilterLevel.FilterLevel_Errors) && error.IsError) ||
                    ((mFilterLevelForSchema == FilterLevel.FilterLevel_Warnings) && (!error.IsError)) ||
                    (mFilterLevelForSchema == FilterLevel.FilterLevel_ErrorAndWarnings))
                    shouldAddError = true;

                if (shouldAddError)
                {
                    // store the error array index hidden column data , to later 
                    // navigate to the control which has error
                    string[] data = { rowIndex.ToString(), null,
                        error.Statement.mName,
                        error.Column != null ? error.Column.mName : "N/A",
                        error.ControlName,
                        error.ErrorDescription };

                    mSchemaDataGridView.Rows.Add(data);
                    // dummy image to replace null value
                    ((DataGridViewImageCell)mSchemaDataGridView.Rows[arrayIndex].Cells[1]).Value = GetImageIcon(error.IsError);
                    arrayIndex++;
                }

                shouldAddError = false;
                rowIndex++;
            }
            mSchemaDataGridView.Columns[(int)SchemaDataView.SchemaDataView_ErrorOrWarning].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;

            // Widths are fixed after rows are added so the measurement covers the current content.
            SetColumnWidth((int)SchemaDataView.SchemaDataView_Column);
            SetColumnWidth((int)SchemaDataView.SchemaDataView_Statement);
            SetColumnWidth((int)SchemaDataView.SchemaDataView_Control);
        }

        /// <summary>
        /// Both grids are cleared first because AddOrRemoveTabs may add the information row, which
        /// must not be left over from an earlier pass.
        /// </summary>
        internal void UpdateView()
        {
            mLoggingDataGridView.Rows.Clear();
            mSchemaDataGridView.Rows.Clear();
            AddOrRemoveTabs();

            if (LoggingOptionsErrorCount != 0)
                UpdateLoggingErrorListView();

            if (SchemaErrorCount != 0)
                UpdateSchemaErrorListView();
        }

        /// <summary>
        /// Shows only the tabs that have entries. When both lists are empty the logging tab stays
        /// and holds a single information row, and the schema tab is removed. The schema tab goes
        /// at index 1 only when the logging tab is present, so Next and Back, which select tabs 0
        /// and 1, are shown only when both tabs exist.
        /// </summary>
        private void AddOrRemoveTabs()
        {
            int loggingErrorCount = this.LoggingOptionsErrorCount;
            int schemaErrorCount = this.SchemaErrorCount;

            bool isNoError = (loggingErrorCount == 0) && (schemaErrorCount == 0);

            mLoggingDataGridView.Columns[(int)LoggingDataView.LoggingDataView_Control].Visible = !isNoError;
            mLoggingDataGridView.Columns[(int)LoggingDataView.LoggingDataView_Fix].Visible = !isNoError;
            mFilterComboboxLogging.Visible = !isNoError;
            mFilterLabel.Visible = !isNoError;

            // Under Mono, removing the selected page fails while it holds the focus, and a page
            // inserted before the selected one is not shown, so no page is selected while pages
            // come and go; then the page that was selected, or else the first, is selected again.
            TabPage selectedTab = tabControl1.SelectedTab;
            tabControl1.SelectedIndex = -1;

            //Clear the logging warning tab and use it to display "No Errors" if no errors 
            //exist in logging options 
            if (isNoError)
            {
                // Insert is skipped when the page is already in the control, so it is never added
                // twice.
                if (mLoggingTabPage.Parent != tabControl1)
                    tabControl1.TabPages.Insert(0, mLoggingTabPage);

                if (mSchemaTabPage.Parent != null)
                    tabControl1.TabPages.Remove(mSchemaTabPage);

                //If no Validate Errors Exist
                //Set mInfoMessage in the Logging listview to say there are no errors
                String[] data = { "", null, "", mInfoMessage };
                // This row has an empty Order cell, and the Control and Fix columns are hidden
                // just above so the row cannot be used to navigate.
                mLoggingDataGridView.Rows.Add(data);

                using (Image icon = Image.FromFile(Path.Combine(mTestStandComponentsPath, ErrorControlConstants.INFO_ICON_PATH)))
                {
                    ((DataGridViewImageCell)mLoggingDataGridView.Rows[0].Cells[1]).Value = icon.GetThumbnailImage(15, 15, null, IntPtr.Zero);
                }
            }
            else
            {
                if (loggingErrorCount > 0)
                {
                    if (mLoggingTabPage.Parent != tabControl1)
                        tabControl1.TabPages.Insert(0, mLoggingTabPage);
                }
                else
                {
                    tabControl1.TabPages.Remove(mLoggingTabPage);
                }

                if (mErrorDisplayUtility.SchemaErrorDetailsList.Count == 0)
                {
                    tabControl1.TabPages.Remove(mSchemaTabPage);
                }
                else
                {
                    if (mSchemaTabPage.Parent != tabControl1)
                    {
                        int tabIndex = (loggingErrorCount == 0) ? 0 : 1;
                        tabControl1.TabPages.Insert(tabIndex, mSchemaTabPage);
                    }
                }
            }
            tabControl1.SelectedTab = (selectedTab != null && selectedTab.Parent == tabControl1) ? selectedTab : tabControl1.TabPages[0];

            bool bothErrorTabExists = (loggingErrorCount != 0) && (schemaErrorCount != 0);
            mNextButton.Visible = bothErrorTabExists;
            mBackButton.Visible = bothErrorTabExists;

            mLoggingTabPage.Text = mLoggingOptionsTab;
            mSchemaTabPage.Text = mErrorDisplayUtility.SchemaName;
            UpdateStatusStrip();
        }

        private void UpdateStatusStrip()
        {
            toolStripStatusLabel1.Text = mErrorsAndWarnings + " :[" + mLoggingTabPage.Text + ": " + LoggingOptionsErrorCount +
            " ]" + " [" + mSchemaTabPage.Text + ": " + SchemaErrorCount + " ]";
        }

        private object GetImageIcon(bool isError)
        {
            string errorIconName = "";
            if (isError)
            {
                errorIconName = Path.Combine(mTestStandComponentsPath, ErrorControlConstants.ERROR_ICON_PATH);
            }
            else
            {
                errorIconName = Path.Combine(mTestStandComponentsPath, ErrorControlConstants.WARNING_ICON_PATH);
            }

            // A new thumbnail is loaded from disk for every row; the file's image is released.
            using (Image icon = Image.FromFile(errorIconName))
            {
                return icon.GetThumbnailImage(15, 15, null, IntPtr.Zero);
            }
        }

        private void mNextButton_Click(object sender, EventArgs e)
        {
            tabControl1.SelectedIndex = 1;
        }

        private void ErrorDisplayDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing empties the shared error lists and tells the parent form the dialog is gone,
            // for every way of closing: Done, Escape, Enter or the window frame.
            this.mErrorDisplayUtility.Clear();
            this.mParentForm.IsErrorDialogDisplayed = false;
        }

        private void mLoggingDataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            //Navigate only when user click on Fix column
            if (e.RowIndex >= 0 && e.ColumnIndex == (int)LoggingDataView.LoggingDataView_Fix)
            {
                int selectedRowIndex = Convert.ToInt32(mLoggingDataGridView.Rows[e.RowIndex].Cells[(int)LoggingDataView.LoggingDataView_Order].Value);
                mParentForm.SetFocusOnControl(selectedRowIndex, DBOptionsTab.DBOptionsTab_Logging);
            }
        }

        private void mBackButton_Click(object sender, EventArgs e)
        {
            tabControl1.SelectedIndex = 0;
        }

        private void mSchemaDataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            //Navigate only when user click on Fix column
            if (e.RowIndex >= 0 && e.ColumnIndex == (int)SchemaDataView.SchemaDataView_Fix)
            {
                int selectedRowIndex = Convert.ToInt32(mSchemaDataGridView.Rows[e.RowIndex].Cells[(int)SchemaDataView.SchemaDataView_Order].Value);
                mParentForm.SetFocusOnControl(selectedRowIndex, DBOptionsTab.DBOptionsTab_Schema);
            }
        }

        /*
         * Function to run the validation again and save the options
         *
         */
        private void mRevalidateButton_Click(object sender, EventArgs e)
        {
            // The utility lists are emptied before validating again so results from the previous
            // check are not kept beside the new ones; UpdateView then rebuilds tabs and grids from
            // what remains.
            mErrorDisplayUtility.Clear();
            mParentForm.ValidateOptionsAndSave(true);
            this.UpdateView();
        }
        /*
         * Function to perform UI settings before form is loaded
         *
         */
        private void ErrorDisplayDialog_Load(object sender, EventArgs e)
        {
            AddOrRemoveTabs();
            SetColumnWidth((int)SchemaDataView.SchemaDataView_Column);
            SetColumnWidth((int)SchemaDataView.SchemaDataView_Statement);
            SetColumnWidth((int)SchemaDataView.SchemaDataView_Control);
            mDoneButton.Focus();
        }

        /*
         * Function that sets the filter level of what needs to be shown in the schema
         */
        private void mFilterCombobox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The handler also fires while InitControls sets the initial item; the level
            // comparison stops a needless rebuild then.
            FilterLevel filterLevel = (FilterLevel)ComboboxUtility.GetComboBoxItemData(mFilterCombobox);
            if (filterLevel != mFilterLevelForSchema)
            {
                mFilterLevelForSchema = filterLevel;
                UpdateSchemaErrorListView();
            }
        }

        /*
         * Function to handle the Done button click
         *
         */
        private void mDoneButton_Click(object sender, EventArgs e)
        {
            mParentForm.SaveOptionsAndSchema();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /*
         * Function that defines what needs to be handled when a client
         * of this class presses certain keys on the dialog
         */
        private void ErrorDisplayDialog_KeyDown(object sender, KeyEventArgs e)
        {
            //Handle the escape key
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
                e.Handled = true;

            }

            //Handle the enter key
            if (e.KeyCode == Keys.Return)
            {
                // KeyPreview sends Enter here first; a focused grid handles it as navigation, and
                // elsewhere Enter saves and closes like Done.
                if (mLoggingDataGridView.Focused)
                    this.mLoggingDataGridView_KeyDown(sender, e);
                else if (mSchemaDataGridView.Focused)
                    this.mSchemaDataGridView_KeyDown(sender, e);
                else
                {
                    mParentForm.SaveOptionsAndSchema();
                    this.Close();
                    e.Handled = true;
                }
            }
        }

        private void DisplayHelpTopic()
        {
            mEngine.DisplayHelpTopic(2467, "", "", "", "", "");
        }

        private void ErrorDisplayDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            DisplayHelpTopic();
        }

        /*
         * Function that sets the filter level of what needs to be shown in the logging options
         */
        private void mFilterComboboxLogging_SelectedIndexChanged(object sender, EventArgs e)
        {
            FilterLevel filterLevel = (FilterLevel)ComboboxUtility.GetComboBoxItemData(mFilterComboboxLogging);
            if (filterLevel != mFilterLevelForLoggingOptions)
            {
                mFilterLevelForLoggingOptions = filterLevel;
                UpdateLoggingErrorListView();
            }
        }

        /*
         * Function that handles what happens when the help button is clicked from the dialog
         */
        private void mHelpButton_Click(object sender, EventArgs e)
        {
           DisplayHelpTopic();
        }

        /*
         * Function to bring the error dialog to the front when it is activated
         */
        private void ErrorDisplayDialog_Enter(object sender, EventArgs e)
        {
            //When the Error Display Dialog is launched, and the TestStand UI is brought to front, and this 
            //Error Display Dialog is raised again, this function brings it to the front
            this.BringToFront();
            mDoneButton.Focus();
        }

        /*
         * Function to set focus on the related tab/ GUI element the user has clicked in the dialog box
         */
        private void mLoggingDataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter navigates only from the Fix column, matching the mouse click handler.
                if (mLoggingDataGridView.CurrentCell != null && mLoggingDataGridView.CurrentCell.ColumnIndex == (int)LoggingDataView.LoggingDataView_Fix)
                {
                    int selectedRowIndex = Convert.ToInt32(mLoggingDataGridView.Rows[mLoggingDataGridView.CurrentCell.RowIndex].Cells[(int)LoggingDataView.LoggingDataView_Order].Value);
                    mParentForm.SetFocusOnControl(selectedRowIndex, DBOptionsTab.DBOptionsTab_Logging);
                    e.Handled = true;
                }
            }

        }

        /*
         * Function to set focus on the related tab/ GUI element the user has clicked in the dialog box
         *
         */
        private void mSchemaDataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                if (mSchemaDataGridView.CurrentCell != null && mSchemaDataGridView.CurrentCell.ColumnIndex == (int)SchemaDataView.SchemaDataView_Fix)
                {
                    int selectedRowIndex = Convert.ToInt32(mSchemaDataGridView.Rows[mSchemaDataGridView.CurrentCell.RowIndex].Cells[(int)SchemaDataView.SchemaDataView_Order].Value);
                    mParentForm.SetFocusOnControl(selectedRowIndex, DBOptionsTab.DBOptionsTab_Schema);
                    e.Handled = true;
                }
            }

        }

        /*
         * Function to return the prepopulated array of warning level strings
         * 
         */
        private ComboboxData[] GetWarningsList()
        {

            // The FilterLevel value is the combobox item data, so the items can be reordered
            // without changing how the level is read back.
            ComboboxData[] warningLevel =
            {
                new ComboboxData(mErrorsAndWarnings, FilterLevel.FilterLevel_ErrorAndWarnings),
                new ComboboxData(mErrors, FilterLevel.FilterLevel_Errors),
                new ComboboxData(mWarnings, FilterLevel.FilterLevel_Warnings)
                };
            return warningLevel;
        }

        enum FilterLevel
        {
            FilterLevel_ErrorAndWarnings,
            FilterLevel_Errors,
            FilterLevel_Warnings
        }

    }
}
