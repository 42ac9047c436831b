/*
 * Backs a dialog for editing database logging options and schemas through a TestStand engine,
 * keeping all edited data in a DBDialogDataUtility built from the persistent store, file name and
 * directory passed to the constructor. The constructor loads logging and schema data first and
 * only then calls InitControls, because the logging tab controls are filled from that loaded data.
 * Check-box handlers write each change straight back to the shared DBOptionsLogging object and
 * then recompute which dependent controls are enabled, while UpdateLoggingOptionsFromControls
 * copies the remaining control values back in one pass. The schema tree keeps a placeholder node
 * last, which AddSchemaNodes inserts in front of and DeleteSchemaNodes strips back to.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NationalInstruments.TestStand.Interop.API;
using NationalInstruments.TestStand.Interop.UI;
using NationalInstruments.TestStand.Utility;
using NationalInstruments.TestStand.TSUtils;
using System.Collections.Generic;


namespace TSDBOptions
{
    internal partial class DBOptionsForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label mCheckedSchemaLabel;

        /// <summary>
        /// Built in InitializeContextMenu; its Popup event goes to contextMenu_Opening so the items
        /// can be adjusted before the menu appears.
        /// </summary>
        private ContextMenu contextMenu;

        #region ContextMenuItems
        private MenuItem newMenuItem;
        private MenuItem cutMenuItem;
        private MenuItem copyMenuItem;
        private MenuItem pasteMenuItem;
        private MenuItem deleteMenuItem;
        #endregion
        
        #region Localized Strings
        /// <summary>
        /// The values in this region are resource keys passed to DBOptionsUtility.Translate or the
        /// localizer, not display text.
        /// </summary>
        private const string SELECT_TYPES_TO_LOG = "SELECT_TYPES_TO_LOG";
        private const string SELECT_EXPECTED_PROPERTIES = "SELECT_EXPECTED_PROPERTIRES";
        private const string PARENT = "PARENT";
        private const string COPY_OF = "COPY_OF";

        //Tags for the Treeview node
        internal const string NEW_TAG = "NEW";
        internal const string SCHEMA_TAG = "SCHEMA";
        private const string STATEMENT_TAG = "STATEMENT";
        private const string COLUMN_TAG = "COLUMN";
        private const string PARAMETER_TAG = "PARAMETER";
        private const string VALUE = "VALUE";
        private const string EXPRESSION = "EXPRESSION";
        private const string EDIT_MISSING_VALUE = "EDIT_MISSING_VALUES";
        private const string ALLOW_EDITING_SCHEMA_WARNING = "ALLOW_EDITING_SCHEMA_WARNING";
        private const string OBJECT_TYPE_MISMATCH = "OBJECT_TYPE_MISMATCH";
        private const string WARNING = "WARNING";
        private const string DELETE_CONFIRMATION = "DELETE_CONFIRMATION";
        private const string ON_THE_FLY_FOREIGN_KEY_WARNING = "ON_THE_FLY_FOREIGN_KEY_WARNING";
        private const string FOREIGN_KEY_STATEMENT = "SELECT_STATEMENT";
        private const string GUID_DATATYPE_HELP = "GUID_DATATYPE_HELP";
        private const string ORACLE_BINARY_DATA_LOGGING_WARNING = "ORACLE_BINARY_DATA_LOGGING_WARNING";
        private const string ORACLE_BINARY_DATA_LOGGING_ERRORPROVIDER = "ORACLE_BINARY_DATA_LOGGING_ERRORPROVIDER";
        private const string ON_FLY_READONLY_LOCKTYPE_WARNING_ON_OK = "ON_FLY_READONLY_LOCKTYPE_WARNING_ON_OK";
        private const string ON_FLY_READONLY_LOCKTYPE_WARNING_ERRORPROVIDER = "ON_FLY_READONLY_LOCKTYPE_WARNING_ERRORPROVIDER";
        
        internal const string UNIQUE_NAME_WARNING = "UNIQUE_NAME_WARNING";
        private const string MULTIPLE_PRIMARY_KEY_WARNING = "MULTIPLE_PRIMARY_KEY_WARNING";
        private const string FOREIGN_KEY_DEPENDENCY_WARNING = "FOREIGN_KEY_DEPENDENCY_WARNING";
        private const string FOREIGN_KEY_DEPENDENCY_WARNING_ON_MOVING_UP = "FOREIGN_KEY_DEPENDENCY_WARNING_ON_MOVING_UP";
        private const string FOREIGN_KEY_DEPENDENCY_WARNING_ON_MOVING_DOWN = "FOREIGN_KEY_DEPENDENCY_WARNING_ON_MOVING_DOWN";
        private const string FOREIGN_KEY_DEPENDENCY_ERRORPROVIDER = "FOREIGN_KEY_DEPENDENCY_ERRORPROVIDER";
        private const string EMPTY_FOREIGN_KEY_NAME = "EMPTY_FOREIGN_KEY_NAME";
        private const string FOREIGN_KEY_STATEMENT_NOT_FOUND_ERRORPROVIDER = "FOREIGN_KEY_STATEMENT_NOT_FOUND_ERRORPROVIDER";
        private const string FOREIGN_KEY_STATEMENT_NOT_FOUND = "FOREIGN_KEY_STATEMENT_NOT_FOUND";
        private const string IMPORT_DB_SCHEMA = "IMPORT_DATABASE_OPTIONS_SCHEMA";
        private const string EXPORT_DB_SCHEMA = "EXPORT_DATABASE_OPTIONS_SCHEMA";
        private const string IMPORT = "IMPORT";
        private const string EXPORT = "EXPORT";
        private const string MOVE_UP = "MOVE_UP";
        private const string MOVE_DOWN = "MOVE_DOWN";
        private const string DATAFILES = "DATA_FILES";
        private const string NO_SCHEMAS_FOUND = "NO_SCHEMAS_FOUND";
        private const string EXPORT_CURRENT_SCHEMA_ONLY = "EXPORT_CURRENT_SCHEMA_ONLY";
        private const string EXPORT_ALL_SCHEMAS = "EXPORT_ALL_SCHEMAS";
        private const string COLUMN_SIZE_ZERO_WARNING = "COLUMN_SIZE_ZERO_WARNING";
        private const string COLUMN_SIZE_EMPTY_WARNING = "COLUMN_SIZE_EMPTY_WARNING";
        private const string COMPONENT_PATH_WARNING = "COMPONENT_PATH_WARNING";
        private const string ALLOW_EDITING_DISABLED = "ALLOW_EDITING_DISABLED";
        private const string COLUMN_SIZE_EXCEEDED_LIMIT = "COLUMN_SIZE_EXCEEDED_LIMIT";
        private const string COLUMN_SIZE_INVALID_FORMAT = "COLUMN_SIZE_INVALID_FORMAT";
        private const string EMPTY_NAME_ERROR = "EMPTY_NAME_ERROR";
        private const string CHECKED_SCHEMA = "CHECKED_SCHEMA";

        /// <summary>
        /// A filter expression that evaluates to true for every step result, so nothing is filtered
        /// out.
        /// </summary>
        private const string FILTER_EXPRESSION_ALL_RESULTS = "True";
        /// <summary>
        /// Passes a step result only when its status is exactly "Passed" or "Done"; any other
        /// status, such as "Failed" or "Skipped", is dropped.
        /// </summary>
        private const string FILTER_EXPRESSION_PASS_DONE_ONLY = "Logging.StepResult.Status == \"Passed\" || Logging.StepResult.Status == \"Done\"";
        /// <summary>
        /// Keeps only results whose status is none of "Passed", "Done" or "Skipped". For example
        /// "Failed" and "Error" pass, while a skipped step does not.
        /// </summary>
        private const string FILTER_EXPRESSION_SKIP_PASS_DONE = "Logging.StepResult.Status != \"Passed\" && Logging.StepResult.Status != \"Done\" && Logging.StepResult.Status != \"Skipped\"";
        /// <summary>
        /// Compares the first seven characters of the step type with "NI_Flow", which is itself
        /// seven characters long. A step type beginning "NI_Flow", such as "NI_FlowIf", is dropped,
        /// while any other type passes.
        /// </summary>
        private const string FILTER_EXPRESSION_SKIP_FLOWCONTROL = "Left(Logging.StepResult.TS.StepType, 7) != \"NI_Flow\"";
        private const string EXCLUDE_FLOW_CONTROL = "EXCLUDE_FLOW_CONTROL";
        private const string PASSED_DONE_ONLY = "PASSED/DONE_ONLY";
        private const string IGNORE_PASSED_DONE_SKIPPED = "IGNORE_PASSED/DONE/SKIPPED";
        private const string ALL_RESULTS = "ALL_RESULTS";

        //data types for context menu
        internal const string DBOPTIONS_LOGGING_TYPE = "TSDBOptions.DBOptionsLogging";
        internal const string DBOPTIONS_SCHEMAS_TYPE = "TSDBOptions.DBOptionsSchemas";
        internal const string DBOPTIONS_SCHEMA_TYPE = "TSDBOptions.DBOptionsSchema";
        internal const string DBOPTIONS_STATEMENT_TYPE = "TSDBOptions.DBOptionsStatement";
        internal const string DBOPTIONS_COLUMN_TYPE = "TSDBOptions.DBOptionsColumn";

        //context menu items
        private const string ITEM_NEW = "New";
        private const string ITEM_CUT = "Cut";
        private const string ITEM_COPY = "Copy";
        private const string ITEM_PASTE = "Paste";
        private const string ITEM_DELETE = "Delete";
        /// <summary>
        /// Captions for placeholder nodes that invite a right click to add an element; InitControls
        /// adds the schema one at the tree root.
        /// </summary>
        private const string INSERT_COLUMN = "<Right Click To Insert Column>";
        private const string INSERT_STATEMENT = "<Right Click To Insert Statement>";
        private const string INSERT_SCHEMA = "<Right Click To Insert Schema>";
        private const string INSERT_TAG = "Insert";
        private const string INSERT = "INSERT";

        //LogOption's Expected Properties
        private const string INVALID_INPUT_STRING = "INVALID_INPUT_STRING"; // presented when user enters an invalid string.
        private const string EXPECTED_PROPERTIES_INVALID = "EXPECTED_PROPERTIES_INVALID"; //presented when the string entered in the LogOptions Dialog Expected Properties UI is not a valid expected properties string.
        private const string STATEMENT_TYPES_TO_LOG_INVALID = "STATEMENT_TYPES_TO_LOG_INVALID"; //presented when the string entered in the LogOptions Dialog Statement Types to Log UI is not a valid Statement Types to Log string.
        private const string OTF_TRANSACTION_PROCESSING_CONFLICT = "OTF_TRANSACTION_PROCESSING_CONFLICT";        
        #endregion

        #region NIT Variables
        private Engine mEngine;
        private SequenceContext mSeqContext; //to initialize Func Call Edit
        /// <summary>
        /// Created in the constructor inside a try block whose exceptions are swallowed, so this
        /// can stay null if construction fails.
        /// </summary>
        private Localizer mLocalizer;
        private bool mCanEnableDatabaseLoggingFromDialog; //flag to allow enabling of database logging is controlled by this option.
        #endregion

        #region Form Event Handling State variables
        private bool mAllowEditingChanging;
        private bool mPrimaryKeyCheckStateChanging;
        private bool mForeignKeyCheckStateChanging;
        /// <summary>
        /// InitControls sets this to true as its last step.
        /// </summary>
        private bool mOtfEventHandle; //if otf onfailure is not present then databinding occurs setting event to true.

        private bool mSchemaNodesAdded; //this flag is used when OTF is checked then schema option is checked and schema nodes are added.
        #endregion

        #region Processing variables
        private SelectedNodeContext mSelectedNodeContext;
        /// <summary>
        /// Owns the logging and schema data being edited; every read and write of options in this
        /// class goes through its GetDBOptionsLogging and GetDBOptionsSchemas accessors. It must
        /// exist before InitControls runs.
        /// </summary>
        private DBDialogDataUtility mDBDialogDataUtility;

        /// <summary>
        /// Filled through the ref argument of InitDBOptionsSchemas during construction.
        /// </summary>
        private string mWarningMessageForUniquifiedSchemas;
        /// <summary>
        /// Set at the end of InitControls by translating the CHECKED_SCHEMA key.
        /// </summary>
        private string mCheckedSchemaLocalizedString; //string is prepended to schema that are checked off.

        /// <summary>
        /// Holds the combined text from DBOptionsUtility.CreateFormLoadErrorMessage, built only
        /// from the initialization errors that were non-empty.
        /// </summary>
        private string mFormLoadError; //contains the error message generated during form load.
        #endregion

        #region Error message display variables
        /// <summary>
        /// Created in the constructor.
        /// </summary>
        private ErrorDisplayUtility mErrorDisplayUtility;
        private bool mIsErrorDialogDisplayed;
        private ErrorDisplayDialog mErrorDisplayDialog;

        #endregion

        #region Check if OK Button was pressed or not on this dialog
        private bool mIsOKButtonPressed;
        #endregion

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage loggingOptionsTab;
        private System.Windows.Forms.TabPage schemasTab;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button helpButton;
        /// <summary>
        /// InitControls removes this tab from tabControl1 and moves its statement and column group
        /// boxes onto the schema group box's parent.
        /// </summary>
        private System.Windows.Forms.TabPage StatementColumnTab;
        private System.Windows.Forms.Button logOptionLoadFileButton;
        private System.Windows.Forms.Button logOptionUseFileButton;
        private System.Windows.Forms.Button logOptionSaveFileButton;
        private System.Windows.Forms.CheckBox shareDatalinkCheckbox;
        private System.Windows.Forms.CheckBox useTransactionProcessingCheckbox;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.ComboBox dbmsComboBox;
        private System.Windows.Forms.Label label17;
        /// <summary>
        /// Visible only when the dialog is opened for the legacy model; see
        /// SetCanEnableDatabaseLoggingFromDialog.
        /// </summary>
        private System.Windows.Forms.CheckBox disableDBLoggingCheckbox;
        private System.Windows.Forms.Label resultFilteringExpressionLabel;
        private System.Windows.Forms.CheckBox includeTestLimitsCheckbox;
        private System.Windows.Forms.CheckBox includeAdditionalResultsCheckbox;
        private System.Windows.Forms.CheckBox includeMeasurementCheckbox;
        private System.Windows.Forms.CheckBox includeStepResultsCheckBox;
        private System.Windows.Forms.CheckBox includeExecTimeCheckbox;
        /// <summary>
        /// While checked, UpdateEnabledStateOfControlsOnLoggingTab keeps
        /// useTransactionProcessingCheckbox disabled.
        /// </summary>
        private System.Windows.Forms.CheckBox onTheFlyCheckbox;

        private System.Windows.Forms.ComboBox foreignKeyStatementCombobox;
        private System.Windows.Forms.Label foreignKeyStatementLabel;
        private System.Windows.Forms.CheckBox columnForeignKeyCheckbox;
        private System.Windows.Forms.TextBox columnPrimaryKeyCmdText;
        private System.Windows.Forms.Label primaryKeyCmdTextLabel;
        private System.Windows.Forms.ComboBox columnPrimaryKeyTypeCombobox;
        private System.Windows.Forms.Label primaryKeyTypeLabel;
        private System.Windows.Forms.CheckBox primaryKeyCheckBox;

        private System.Windows.Forms.ComboBox columnFormatCombobox;
        private System.Windows.Forms.Label columnFormatLabel;
        private System.Windows.Forms.ComboBox columnSizeCombobox;

        private System.Windows.Forms.Button columnExpectedPropertiesButton;
        private System.Windows.Forms.ComboBox columnDirectionCombobox;
        private System.Windows.Forms.ComboBox columnTypeCombobox;
        private System.Windows.Forms.TextBox columnExpectedProperties;
        private System.Windows.Forms.Label columnPreconditionLabel;
        private System.Windows.Forms.Label columnExpressionLabel;
        private System.Windows.Forms.Label columnExpectedPropertiesLabel;
        private System.Windows.Forms.Label columnDirectionLabel;
        private System.Windows.Forms.Label columnSizeLabel;
        private System.Windows.Forms.Label columnTypeLabel;
        private System.Windows.Forms.TextBox columnName;
        private System.Windows.Forms.Label columnNameLabel;
        private System.Windows.Forms.Button traversingOptionbutton;
        private System.Windows.Forms.Button expectedPropertiesButton;
        private System.Windows.Forms.Button typesToLogButton;

        private System.Windows.Forms.ComboBox statementLockTypeCombobox;
        private System.Windows.Forms.ComboBox statementCursorLocationCombobox;
        private System.Windows.Forms.ComboBox statementCursorTypeCombobox;
        private System.Windows.Forms.ComboBox statementApplyToCombobox;
        private System.Windows.Forms.ComboBox statementTypeComboBox;
        private System.Windows.Forms.TextBox statementExpectedProperties;
        private System.Windows.Forms.TextBox statementTypesToLog;
        private System.Windows.Forms.Label statementPreconditionLabel;
        private System.Windows.Forms.Label statementCursorTypeLabel;
        private System.Windows.Forms.Label statementCursorLocationLabel;
        private System.Windows.Forms.Label statementLockTypeLabel;
        private System.Windows.Forms.Label statementExpectedPropLabel;
        private System.Windows.Forms.Label statementTypestoLogLabel;
        private System.Windows.Forms.Label statementApplyToLabel;
        private System.Windows.Forms.Label statementCmdTextLabel;
        private System.Windows.Forms.Label statementTypeLabel;
        private System.Windows.Forms.TextBox statementTextbox;
        private System.Windows.Forms.Label statementNameLabel;
        private System.Windows.Forms.Label columnExpressionLabelNew;

        private System.Windows.Forms.ToolTip importTooltip;
        private System.Windows.Forms.ToolTip exportTooltip;
        private System.Windows.Forms.ToolTip moveUpTooltip;
        private System.Windows.Forms.ToolTip moveDownTooltip;
        private System.Windows.Forms.ToolTip typesToLogTooltip;
        private System.Windows.Forms.ToolTip expectedPropertiesTooltip;
        private System.Windows.Forms.ToolTip expectedPropertiesColumnTooltip;
        private System.Windows.Forms.Label schemaNameLabel;
        private System.Windows.Forms.Button buildSQLFileButton;
        private System.Windows.Forms.Button schemasValidateButton;
        private System.Windows.Forms.CheckBox allowEditingCheckbox;
        private System.Windows.Forms.TextBox schemaComment;
        private System.Windows.Forms.Label schemaCommentLabel;
        private System.Windows.Forms.TextBox schemaName;
        private System.Windows.Forms.Label label15;
        private CustomGroupBox groupBox6;
        private System.Windows.Forms.Button upButton;
        private System.Windows.Forms.Button downButton;
        private System.Windows.Forms.Button importButton;
        private System.Windows.Forms.Button exportButton;
        private System.Windows.Forms.Button reloadButton;
        /// <summary>
        /// Drawn entirely by treeView_DrawNode, since InitControls sets DrawMode to OwnerDrawAll.
        /// </summary>
        private CustomTreeView treeView;
        private CustomGroupBox loggingOptionsGroupbox;
        private CustomGroupBox includeStepResultsGroupBox;
        private CustomGroupBox columnGroupbox;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button apply;
        private CustomGroupBox groupBox4;
        private CustomGroupBox groupBox3;
        private System.Windows.Forms.ToolTip tooltip;
        private CustomGroupBox groupBox1;
        private CustomGroupBox statementGroupbox;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// InitControls gives each expression edit the engine and the sequence context as a
        /// property object before it is used.
        /// </summary>
        private NationalInstruments.TestStand.Interop.UI.Ax.AxExpressionEdit resultFilteringExprEdit;
        private System.Windows.Forms.Panel panel2;
        private NationalInstruments.TestStand.Interop.UI.Ax.AxExpressionEdit connectionStringExprEdit;
        private System.Windows.Forms.Panel panel4;
        private NationalInstruments.TestStand.Interop.UI.Ax.AxExpressionEdit statementPreconditionExprEdit;
        private System.Windows.Forms.Panel panel3;
        private NationalInstruments.TestStand.Interop.UI.Ax.AxExpressionEdit statementCmdTextExpressionEdit;
        private CustomGroupBox schemaGroupBox;
        private System.Windows.Forms.Panel panel6;
        private NationalInstruments.TestStand.Interop.UI.Ax.AxExpressionEdit columnExpressionExprEdit;
        private System.Windows.Forms.Panel panel5;
        private NationalInstruments.TestStand.Interop.UI.Ax.AxExpressionEdit columnPreconditionExprEdit;
        private System.Windows.Forms.Button logOptionBuildButton;
        private System.Windows.Forms.Button dbViewButton;
        private System.Windows.Forms.ImageList mImageList;
        private System.Windows.Forms.ErrorProvider expectedPropertiesErrorProvider;
        private System.Windows.Forms.ErrorProvider readOnlyErrorProvider;
        private System.Windows.Forms.ErrorProvider statementTypesToLogErrorProvider;
        private System.Windows.Forms.ErrorProvider foreignKeyDepedencyErrorProvider;
        private System.Windows.Forms.ErrorProvider binaryDataErrorProvider;

        #region ContextMenu Initialization
        /// <summary>
        /// Creates the five menu items New, Cut, Copy, Paste and Delete and points all of their
        /// Click events at the single handler contextMenu_ItemClicked. That handler therefore has
        /// to tell the items apart from the sender. The constructor calls this right after
        /// InitializeComponent.
        /// </summary>
        void InitializeContextMenu()
        {
            this.contextMenu = new System.Windows.Forms.ContextMenu();

            this.newMenuItem = new System.Windows.Forms.MenuItem();
            this.cutMenuItem = new System.Windows.Forms.MenuItem();
            this.copyMenuItem = new System.Windows.Forms.MenuItem();
            this.pasteMenuItem = new System.Windows.Forms.MenuItem();
            this.deleteMenuItem = new System.Windows.Forms.MenuItem();

            // The order in this array is the order the items appear in the menu.
            this.contextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { this.newMenuItem, this.cutMenuItem, this.copyMenuItem, this.pasteMenuItem, this.deleteMenuItem });
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Popup += new System.EventHandler(this.contextMenu_Opening);

            this.newMenuItem.Name = "newMenuItem";
            this.newMenuItem.Text = ITEM_NEW;
            this.newMenuItem.Click += new System.EventHandler(this.contextMenu_ItemClicked);

            this.cutMenuItem.Name = "cutMenuItem";
            this.cutMenuItem.Text = ITEM_CUT;
            this.cutMenuItem.Click += new System.EventHandler(this.contextMenu_ItemClicked);

            this.copyMenuItem.Name = "copyMenuItem";
            this.copyMenuItem.Text = ITEM_COPY;
            this.copyMenuItem.Click += new System.EventHandler(this.contextMenu_ItemClicked);

            this.pasteMenuItem.Name = "pasteMenuItem";
            this.pasteMenuItem.Text = ITEM_PASTE;
            this.pasteMenuItem.Click += new System.EventHandler(this.contextMenu_ItemClicked);

            this.deleteMenuItem.Name = "deleteMenuItem";
            this.deleteMenuItem.Text = ITEM_DELETE;
            this.deleteMenuItem.Click += new System.EventHandler(this.contextMenu_ItemClicked);
        }
        #endregion
        /// <summary>
        /// The order of steps matters: the data utility and its initialization must come before
        /// InitControls, because InitControls fills the logging tab from the loaded
        /// DBOptionsLogging. Localization runs last so it can replace the text the controls have by
        /// then.
        /// </summary>
        internal DBOptionsForm(Engine engine, string fileName, string fileDirectory, SequenceContext sequenceContext, PropertyObject optionsLoggingPersistentStore, bool fromLegacyModel)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Uses the standard TestStand icon for the dialog's title bar.
            Icon = TSImages.GetTestStandIcon(engine);

            // images
            upButton.Image = TSImages.ImageList.Images["ArrowUp.ico"];
            // Images are looked up by file name in the shared TSImages image list.
            downButton.Image = TSImages.ImageList.Images["ArrowDown.ico"];
            importButton.Image = TSImages.ImageList.Images["ni_folder_opened.ico"];
            exportButton.Image = TSImages.ImageList.Images["NI_UIControls\\file_save.ico"];

            // Initialize the context menu
            InitializeContextMenu();

            mEngine = engine;
            mSeqContext = sequenceContext;
            mSelectedNodeContext = new SelectedNodeContext();
            mErrorDisplayUtility = new ErrorDisplayUtility();
            
            // Every later data access in the dialog goes through this object, built from the
            // persistent logging store, file name and directory.
            mDBDialogDataUtility = new DBDialogDataUtility(engine, optionsLoggingPersistentStore, fileName, fileDirectory);
            // Both init calls report failure through their returned string; null or empty means
            // success.
            string dbOptionsLoggingInitError = mDBDialogDataUtility.InitDBOptionsLogging();
            // Besides its error string, this may also fill mWarningMessageForUniquifiedSchemas
            // through the ref argument.
            string dbOptionsSchemasInitError = mDBDialogDataUtility.InitDBOptionsSchemas(ref mWarningMessageForUniquifiedSchemas);

            // Only non-empty messages are collected, so the list holds zero, one or two entries.
            List<string> errorList = new List<string>();
            if (!string.IsNullOrEmpty(dbOptionsLoggingInitError))
            {
                errorList.Add(dbOptionsLoggingInitError);
            }
            if (!string.IsNullOrEmpty(dbOptionsSchemasInitError))
            {
                errorList.Add(dbOptionsSchemasInitError);
            }

            // The combined message is stored here rather than shown at this point.
            mFormLoadError = DBOptionsUtility.CreateFormLoadErrorMessage(mEngine, errorList);
            
            InitControls(fromLegacyModel);

            // Any exception from creating the localizer or localizing the form is ignored. The
            // dialog then keeps its untranslated control text, and mLocalizer may stay null.
            try
            {
                mLocalizer = new Localizer(mEngine);
                mLocalizer.LocalizeForm(this, "DATABASEOPTIONS", false);

            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Sets up the layout, the tree, the combo boxes, the expression edits and the tooltips,
        /// and then fills the logging tab from the loaded options. It relies on mEngine,
        /// mSeqContext and mDBDialogDataUtility already being assigned.
        /// </summary>
        private void InitControls(bool fromLegacyModel)
        {
            // Get parent for the three groupboxes
            System.Windows.Forms.Control parent = schemaGroupBox.Parent;

            //Initialize the three groupboxes
            columnGroupbox.Parent = parent;
            // Giving the column and statement group boxes the same parent as the schema group box
            // lets the three boxes share one spot and be swapped by changing which one is visible.
            statementGroupbox.Parent = parent;

            // The statement/column tab is never shown; its group boxes are used on the schemas tab
            // instead.
            tabControl1.Controls.Remove(StatementColumnTab);
            // Only the schema group box starts out visible.
            columnGroupbox.Visible = false;
            statementGroupbox.Visible = false;

            // Match the location of the three groupboxes
            this.columnGroupbox.Location = new System.Drawing.Point(this.schemaGroupBox.Location.X, this.schemaGroupBox.Location.Y);
            // All three group boxes are placed at the schema group box's location, so whichever
            // one is visible appears in the same place.
            this.statementGroupbox.Location = new System.Drawing.Point(this.schemaGroupBox.Location.X, this.schemaGroupBox.Location.Y);
          
            // Initialize the treeview
            treeView.LineColor = SystemColors.GrayText;
            // With OwnerDrawAll every node, including its lines and text, is painted by
            // treeView_DrawNode.
            treeView.DrawMode = TreeViewDrawMode.OwnerDrawAll;
            treeView.DrawNode += new DrawTreeNodeEventHandler(this.treeView_DrawNode);
            // Clears any designer-added nodes so that the insert-schema placeholder becomes the
            // only root node. AddSchemaNodes depends on that placeholder being last.
            treeView.Nodes.Clear();

            // Notify the test author to use the <Right Click to Insert Schema> node under the root node to add a new schema.
            AddRightClickToInsertElementNode(null, INSERT_SCHEMA);

            //set flag that allows/disallows the enabling of database logging via this option.
            SetCanEnableDatabaseLoggingFromDialog(fromLegacyModel);
            
            // Initialize the Comboboxes
            ComboboxUtility.PopulateComboBox(this.statementApplyToCombobox, DBOptionsUtility.GetResultTypePairs(this.mEngine));
            // Each combo box is filled with display/data pairs from DBOptionsUtility, so callers
            // read the item data rather than the text.
            ComboboxUtility.PopulateComboBox(this.statementTypeComboBox, DBOptionsUtility.GetStatementTypePairs(this.mEngine));

            ComboboxUtility.PopulateComboBox(this.statementCursorTypeCombobox, DBOptionsUtility.GetCursorTypePairs(this.mEngine));
            ComboboxUtility.PopulateComboBox(this.statementCursorLocationCombobox, DBOptionsUtility.GetCursorLocationPairs(this.mEngine));
            ComboboxUtility.PopulateComboBox(this.statementLockTypeCombobox, DBOptionsUtility.GetLockTypePairs(this.mEngine));

            ComboboxUtility.PopulateComboBox(this.columnTypeCombobox, DBOptionsUtility.GetColumnTypePairs(this.mEngine));
            ComboboxUtility.PopulateComboBox(this.columnDirectionCombobox, DBOptionsUtility.GetColumnDirectionPairs(this.mEngine));
            ComboboxUtility.PopulateComboBox(this.columnPrimaryKeyTypeCombobox, DBOptionsUtility.GetPrimaryKeyTypePairs(this.mEngine));

            // The format choices depend on the column type, so this reads the type combo box only
            // after it has been populated.
            int columnType = ComboboxUtility.GetComboBoxItemData(columnTypeCombobox);
            this.PopulateColumnFormatComboBox(columnType); // populates columnFormatCombobox
            PopulateDBMSComboBox(dbmsComboBox);

            // Initialize the expression edits
             this.columnExpressionExprEdit.Engine = this.mEngine;
            // Every expression edit gets the same engine and a property-object view of the
            // sequence context so that it can evaluate and browse expressions.
            this.columnExpressionExprEdit.Context = this.mSeqContext.AsPropertyObject();

            this.columnPreconditionExprEdit.Engine = this.mEngine;
            this.columnPreconditionExprEdit.Context = this.mSeqContext.AsPropertyObject();
            
            this.statementPreconditionExprEdit.Engine = this.mEngine;
            this.statementPreconditionExprEdit.Context = this.mSeqContext.AsPropertyObject();

            this.statementCmdTextExpressionEdit.Engine = this.mEngine;
            this.statementCmdTextExpressionEdit.Context = this.mSeqContext.AsPropertyObject();

            this.connectionStringExprEdit.Engine = this.mEngine;
            this.connectionStringExprEdit.Context = this.mSeqContext.AsPropertyObject();

            this.resultFilteringExprEdit.Engine = this.mEngine;
            this.resultFilteringExprEdit.Context = this.mSeqContext.AsPropertyObject();
            // This runs after resultFilteringExprEdit has its Engine and Context set.
            this.PopulateResultFilteringExprComboBox(this.resultFilteringExprEdit);
            
            // Initialize the tooltips
            this.importTooltip.SetToolTip(importButton, DBOptionsUtility.Translate(mEngine, IMPORT));
            // Tooltip text is translated from resource keys through the engine.
            this.exportTooltip.SetToolTip(exportButton, DBOptionsUtility.Translate(mEngine, EXPORT));
            this.moveUpTooltip.SetToolTip(upButton, DBOptionsUtility.Translate(mEngine, MOVE_UP));
            this.moveDownTooltip.SetToolTip(downButton, DBOptionsUtility.Translate(mEngine, MOVE_DOWN));
            this.typesToLogTooltip.SetToolTip(typesToLogButton, DBOptionsUtility.Translate(mEngine, DBOptionsForm.SELECT_TYPES_TO_LOG));
            this.expectedPropertiesTooltip.SetToolTip(expectedPropertiesButton, DBOptionsUtility.Translate(mEngine, DBOptionsForm.SELECT_EXPECTED_PROPERTIES));
            this.expectedPropertiesColumnTooltip.SetToolTip(columnExpectedPropertiesButton, DBOptionsUtility.Translate(mEngine, DBOptionsForm.SELECT_EXPECTED_PROPERTIES));

            //initialize controls on Logging Tab for the new dialog
            UpdateControlsOnLoggingTab();
            // The logging tab controls were filled from DBOptionsLogging just before this line.
            mCheckedSchemaLocalizedString = DBOptionsUtility.Translate(mEngine, CHECKED_SCHEMA);

            // Set last, after every control has been initialized.
            mOtfEventHandle = true;
        }
      
        /// <summary>
        /// A legacy model shows the disable-logging check box and lets the dialog turn logging on
        /// or off. Otherwise the box is hidden and the options group box takes the LOGGING_OPTIONS
        /// resource string from the DATABASEOPTIONS category as its title.
        /// </summary>
        private void SetCanEnableDatabaseLoggingFromDialog(bool isLegacyModel)
        {
            mCanEnableDatabaseLoggingFromDialog = isLegacyModel;
            disableDBLoggingCheckbox.Visible = isLegacyModel;
            if (!isLegacyModel)
            {
                object dontCare = null;
                // The value returned through the out argument is discarded; only the string is
                // used.
                loggingOptionsGroupbox.Text = mEngine.GetResourceString("DATABASEOPTIONS", "LOGGING_OPTIONS", "", out dontCare);
            }
        }
        /// <summary>
        /// Adds one root node per schema, checks the node whose name matches the logging options'
        /// mDatabaseSchema, and falls back to the first root node when none matches. It needs the
        /// placeholder node to already be the last root node.
        /// </summary>
        private void AddSchemaNodes()
        {
            bool nodeIsSelected = false;
            DBOptionsSchemas dbOptionsSchemasProperty = mDBDialogDataUtility.GetDBOptionsSchemas();
            DBOptionsLogging dbOptionsLoggingProperty = mDBDialogDataUtility.GetDBOptionsLogging();
            int numSchemas = dbOptionsSchemasProperty.Count;
            try
            {
                treeView.BeginUpdate();

                for (int i = 0; i < numSchemas; i++)
                {
                    CustomTreeNode schemaNode = new CustomTreeNode(dbOptionsSchemasProperty.Item(i).mName);
                    // Inserting at Count - 1 keeps the placeholder last. With schemas A and B and
                    // placeholder P, A goes in at 0 giving A,P, and B goes in at 1 giving A,B,P.
                    treeView.Nodes.Insert(treeView.Nodes.Count - 1, schemaNode);
                    schemaNode.Nodes.Insert(0, "dummy"); // set up a fake nodes on all nodes so that we get an expander on every node, we remove this fake node temporarily before we programatically expand the nodes.. 

                    // Matching is by name, so if two schemas share the selected name, both nodes
                    // are checked.
                    if (dbOptionsSchemasProperty.Item(i).mName == dbOptionsLoggingProperty.mDatabaseSchema)
                    {
                        schemaNode.Checked = true;
                        nodeIsSelected = true;
                    }
                }
                // The placeholder keeps Count above zero, so with no schemas at all the node
                // checked and selected here is the placeholder itself. Selection is set only on
                // this fallback path.
                if (!nodeIsSelected && treeView.Nodes.Count > 0)
                {
                    treeView.Nodes[0].Checked = true;
                    treeView.SelectedNode = treeView.Nodes[0];
                }
            }
            finally
            {
                // In finally so that BeginUpdate is always paired with EndUpdate, even if reading
                // the schemas throws.
                treeView.EndUpdate();
            }
        }

        /// <summary>
        /// Removes every root node except the last one, the placeholder, so the tree can be filled
        /// again by AddSchemaNodes. It assumes at least one root node exists; with none, Nodes[-1]
        /// would throw.
        /// </summary>
        private void DeleteSchemaNodes()
        {
            try
            {
                treeView.BeginUpdate();
                int numNodes = treeView.Nodes.Count;

                // The placeholder is selected before the others are removed, so the selection
                // never rests on a node being deleted.
                treeView.SelectedNode = treeView.Nodes[treeView.Nodes.Count - 1];
                // treeView.SelectedNode.Text maybe null, so use Index instead

                for (int i = 0; i < numNodes - 1; i++)
                {
                    // Always removing index 0 walks through the schema nodes in front of the
                    // placeholder. For example A,B,P has a count of 3, and two removals leave P.
                    treeView.Nodes.RemoveAt(0);
                }
            }
            finally
            {
                treeView.EndUpdate();
            }
        }

        /// <summary>
        /// Copies every logging option into its control, then recomputes which controls are
        /// enabled. The disable-logging and include-step-results flags read here are written back
        /// by their CheckedChanged handlers, not by UpdateLoggingOptionsFromControls.
        /// </summary>
        private void UpdateControlsOnLoggingTab()
        {
                       
            DBOptionsLogging logProperty = mDBDialogDataUtility.GetDBOptionsLogging();
            this.disableDBLoggingCheckbox.Checked = logProperty.mDisableDatabaseLogging;

            this.onTheFlyCheckbox.Checked = logProperty.mUseOnTheFlyLogging;
            this.includeExecTimeCheckbox.Checked = logProperty.mIncludeExecutionTimes;
            this.includeStepResultsCheckBox.Checked = logProperty.mIncludeStepResults;
            this.includeAdditionalResultsCheckbox.Checked = logProperty.mIncludeAdditionalResults;
            this.includeMeasurementCheckbox.Checked = logProperty.mIncludeOutputValues;
            this.includeTestLimitsCheckbox.Checked = logProperty.mIncludeTestLimits;
            this.resultFilteringExprEdit.Text = logProperty.mResultFilterExpression;
            //----------------------------------------------
            this.useTransactionProcessingCheckbox.Checked = logProperty.mUseTransactionProcessing;
            // The DBMS is chosen by matching item text; UpdateLoggingOptionsFromControls reads it
            // back from dbmsComboBox.Text.
            ComboboxUtility.SetComboBoxUsingItemString(this.dbmsComboBox, logProperty.mDatabaseManagementSystem);
            //----------------------------------------------
            this.connectionStringExprEdit.Text = logProperty.mConnectionString;
            this.shareDatalinkCheckbox.Checked = logProperty.mShareHandles;
            //enable/disable applicable controls
            UpdateEnabledStateOfControlsOnLoggingTab();
        }

        /// <summary>
        /// Logging counts as enabled when the disable box is unchecked, or whenever the dialog
        /// cannot control logging, which is the non-legacy case where the box is hidden. In that
        /// case the hidden box's state has no effect. In the legacy case with the box checked, the
        /// four top-level check boxes and the step-results group are all disabled.
        /// </summary>
        private void UpdateEnabledStateOfControlsOnLoggingTab()
        {
            bool databaseLoggingEnabled = (this.disableDBLoggingCheckbox.CheckState == CheckState.Unchecked)
                                            || (false == mCanEnableDatabaseLoggingFromDialog);
            this.onTheFlyCheckbox.Enabled = databaseLoggingEnabled;
            this.includeExecTimeCheckbox.Enabled = databaseLoggingEnabled;
            this.includeStepResultsCheckBox.Enabled = databaseLoggingEnabled;
            this.useTransactionProcessingCheckbox.Enabled = databaseLoggingEnabled;
            // On-the-fly logging overrides the general rule: transaction processing stays disabled
            // while it is checked, even when logging is enabled.
            if (this.onTheFlyCheckbox.Checked)
            {
                this.useTransactionProcessingCheckbox.Enabled = false;
            }
            UpdateEnabledStateOfControlsOnIncludeStepResultsGroupbox(databaseLoggingEnabled);
        }

        /// <summary>
        /// Step-result detail controls are enabled only when logging is enabled and Include Step
        /// Results is checked. Logging enabled with the box unchecked disables all five controls,
        /// and so does logging disabled with the box checked.
        /// </summary>
        private void UpdateEnabledStateOfControlsOnIncludeStepResultsGroupbox(bool databaseLoggingEnabled)
        {
            bool logResults = (databaseLoggingEnabled && (this.includeStepResultsCheckBox.CheckState == CheckState.Checked));
            this.includeMeasurementCheckbox.Enabled = logResults;
            this.includeTestLimitsCheckbox.Enabled = logResults;
            this.includeAdditionalResultsCheckbox.Enabled = logResults;
            this.resultFilteringExprEdit.Enabled = logResults;
            this.resultFilteringExpressionLabel.Enabled = logResults;
        }

        /// <summary>
        /// Copies control values back into the shared logging object. Disable-logging and
        /// include-step-results are left out because their handlers write them as soon as they
        /// change.
        /// </summary>
        private void UpdateLoggingOptionsFromControls()
        {
            DBOptionsLogging logProperty = mDBDialogDataUtility.GetDBOptionsLogging();

            logProperty.mUseOnTheFlyLogging = this.onTheFlyCheckbox.Checked;
            logProperty.mIncludeExecutionTimes = this.includeExecTimeCheckbox.Checked;
            logProperty.mUseTransactionProcessing = this.useTransactionProcessingCheckbox.Checked;
            logProperty.mIncludeOutputValues = this.includeMeasurementCheckbox.Checked;
            logProperty.mIncludeTestLimits = this.includeTestLimitsCheckbox.Checked;
            logProperty.mIncludeAdditionalResults = this.includeAdditionalResultsCheckbox.Checked;
            logProperty.mResultFilterExpression = this.resultFilteringExprEdit.Text;
            logProperty.mDatabaseManagementSystem = this.dbmsComboBox.Text;
            logProperty.mShareHandles = this.shareDatalinkCheckbox.Checked;
        }

        /// <summary>
        /// Writes the new flag at once so that the data object and the check box agree, then
        /// re-evaluates every dependent control.
        /// </summary>
        private void disableDBLoggingCheckbox_CheckedChanged(object sender, System.EventArgs e)
        {
            mDBDialogDataUtility.GetDBOptionsLogging().mDisableDatabaseLogging = this.disableDBLoggingCheckbox.Checked;
            UpdateEnabledStateOfControlsOnLoggingTab();
        }

        /// <summary>
        /// Writes the flag through immediately. The databaseLoggingEnabled formula repeats the one
        /// in UpdateEnabledStateOfControlsOnLoggingTab and must stay identical to it. Only the
        /// step-results group is refreshed, because the top-level controls do not depend on this
        /// check box.
        /// </summary>
        private void includeStepResultsCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            mDBDialogDataUtility.GetDBOptionsLogging().mIncludeStepResults = this.includeStepResultsCheckBox.Checked;
           
            bool databaseLoggingEnabled = (this.disableDBLoggingCheckbox.CheckState == CheckState.Unchecked)
                                            || (false == mCanEnableDatabaseLoggingFromDialog);
            UpdateEnabledStateOfControlsOnIncludeStepResultsGroupbox(databaseLoggingEnabled);
        }
    }
}
