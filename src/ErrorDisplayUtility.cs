using System.Collections.Generic;
using System.Windows.Forms;
namespace TSDBOptions
{
    /// <summary>
    /// Collects validation problems for one dialog pass; callers report an entry, then check
    /// ShouldDisplayErrorDialog, then Clear before the next pass.
    /// </summary>
    internal class ErrorDisplayUtility
    {
        #region Local variables
        /// <summary>
        /// Errors from the logging options tab, in the order they were reported.
        /// </summary>
        private List<LoggingOptionsErrorDetails> mLoggingOptionsErrorDetailsList;
        /// <summary>
        /// Errors and warnings from the schema tab, in the order they were reported.
        /// </summary>
        private List<SchemaErrorDetails> mSchemaErrorDetailsList;
        /// <summary>
        /// Holds the name of the schema from the most recent SetSchemaError call only; Clear does
        /// not reset it.
        /// </summary>
        private string mSchemaName;
        #endregion

        #region Internal properties
        internal List<LoggingOptionsErrorDetails> LoggingOptionsErrorDetailsList
        {
            get { return mLoggingOptionsErrorDetailsList; }
        }

        internal List<SchemaErrorDetails> SchemaErrorDetailsList
        {
            get { return mSchemaErrorDetailsList; }
        }

        internal string SchemaName
        {
            get { return mSchemaName; }
            set { mSchemaName = value; }
        }
        #endregion

        #region Internal methods

        /// <summary>
        /// This method creates a new list object for both logging options and schema.
        /// </summary>
        internal ErrorDisplayUtility()
        {
            mLoggingOptionsErrorDetailsList = new List<LoggingOptionsErrorDetails>();
            mSchemaErrorDetailsList = new List<SchemaErrorDetails>();
            mSchemaName = "";
        } // Constructor

        /// <summary>
        /// This method sets the logging options error details.
        /// </summary>
        /// <param name="control">Control which has error.</param>
        /// <param name="errorDescription">Error string.</param>
        /// <param name="controlName">Name of the control.</param>
        internal void SetLoggingOptionsError(Control control, string errorDescription, string controlName)
        {
            LoggingOptionsErrorDetails loggingOptionsErrorDetails = new LoggingOptionsErrorDetails(control, errorDescription, controlName);
            mLoggingOptionsErrorDetailsList.Add(loggingOptionsErrorDetails);
        } // SetLoggingOptionsError

        /// <summary>
        /// This method sets the schema error details.
        /// </summary>
        /// <param name="control">Control which has error.</param>
        /// <param name="errorDescription">Error string.</param>
        /// <param name="schema">Schema on which this error is.</param>
        /// <param name="statement">Statement which has error.</param>
        /// <param name="column">Column having error.</param>
        /// <param name="isError">Details whether its an error or a warning.</param>
        /// <param name="controlName">Name of the control.</param>
        internal void SetSchemaError(Control control, string errorDescription, DBOptionsSchema schema, DBOptionsStatement statement, DBOptionsColumn column, bool isError, string controlName)
        {
            // Overwritten on every call, so after several schemas report problems this names the
            // last one.
            mSchemaName = schema.mName;
            SchemaErrorDetails schemaErrorDetails = new SchemaErrorDetails(control, errorDescription, schema, statement, column, isError, controlName);
            mSchemaErrorDetailsList.Add(schemaErrorDetails);
        } // SetSchemaError

        /// <summary>
        /// This method checks whether to show error message box
        /// </summary>
        internal bool ShouldDisplayErrorDialog()
        {
            // Warnings count too: a schema entry with isError false still makes this return true.
            return mSchemaErrorDetailsList.Count != 0 || mLoggingOptionsErrorDetailsList.Count != 0;
        } // ShouldDisplayErrorDialog

        /// <summary>
        /// This method clears the list created for logging options and schema list.
        /// </summary>
        internal void Clear()
        {
            mLoggingOptionsErrorDetailsList.Clear();
            mSchemaErrorDetailsList.Clear();
        } // Clear
        #endregion

        #region Nested classes
        /// <summary>
        /// This class defines control level properties for errors happening in logging options tab.
        /// </summary>
        internal class LoggingOptionsErrorDetails
        {
            #region Local variables
            private Control mErrorControl; // Control on which error is happening.
            private string mErrorDescription; // Description of the error.
            private string mControlName; // Name of the control.

            #endregion

            #region Internal properties
            internal Control ErrorControl
            {
                get
                {
                    return mErrorControl;
                }
            }

            internal string ErrorDescription
            {
                get
                {
                    return mErrorDescription;
                }
            }

            internal string ControlName
            {
                get
                {
                    return mControlName;
                }
            }

            #endregion

            #region Internal methods

            /// <summary>
            /// This method sets control level error description for logging options.
            /// </summary>
            /// <param name="errorControl">Control on which error is happening.</param>
            /// <param name="errorDescription">Description of the error.</param>
            /// <param name="controlName">Control name on which error is happening.</param>
            internal LoggingOptionsErrorDetails(Control errorControl, string errorDescription, string controlName)
            {
                mErrorControl = errorControl;
                mErrorDescription = errorDescription;
                mControlName = controlName;
            } // Constructor
            #endregion
        }
        /// <summary>
        /// This class defines control level properties for errors happening in schema tab.
        /// </summary>
        internal class SchemaErrorDetails
        {
            #region Local variables
            private Control mErrorControl; // Control on which error is happening.
            private string mErrorDescription; // Description of the error.
            private DBOptionsSchema mSchema; // Schema on which error is happening.
            private DBOptionsStatement mStatement; // Statement inside which error is happening.
            private DBOptionsColumn mColumn; // Column inside which error is happening.
            /// <summary>
            /// True for an error, false for a warning; both kinds go to the same list.
            /// </summary>
            private bool mIsError; // Details whether its an error or a warning.
            private string mControlName; // Name of the control on which error is happening.
            #endregion

            #region Internal properties
            internal bool IsError
            {
                get
                {
                    return mIsError;
                }
            }

            internal DBOptionsColumn Column
            {
                get
                {
                    return mColumn;
                }
            }

            internal DBOptionsStatement Statement
            {
                get
                {
                    return mStatement;
                }
            }

            internal DBOptionsSchema Schema
            {
                get
                {
                    return mSchema;
                }
            }

            internal string ErrorDescription
            {
                get
                {
                    return mErrorDescription;
                }
            }

            internal Control ErrorControl
            {
                get
                {
                    return mErrorControl;
                }
            }

            internal string ControlName
            {
                get
                {
                    return mControlName;
                }
            }
            #endregion

            #region Internal methods

            /// <summary>
            /// This method sets control level error description for schema tab.
            /// </summary>
            /// <param name="errorControl">Control on which error is happening.</param>
            /// <param name="errorDescription">Description of the error.</param>
            /// <param name="schema">Schema on which this error is.</param>
            /// <param name="statement">Statement which has error.</param>
            /// <param name="column">Column having error.</param>
            /// <param name="isError">Details whether its an error or a warning.</param>
            /// <param name="controlName">Control name on which error is happening.</param>
            internal SchemaErrorDetails(Control errorControl, string errorDescription, DBOptionsSchema schema, DBOptionsStatement statement, DBOptionsColumn column, bool isError, string controlName)
            {
                mErrorControl = errorControl;
                mErrorDescription = errorDescription;
                mSchema = schema;
                mStatement = statement;
                mColumn = column;
                mIsError = isError;
                mControlName = controlName;
            } // Constructor
            #endregion
        }
        #endregion
    } // ErrorDisplayUtility
} // TSDBOptions
