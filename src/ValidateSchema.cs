/*
 * Checks a database options schema against a live database reached through ADO and collects what
 * it finds as DBValidationError entries. ValidateSchemaForConnection opens the connection, has
 * GetValidationErrors build the list, and shows it in a dialog. GetValidationErrors opens the
 * procedure and table schema recordsets once, then for each statement confirms its table exists
 * and runs the text, column and stored procedure checks, which append entries through AddError.
 * Shared recordsets are passed between helpers, which rewind them with MoveFirst so the next
 * search starts at the first row. Summary information entries are appended last, after all
 * problems are counted.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlClient;
using ADODB;
using NationalInstruments.TestStand.Interop.API;
using Parameter = NationalInstruments.TestStand.Interop.API.Parameter;

namespace TSDBOptions
{
    static class ValidateSchema
    {
        /// <summary>
        /// Field names read from the schema recordsets that OpenSchema returns.
        /// </summary>
        private const string RecordsetTableName = "TABLE_NAME";
        private const string RecordsetProcedureName = "PROCEDURE_NAME";
        private const string RecordsetColumnName = "COLUMN_NAME";
        private const string RecordsetDataType = "DATA_TYPE";
        private const string RecordsetCharacterMaximumLength = "CHARACTER_MAXIMUM_LENGTH";
        /// <summary>
        /// Length of the restriction array passed to OpenSchema; each query fills only one slot and
        /// the rest stay null.
        /// </summary>
        private const UInt16 QuesryArraySize = 4; // should be equal to the number of elements in the adSchemaColumns enum
        /// <summary>
        /// DataTypeNull is matched as its own case in GetDataTypeName; DataTypeVector and
        /// DataTypeByRef are flag bits tested there to choose a name prefix.
        /// </summary>
        private const int DataTypeNull = 1;
        private const int DataTypeVector = 4096;
        private const int DataTypeByRef = 16384;

        /// <summary>
        /// Searches the tables recordset for the statement's table and returns the name it looked
        /// for through tablename even when nothing matches, so the caller can report it. RecordSet
        /// and Command statements name their table explicitly; every other type is looked up by its
        /// statement name. The match ignores case, so "Results" finds a row holding "RESULTS".
        /// </summary>
        internal static bool TableFound(Recordset rs, DBOptionsStatement statement, ref string tablename)
        {
            bool bRetVal = false;
            
            // get the table name from the statement - could be explicitly stated or could be the statement name
            if ((int)DBOptions.DBOptionsStatementTypes.DBOptionsStatementType_RecordSet == statement.mStatementType ||
                (int)DBOptions.DBOptionsStatementTypes.DBOptionsStatementType_Command == statement.mStatementType)
            {
                tablename = statement.TableName;
            }
            else
            {
                tablename = statement.mName;
            }

            // An empty recordset has both BOF and EOF set; the search and the rewind are skipped
            // and the result stays false.
            if (!rs.BOF && !rs.EOF)
            {
                rs.MoveFirst();

                while (!rs.EOF)
                {
                    if (rs.Fields[RecordsetTableName].Value.ToString().Equals(tablename, StringComparison.OrdinalIgnoreCase))
                    {
                        bRetVal = true;
                        break;
                    }
                    else
                    {
                        rs.MoveNext();
                    }
                }

                // Rewinds after the search, found or not, because the same recordset is reused for
                // the next statement.
                rs.MoveFirst();
            }

            return bRetVal;
        }

        /// <summary>
        /// Collects the trimmed names of the columns defined on the statement, in definition order,
        /// and returns how many there are. When the statement has no columns, columnNames is left
        /// as passed in and 0 is returned.
        /// </summary>
        internal static int GetColumnNamesFromObject(DBOptionsStatement statement, ref String[] columnNames)
        {
            int numColumns = statement.Count;

            if (statement.Count > 0)
            {
                columnNames = new String[numColumns];
                for (int i = 0; i < numColumns; i++)
                {
                    DBOptionsColumn col = statement.Item(i);
                    columnNames[i] = col.mName.Trim();
                }
            }

            return numColumns;
        }

        /// <summary>
        /// Counts every '?' character in the statement text after TrimDoubleQuotes, so "INSERT INTO
        /// T VALUES (?, ?)" gives 2; empty text gives 0.
        /// </summary>
        private static int GetParameterCount(DBOptionsStatement statement)
        {
            int paramCount = 0;
            string sqlStatement = DBConnectionStringUtility.TrimDoubleQuotes(statement.mStatementText);

            if (sqlStatement.Length > 0)
            {
                foreach (char currentCharacter in sqlStatement)
                {
                    if ('?' == currentCharacter)
                        paramCount++;
                }
            }

            return paramCount;
        }

        /// <summary>
        /// For RecordSet and Command statements, prefers the column list parsed from the SQL text.
        /// For other types, or when parsing yields no names, it falls back to the columns defined
        /// on the statement, so the count then equals statement.Count.
        /// </summary>
        private static int GetColumnNames(DBOptionsStatement statement, ref String[] columnNames)
        {
            int numColumns = 0;
            string sqlStatement = DBConnectionStringUtility.TrimDoubleQuotes(statement.mStatementText);

            if ((int)DBOptions.DBOptionsStatementTypes.DBOptionsStatementType_RecordSet == statement.mStatementType ||
                (int)DBOptions.DBOptionsStatementTypes.DBOptionsStatementType_Command == statement.mStatementType)
            {
                numColumns = SQLStrings.GetColumnNamesFromStatement(sqlStatement, ref columnNames);
            }

            if (0 == numColumns)
            {
                numColumns = GetColumnNamesFromObject(statement, ref columnNames);
            }

            return numColumns;
        }

        /// <summary>
        /// Wraps the arguments in a new DBValidationError and appends it, so the list keeps the
        /// order in which problems were found.
        /// </summary>
        internal static void AddError(ref List<DBValidationError> errorList, DBValidationError.ValidationMessageCategory messageCategory,
            string statementName, string errorMessage = "",
            DBValidationError.DBValidationErrorType errorType = DBValidationError.DBValidationErrorType.DBValidationErrorType_Other,
            Object relatedObject = null,
            string objectName = "", string objectParentName = "")
        {
            DBValidationError error = new DBValidationError(messageCategory, statementName, errorMessage, errorType, relatedObject, objectName, objectParentName);
            errorList.Add(error);
        }

        /// <summary>
        /// Adds an error when the statement text is empty after TrimDoubleQuotes; the other checks
        /// on the same statement still run afterwards.
        /// </summary>
        private static void ValidateSQLTextForStatement(Engine engine, DBOptionsStatement statement, ref List<DBValidationError> errors)
        {
            // Validate if the connection text is not null or empty
            if (string.IsNullOrEmpty(DBConnectionStringUtility.TrimDoubleQuotes(statement.mStatementText)))
            {
                Object objError = null;
                string errorString = engine.GetResourceString("DATABASEOPTIONS", "MISSING_SQL_TEXT", "Command Text is not a valid SQL Command Text.", out objError);

                // add the error to the list of validation errors
                AddError(ref errors, DBValidationError.ValidationMessageCategory.ValidationMessageCategory_ErrorsOnly, statement.mName, errorString);
            }
        }

        /// <summary>
        /// Looks the statement's stored procedure up in the procedures recordset and adds a
        /// MissingProcedure error, carrying the statement and the procedure name, when no row
        /// matches. An empty procedure name skips the check. Any exception is shown in a message
        /// box instead of being passed on, so later statements are still validated.
        /// </summary>
        private static void ValidateStoredProcForStatement(Engine engine, Connection connection, DBOptionsStatement statement, Recordset rs, ref List<DBValidationError> errors)
        {
            bool bFoundProcedure = false;

            try
            {
                string storedProcName = SQLStrings.GetStoredProcNameFromStatement(statement);

                if (!string.IsNullOrEmpty(storedProcName))
                {
                    // The caller passes this recordset only when it is not at EOF, so MoveFirst
                    // has a row to move to.
                    rs.MoveFirst();

                    string procName = null;
                    int index = 0;

                    if (!rs.BOF && !rs.EOF)
                    {
                        while (!(rs.EOF))
                        {
                            procName = Convert.ToString(rs.Fields[RecordsetProcedureName].Value);
                            // A procedure name may carry a ';' suffix with parameter information,
                            // as in "LogResult;1"; it is cut to "LogResult" before the
                            // case-insensitive compare.
                            index = procName.IndexOf(';');

                            if (index != -1)
                            {
                                // get rid of the parameter info
                                procName = procName.Substring(0, index);
                            }

                            if (procName.Equals(storedProcName, StringComparison.OrdinalIgnoreCase))
                            {
                                bFoundProcedure = true;
                                break;
                            }
                            rs.MoveNext();
                        }

                        // Rewinds so the next procedure statement searches from the first row.
                        rs.MoveFirst();
                    }

                    if (!bFoundProcedure)
                    {
                        Object objError = null;
                        string errorString = engine.GetResourceString("DATABASEOPTIONS", "PROCEDURE_NOT_FOUND", "Procedure '{0}' not found.", out objError);
                        errorString = string.Format(errorString, statement.mName, storedProcName);

                        // add the error to the list of validation errors
                        AddError(ref errors, DBValidationError.ValidationMessageCategory.ValidationMessageCategory_ErrorsOnly, statement.mName, errorString,
                            DBValidationError.DBValidationErrorType.DBValidationErrorType_MissingProcedure, statement, storedProcName, statement.mName);
                    }
                }
            }
            catch (Exception e)
            {
                DBOptionsUtility.ShowErrorMessageBox(engine, e.Message, null, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Checks a statement's columns against the table's column schema. It first checks the
        /// number of column names and of '?' markers, then checks each defined column for presence,
        /// data type, size and, for key columns, primary key status. A count problem adds one entry
        /// and ends the check early, because the per-column pass indexes the names by the defined
        /// column position.
        /// </summary>
        private static void ValidateColumnsForStatement(Engine engine, Connection connection, string tableName, DBOptionsStatement statement, 
            ref List<DBValidationError> errors)
        {
            string[] columnNames = null;
            int numDefinedColumns = statement.Count;

            int numColumns = GetColumnNames(statement, ref columnNames);

            // When neither source yields any column names, the check ends here with a warning
            // instead of an error.
            if (0 == numColumns)
            {
                // error - this could be a warning
                Object objWarning = null;
                string warningString = engine.GetResourceString("DATABASEOPTIONS", "NO_COLUMNS_DEFINED", "No columns defined.", out objWarning);

                // add the error to the list of validation errors
                AddError(ref errors, DBValidationError.ValidationMessageCategory.ValidationMessageCategory_WarningsOnly, statement.mName, warningString);

                return;
            }
            else if (numColumns != numDefinedColumns)
            {
                // next check if it is a problem
                if ((int)DBOptions.DBOptionsStatementTypes.DBOptionsStatementType_RecordSet != statement.mStatementType ||
                    (((int)DBOptions.DBOptionsStatementTypes.DBOptionsStatementType_RecordSet == statement.mStatementType) && (numColumns < statement.Count)))
                {
                    // Reached for any count difference in non-RecordSet statements, but for
                    // RecordSet statements only when fewer columns are selected than are defined.
                    // For example, "SELECT a, b, c" with two defined columns passes, while the
                    // same text with four defined columns fails.
                    Object objError1 = null;
                    string errorString = engine.GetResourceString("DATABASEOPTIONS", "NUMBER_OF_COLUMNS_MISMATCH",
                        "Number of columns in the SQL Command Text does not match the number of columns/parameters defined in schema.", out objError1);

                    // add the error to the list of validation errors
                    AddError(ref errors, DBValidationError.ValidationMessageCategory.ValidationMessageCategory_ErrorsOnly, statement.mName, errorString);

                    return;
                }
            }
            
            // A statement with no markers skips this test; otherwise the marker count must equal
            // the number of defined columns, so three '?' against two columns is an error.
            int numParameters = GetParameterCount(statement);
            if (numParameters != 0 && numParameters != numDefinedColumns)
            {
                Object objError1 = null;
                string errorString = engine.GetResourceString("DATABASEOPTIONS", "NUMBER_OF_PARAMETERS_MISMATCH",
                    "Number of parameter markers in SQL Command Text does not match the number of columns/parameters defined in schema.", out objError1);

                // add the error to the list of validation errors
                AddError(ref errors, DBValidationError.ValidationMessageCategory.ValidationMessageCategory_ErrorsOnly, statement.mName, errorString);

                return;
            }

            // now, look for the columns
            object[] queryArray = new object[QuesryArraySize];
            // Restricts the column schema query to this table; the same array is reused below for
            // the primary key query.
            queryArray[(int)SQLStrings.AdSchemaColumns.adSchemaColumns_TableName] = tableName;
            Recordset rs = connection.OpenSchema(SchemaEnum.adSchemaColumns, queryArray);

            bool bTableEmpty = false;

            // BOF and EOF together mean the query returned no column rows, so every defined column
            // will be reported as missing.
            if (rs.EOF && rs.BOF)
            {
                bTableEmpty = true;
            }

            for (int i = 0; i < numDefinedColumns; ++i)
            {
                DBOptionsColumn column = statement.Item(i);

                string columnName = null;
                // RecordSet statements are matched by their defined column names; other types use
                // the name at the same position from GetColumnNames.
                if ((int)DBOptions.DBOptionsStatementTypes.DBOptionsStatementType_RecordSet == statement.mStatementType)
                {
                    columnName = column.mName;
                }
                else
                {
                    columnName = columnNames[i];
                }

                // if the table is not empty, find the column and compare the schema
                if (!rs.EOF && !rs.BOF)
                {
                    // Each defined column rescans the column rows from the top.
                    rs.MoveFirst();

                    while (!rs.EOF)
                    {
                        string dbColName = rs.Fields[RecordsetColumnName].Value.ToString();

                        // The compare ignores case, as the table lookup does. On a match the loop
                        // breaks with the recordset still on that row, which is how the EOF test
                        // below tells found from not found.
                        if (columnName.Equals(dbColName, StringComparison.OrdinalIgnoreCase))
                        {
                            // check the data type
                            List<int> allowedTypes = SQLStrings.GetCompatibleADOType(column.mColumnType);
                            // The database type passes only if it appears in the list of ADO types
                            // accepted for the column's type.
                            int dataType = Convert.ToInt32(rs.Fields[RecordsetDataType].Value);
                            bool bPassed = false;

                            foreach (int type in allowedTypes)
                            {
                                if (type == dataType)
                                {
                                    bPassed = true;
                                    break;
                                }
                            }

                            if (!bPassed)
                            {
                                Object[] messageArgs = { column.mName, statement.TableName, 
                                    GetDataTypeName(dataType), SQLStrings.GetTSDatatypeString(column.mColumnType, engine)};
                                Object objError1 = null;

                                string errorString = engine.GetResourceString("DATABASEOPTIONS", "COLUMN_TYPE_MISMATCH",
                                    "Column '{0}' in the table '{1}' has an incorrect data type '{2}'. Expecting '{3}'.", out objError1);
                                errorString = string.Format(errorString, messageArgs);

                                // add the error to the list of validation errors
                                AddError(ref errors, DBValidationError.ValidationMessageCategory.ValidationMessageCategory_ErrorsOnly, statement.mName, errorString);
                            }

                            // check the size
                            if (null != rs.Fields[RecordsetCharacterMaximumLength] &&
                                DBNull.Value != rs.Fields[RecordsetCharacterMaximumLength].Value &&
                                0.0 != Convert.ToDouble(rs.Fields[RecordsetCharacterMaximumLength].Value) &&
                                column.mSize > Convert.ToDouble(rs.Fields[RecordsetCharacterMaximumLength].Value) )
                            {
                                // Reached only when the maximum length is present, not DB null,
                                // nonzero and smaller than the defined size. A database length of
                                // 50 against a defined size of 100 gives this warning; 100 against
                                // 50 does not.
                                Object[] messageArgs1 = { column.mName, statement.TableName, 
                                    rs.Fields[RecordsetCharacterMaximumLength].Value, column.mSize   };
                                 Object objError1 = null;

                                string errorString = engine.GetResourceString("DATABASEOPTIONS", "COLUMN_SIZE_MISMATCH",
                                    "Column '{0}' in the table '{1}' has the maximum size '{2}' which is less than the size '{3}' specified in the current schema.", out objError1);
                                errorString = string.Format(errorString, messageArgs1);

                                // add the error to the list of validation errors
                                AddError(ref errors, DBValidationError.ValidationMessageCategory.ValidationMessageCategory_WarningsOnly, statement.mName, errorString);
                            }
                            break;
                        }
                        rs.MoveNext();
                    }
                }

                // EOF here means the scan passed the last row without a match, or there were no
                // rows at all. The MissingColumn entry carries the column object along with the
                // column and table names.
                if (rs.EOF)
                {
                    // column not found
                    Object[] messageArgs = { columnName, tableName };
                    Object objError1 = null;

                    string errorString = engine.GetResourceString("DATABASEOPTIONS", "COLUMN_NOT_FOUND",
                        "Column '{0}' not found in the table '{1}'", out objError1);
                    errorString = string.Format(errorString, messageArgs);

                    // add the error to the list of validation errors
                    AddError(ref errors, DBValidationError.ValidationMessageCategory.ValidationMessageCategory_ErrorsOnly, statement.mName, errorString, 
                        DBValidationError.DBValidationErrorType.DBValidationErrorType_MissingColumn, column, columnName, tableName);

                    // Rewinding is skipped for an empty recordset, and continue moves on to the
                    // next defined column without the primary key check.
                    if (!bTableEmpty)
                    {
                        rs.MoveFirst();
                    }
                    continue;
                }
                else
                {
                    // the column was found - now check the primary key
                    Recordset rsPK = null;
                    try
                    {
                        // The primary key schema is queried once for each column that is found,
                        // using the same restriction array; any failure skips only that column's
                        // key check.
                        rsPK = connection.OpenSchema(SchemaEnum.adSchemaPrimaryKeys, queryArray);
                    }
                    catch (Exception)
                    {
                        // we need to catch all exceptions. not every driver supports primary keys
                        // ignore these exceptions. no big deal.
                        continue;
                    }
                    if (null != rsPK)
                    {
                        // Key status is checked only for columns marked as a key; a key column
                        // that has no row in the primary key recordset is an error.
                        if (column.mPrimaryKeyType != (int)DBOptions.DBOptionsPrimaryKeyTypes.DBOptionsPrimaryKeyType_NotKey)
                        {
                            // move to the appropriate field in the record set; a table without a
                            // primary key gives an empty recordset, where MoveFirst would throw.
                            if (!rsPK.EOF)
                            {
                                rsPK.MoveFirst();
                            }
                            while (!(rsPK.EOF))
                            {
                                // Like the column lookup, this comparison ignores case.
                                if (Convert.ToString(rsPK.Fields[RecordsetColumnName].Value).Equals(columnName, StringComparison.OrdinalIgnoreCase))
                                {
                                    break;
                                }
                                rsPK.MoveNext();
                            }
                            
                            // EOF means no primary key row named this column, which includes a
                            // table with no primary key at all.
                            if (rsPK.EOF)
                            {
                                // the specified column is not specified as the primary key in he database
                                Object[] messageArgs = { columnName, tableName };
                                Object objError1 = null;

                                string errorString = engine.GetResourceString("DATABASEOPTIONS", "PRIMARY_KEY_NOT_FOUND",
                                    "Column '{0}' is not the Primary Key in table '{1}'", out objError1);
                                errorString = string.Format(errorString, messageArgs);

                                // add the error to the list of validation errors
                                AddError(ref errors, DBValidationError.ValidationMessageCategory.ValidationMessageCategory_ErrorsOnly, statement.mName, errorString);
                            }
                        }
                        // Closed after each column, since a new primary key recordset is opened
                        // for every column that is found.
                        rsPK.Close();
                    }
                }
            }            
            // Reached after all defined columns; a count failure returns earlier, before this
            // recordset is opened.
            rs.Close();
        }

        /// <summary>
        /// Builds a readable name for an ADO data type value, used in the type mismatch message. At
        /// most one prefix is chosen: the array flag takes precedence over ByRef, and ByRef over
        /// vector. The switch then compares the full value, flag bits included, and any value
        /// without a case gives "Unknown". For example, adInteger yields "4 Byte Signed Integer"
        /// with no prefix.
        /// </summary>
        internal static string GetDataTypeName(int dataType)
        {
            string dataTypeName = null;
            string retDataTypeName = null;

            if ((dataType & (int)ADODB.DataTypeEnum.adArray) != 0)
            {
                retDataTypeName = "Array of ";
            }
            else if ((dataType & DataTypeByRef) != 0)
            {
                retDataTypeName = "ByRef ";
            }
            else if ((dataType & DataTypeVector) != 0)
            {
                retDataTypeName = "Vector of ";
            }

            switch ((ADODB.DataTypeEnum)dataType)
            {
                case ADODB.DataTypeEnum.adEmpty:
                    dataTypeName = "Empty(Unknown)";
                    break;
                case ADODB.DataTypeEnum.adBigInt:
                    dataTypeName = "8 Byte Signed Integer";
                    break;
                case ADODB.DataTypeEnum.adBinary:
                    dataTypeName = "Binary";
                    break;
                case ADODB.DataTypeEnum.adBoolean:
                    dataTypeName = "BOOL";
                    break;
                case ADODB.DataTypeEnum.adBSTR:
                    dataTypeName = "BSTR";
                    break;
                case ADODB.DataTypeEnum.adChapter:
                    dataTypeName = "4 Byte Chapter";
                    break;
                case ADODB.DataTypeEnum.adChar:
                    dataTypeName = "String";
                    break;
                case ADODB.DataTypeEnum.adCurrency:
                    dataTypeName = "Currency";
                    break;
                case ADODB.DataTypeEnum.adDate:
                    dataTypeName = "Date";
                    break;
                case ADODB.DataTypeEnum.adDBDate:
                    dataTypeName = "Date";
                    break;
                case ADODB.DataTypeEnum.adDBTime:
                    dataTypeName = "Time";
                    break;
                case ADODB.DataTypeEnum.adDBTimeStamp:
                    dataTypeName = "Timestamp";
                    break;
                case ADODB.DataTypeEnum.adDecimal:
                    dataTypeName = "Decimal";
                    break;
                case ADODB.DataTypeEnum.adDouble:
                    dataTypeName = "Double";
                    break;
                case ADODB.DataTypeEnum.adError:
                    dataTypeName = "Error";
                    break;
                case ADODB.DataTypeEnum.adFileTime:
                    dataTypeName = "FileTime";
                    break;
                case ADODB.DataTypeEnum.adGUID:
                    dataTypeName = "GUID";
                    break;
                case ADODB.DataTypeEnum.adIDispatch:
                    dataTypeName = "IDispatch";
                    break;
                case ADODB.DataTypeEnum.adInteger:
                    dataTypeName = "4 Byte Signed Integer";
                    break;
                case ADODB.DataTypeEnum.adIUnknown:
                    dataTypeName = "IUnknown";
                    break;
                case ADODB.DataTypeEnum.adLongVarBinary:
                    dataTypeName = "Long Variable Binary";
                    break;
                case ADODB.DataTypeEnum.adLongVarChar:
                    dataTypeName = "Long Variable Char";
                    break;
                case ADODB.DataTypeEnum.adLongVarWChar:
                    dataTypeName = "Long Variable WChar";
                    break;
                // The constant is cast so that it can serve as a label in this enum switch.
                case (ADODB.DataTypeEnum)DataTypeNull:
                    dataTypeName = "Null";
                    break;
                case ADODB.DataTypeEnum.adNumeric:
                    dataTypeName = "Numeric";
                    break;
                case ADODB.DataTypeEnum.adPropVariant:
                    dataTypeName = "Ptr to Variant";
                    break;
                case ADODB.DataTypeEnum.adSingle:
                    dataTypeName = "Float";
                    break;
                case ADODB.DataTypeEnum.adSmallInt:
                    dataTypeName = "2 Byte Signed Integer";
                    break;
                case ADODB.DataTypeEnum.adTinyInt:
                    dataTypeName = "1 Byte Signed Integer";
                    break;
                case ADODB.DataTypeEnum.adUnsignedBigInt:
                    dataTypeName = "8 Byte Unsigned Integer";
                    break;
                case ADODB.DataTypeEnum.adUnsignedInt:
                    dataTypeName = "4 Byte Unsigned Integer";
                    break;
                case ADODB.DataTypeEnum.adUnsignedSmallInt:
                    dataTypeName = "2 Byte Unsigned Integer";
                    break;
                case ADODB.DataTypeEnum.adUnsignedTinyInt:
                    dataTypeName = "1 Byte Unsigned Integer";
                    break;
                case ADODB.DataTypeEnum.adUserDefined:
                    dataTypeName = "User Defined Type";
                    break;
                case ADODB.DataTypeEnum.adVarBinary:
                    dataTypeName = "Variable Binary";
                    break;
                case ADODB.DataTypeEnum.adVarChar:
                    dataTypeName = "Variable String";
                    break;
                case ADODB.DataTypeEnum.adVarNumeric:
                    dataTypeName = "Variable Numeric";
                    break;
                case ADODB.DataTypeEnum.adVarWChar:
                    dataTypeName = "Variable WChar";
                    break;
                case ADODB.DataTypeEnum.adVariant:
                    dataTypeName = "Variant";
                    break;
                case ADODB.DataTypeEnum.adWChar:
                    dataTypeName = "Unicode String";
                    break;
                default:
                    dataTypeName = "Unknown";
                    break;          
            }

            return retDataTypeName + dataTypeName;
        }

        /// <summary>
        /// Validates a schema against the database named by connectionString and shows the results
        /// in a dialog. A connection that is null or closed after opening ends the call without any
        /// message. COM errors raised during validation are shown together with their error code,
        /// and an open connection is closed in the finally block.
        /// </summary>
        internal static void ValidateSchemaForConnection(Engine engine, string connectionString, DBOptionsSchema schema, SQLStrings.DBMSTypes eDBMSType, ImageList imageList)
        {
            // remove any quotes
            connectionString = connectionString.Trim();
            // Each trim runs once and in this order, so " @"Provider=..." " loses its whitespace,
            // then the leading '@', then the surrounding quotes.
            connectionString = connectionString.Trim(new[] {'@'});
            connectionString = connectionString.Trim(new[] { '"' });

            Connection connection = SQLStrings.OpenConnection(engine, connectionString);
            if (null == connection || (int)ObjectStateEnum.adStateClosed == connection.State)
            {
                // exit quietly
                return;
            }

            try
            {
                // we need to iterate through the columns and make sure the source
                // and destination columns match                
                List<DBValidationError> errors = GetValidationErrors(engine, schema, connection);

                using (SchemaValidationDilaog f = new SchemaValidationDilaog(engine, schema, connectionString, connection, eDBMSType, errors, imageList))
                {
                    string dlgText = f.Text;
                    // The dialog's own title text is extended with the schema name.
                    f.Text = dlgText + schema.mName;
                    f.ShowDialog();
                }
            }
            catch (System.Runtime.InteropServices.COMException ce)
            {
                // The HRESULT from ErrorCode is appended in parentheses after the message.
                string errString = ce.Message + "(" + ce.ErrorCode.ToString() + ")";
                DBOptionsUtility.ShowErrorMessageBox(engine, errString, null, MessageBoxIcon.Error);
                return;
            }
            finally
            {
                if (null != connection && (int)ObjectStateEnum.adStateClosed != connection.State)
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Builds the list of validation messages for every statement in the schema, followed by
        /// the summary entries from AddValidationInformation. The procedures and tables schema
        /// recordsets are opened once and shared by all statements. COM exceptions go back to the
        /// caller, and both recordsets are closed and the cursor reset whether or not one occurs.
        /// </summary>
        internal static List<DBValidationError> GetValidationErrors(Engine engine, DBOptionsSchema schema, Connection connection)
        {
            List<DBValidationError> errors = new List<DBValidationError>();            
            Recordset rsProcedures = null, rs = null;            

            try
            {
                if (0 == schema.Count)
                {
                    Object objWarning = null;
                    // An empty schema gets a single warning with the statement name "N/A" and no
                    // statement checks.
                    string warningString = engine.GetResourceString("DATABASEOPTIONS", "NO_STATEMENTS_DEFINED", "No Statements defined for schema", out objWarning);
                    // add the warning to the list of validation errors
                    AddError(ref errors, DBValidationError.ValidationMessageCategory.ValidationMessageCategory_WarningsOnly, "N/A", warningString);
                }
                else
                {
                    rsProcedures = connection.OpenSchema(SchemaEnum.adSchemaProcedures);

                    object[] queryArray = new object[QuesryArraySize];
                    // Fills only the table type restriction slot, so the table list holds rows of
                    // type "TABLE".
                    queryArray[(int)SQLStrings.AdSchemaColumns.adSchemaColumns_TableType] = "TABLE";
                    rs = connection.OpenSchema(SchemaEnum.adSchemaTables, queryArray);                    

                    foreach (DBOptionsStatement statement in schema)
                    {
                        string tablename = "";
                        // A null tables recordset counts as not found, and tablename then keeps
                        // its empty value.
                        if (null == rs || !TableFound(rs, statement, ref tablename))
                        {
                            Object objError1 = null;
                            string errorString = null;
                            // A missing table for a procedure statement is a warning of kind Other
                            // that names the procedure. For every other statement type it becomes
                            // a MissingTable error naming the table.
                            DBValidationError.DBValidationErrorType errType = DBValidationError.DBValidationErrorType.DBValidationErrorType_Other;
                            DBValidationError.ValidationMessageCategory errCategory = DBValidationError.ValidationMessageCategory.ValidationMessageCategory_WarningsOnly;
                            
                            // it could be a stored proc - in MySQL, it is possible that the table for sp might not exist.
                            if ((int)DBOptions.DBOptionsStatementTypes.DBOptionsStatementType_Procedure == statement.mStatementType)
                            {
                                // this is a spPrepare or spExecute
                                errorString = engine.GetResourceString("DATABASEOPTIONS", "UNABLE_TO_VALIDATE_PROCEDURE",
                                     "Unable to validate procedure '{0}' since a table corresponding to the current statement cannot be found in the database.", out objError1);

                                errorString = string.Format(errorString,
                                     SQLStrings.GetStoredProcNameFromStatement(statement));
                            }
                            else
                            {
                                errorString = engine.GetResourceString("DATABASEOPTIONS", "TABLE_NOT_FOUND",
                                    "Table '{0}' not Found.", out objError1);
                                errorString = string.Format(errorString, tablename);

                                errType = DBValidationError.DBValidationErrorType.DBValidationErrorType_MissingTable;
                                errCategory = DBValidationError.ValidationMessageCategory.ValidationMessageCategory_ErrorsOnly;
                            }
                            // add the warning to the list of validation errors
                            AddError(ref errors, errCategory, statement.mName, errorString,
                                errType, statement, tablename);

                        }
                        else
                        {
                            // These checks run only once the table is found, and each adds its own
                            // entries to the shared list.
                            ValidateSQLTextForStatement(engine, statement, ref errors);
                            ValidateColumnsForStatement(engine, connection, tablename, statement, ref errors);

                            // The EOF test also keeps ValidateStoredProcForStatement from calling
                            // MoveFirst on an empty recordset.
                            if ((int)DBOptions.DBOptionsStatementTypes.DBOptionsStatementType_Procedure == statement.mStatementType &&
                                null != rsProcedures && !rsProcedures.EOF)
                            {
                                // call ValidateStoredProcForStatement only if the DBMS supports adSchemaProcedures
                                ValidateStoredProcForStatement(engine, connection, statement, rsProcedures, ref errors);
                            }                        
                        }
                    }
                }
                // Added after all statements, so the summary counts include every entry found
                // above.
                AddValidationInformation(errors, schema);
            }
            catch (System.Runtime.InteropServices.COMException ce)
            {
                throw ce;
            }
            finally
            {
                if (null != rsProcedures && (int)ObjectStateEnum.adStateClosed != rsProcedures.State)
                {
                    rsProcedures.Close();
                }
                if (null != rs && (int)ObjectStateEnum.adStateClosed != rs.State)
                {
                    rs.Close();
                }
                // Restores the default mouse cursor whether validation finished or threw.
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }

            return errors;
        }

        /// <summary>
        /// Appends two Information entries: first the number of statements in the schema, counted
        /// whether or not they could be checked, then the error and warning totals. Information
        /// entries, including the first one added here, are not counted. With two errors and one
        /// warning, the second entry reads "2 Error(s) and 1 Warning(s) found."
        /// </summary>
        internal static void AddValidationInformation(List<DBValidationError> errors, DBOptionsSchema schema)
        {
            // add the # of statements validated
            string infoString = "Validated " + schema.Count.ToString() + " Statement(s).";
            AddError(ref errors, DBValidationError.ValidationMessageCategory.ValidationMessageCategory_Information,
                "N/A", infoString);

            // display the # of errors and warnings discovered during validation
            int errCount = 0;
            int warningCount = 0;
            foreach (DBValidationError valError in errors)
            {
                if (valError.MessageCategory == DBValidationError.ValidationMessageCategory.ValidationMessageCategory_ErrorsOnly)
                {
                    errCount++;
                }
                else if (valError.MessageCategory == DBValidationError.ValidationMessageCategory.ValidationMessageCategory_WarningsOnly)
                {
                    warningCount++;
                }
            }

            infoString = errCount.ToString() + " " + DBValidationError.Error + "(s) and " +
                        warningCount.ToString() + " " + DBValidationError.Warning + "(s) found.";
            AddError(ref errors, DBValidationError.ValidationMessageCategory.ValidationMessageCategory_Information,
                "N/A", infoString);
        }
    }
}
