/*
 * Generates SQL text from a logging schema for Access, Oracle, SQL Server, MySQL and Sybase, and
 * shows it in a database viewer or writes it to a file. GenerateSQLCommands and BuildSQLFile are
 * the entry points. The first builds add-missing, drop or clear commands according to a selected
 * index; the second writes CREATE TABLE and CREATE PROCEDURE text for every statement. Column
 * types are found by matching ADO type codes against the provider-types recordset from
 * Connection.OpenSchema. That recordset is shared across columns and rewound after each lookup.
 * Names that repeat are collected into one numbered list of warnings. That list is written as
 * comment lines in front of the SQL, and each command is followed by the DBMS's delimiter on its
 * own line.
 */
using ADODB;
using NationalInstruments.TestStand.Interop.API;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TSDBOptions
{
    /// <summary>
    /// Stateless helper class: every member is a constant, an enum or a static method, so calls
    /// share no data except the lists and recordsets passed between them.
    /// </summary>
    static class SQLStrings
    {
        #region Public Constants
        /// <summary>
        /// Quote characters placed around names that contain spaces by
        /// EncapsulateNameToAllowSpaces; GetNamePartOfStatementText reads the same characters back
        /// when it pulls a procedure name out of statement text.
        /// </summary>
        internal const char EncapsulateAcessSQLServerStart = '[';

        internal const char EncapsulateAcessSQLServerEnd = ']';

        internal const char EncapsulateMySQL = '`';

        internal const char EncapsulateOracleSybase = '"';

        /// <summary>
        /// In GetNamePartOfStatementText, a name that starts with this backslash followed by a
        /// double quote runs up to the next backslash-quote pair.
        /// </summary>
        internal const char EncapsulateEscapeCharacter = '\\';

        /// <summary>
        /// These keys are passed to engine.GetResourceString as both the key and the default text,
        /// so the key itself appears in the output when no localized text exists.
        /// </summary>
        internal const string WarningWithConflicts = "GENERATED_SQL_WARNING_MESSAGE_WITH_CONFLICTS";
        internal const string WarningWithoutConflicts = "GENERATED_SQL_WARNING_MESSAGE_WITHOUT_CONFLICTS";
        /// <summary>
        /// Keys for format strings whose {0} receives the duplicated table or procedure name in
        /// PopulateConflictsWarningMessageList.
        /// </summary>
        internal const string MultipleCreateTableSQLCommandsExist = "MULTIPLE_CREATE_TABLE_SQL_COMMANDS_EXIST";
        internal const string MultipleCreateProcedureSQLCommandsExist = "MULTIPLE_CREATE_PROCEDURE_SQL_COMMANDS_EXIST";
        internal const string MultipleDropTableSQLCommandsExist = "MULTIPLE_DROP_TABLE_SQL_COMMANDS_EXIST";
        internal const string MultipleDropProcedureSQLCommandsExist = "MULTIPLE_DROP_PROCEDURE_SQL_COMMANDS_EXIST";
        internal const string MultipleClearTableSQLCommandsExist = "MULTIPLE_CLEAR_TABLE_SQL_COMMANDS_EXIST";
        #endregion

        #region Public Enums
        /// <summary>
        /// The conflict kind selects both the message key and whether the warning names a table or
        /// a stored procedure.
        /// </summary>
        internal enum ConflictTypes
        {
            ConflictTypes_MultipleCreateTable,
            ConflictTypes_MultipleCreateProcedure,
            ConflictTypes_MultipleClearTable,
            ConflictTypes_MultipleDropTable,
            ConflictTypes_MultipleDropProcedure
        }

        /// <summary>
        /// GenerateSQLCommands compares its integer selectedIndex with these values. Index 0 adds
        /// missing items, 1 drops and 2 clears, so reordering the members changes which command an
        /// index runs.
        /// </summary>
        internal enum SQLCommandTypes
        {
            SQLCommandTypes_AddMissing,
            SQLCommandTypes_DropTablesAndOrProcedures,
            SQLCommandTypes_ClearTables
        }
        /// <summary>
        /// GetDBMSType and GetDBMSTypeString translate between these values and the display names
        /// "Access", "Oracle", "SQL Server", "MySQL" and "Sybase".
        /// </summary>
        internal enum DBMSTypes
        {
            DBMSTypes_Unknown,
            DBMSTypes_Access,
            DBMSTypes_Oracle,
            DBMSTypes_SQLServer,
            DBMSTypes_MySQL,
            DBMSTypes_Sybase
        }

        /// <summary>
        /// The slots of the restriction array given to Connection.OpenSchema, in ADO's order.
        /// </summary>
        internal enum AdSchemaColumns
        {
            adSchemaColumns_TableCatalog,
            adSchemaColumns_TableSchema,
            adSchemaColumns_TableName,
            adSchemaColumns_TableType
        }
        #endregion

        #region SQL Language Statements
        private const string SQLValues = "VALUES (";
        #endregion

        #region Private Constants
        /// <summary>
        /// Used by GetColumnNamesFromStatement for case-sensitive prefix checks. The spaces around
        /// FROM mean only a space-delimited FROM ends a SELECT's name list.
        /// </summary>
        internal const string SQLSelect = "SELECT";
        internal const string SQLFrom = " FROM ";
        internal const string SQLInsert = "INSERT";
        internal const string SQLInto = " INTO ";

        private const string SQLCreateProcedure = "CREATE PROCEDURE ";
        private const string SQLCreateTable = "CREATE TABLE ";
        private const string SQLDropTable = "DROP TABLE ";
        private const string SQLDropProcedure = "DROP PROCEDURE ";
        private const string SQLDeleteFrom = "DELETE FROM ";
        /// <summary>
        /// Field names of the adSchemaProviderTypes recordset read by BuildColumnDataTypeSQL.
        /// RecordsetLength is searched for, case-sensitively, inside CREATE_PARAMS to tell whether
        /// a provider type accepts a size.
        /// </summary>
        private const string RecordsetDataType = "DATA_TYPE";
        private const string RecordsetCreateParams = "CREATE_PARAMS";
        private const string RecordsetColumnSize = "COLUMN_SIZE";
        private const string RecordsetBestMatch = "BEST_MATCH";
        private const string RecordsetTypeName = "TYPE_NAME";
        private const string RecordsetLength = "length";
        private const string SQLPrimaryKey = " PRIMARY KEY";

        /// <summary>
        /// Access auto-number type written in place of the looked-up type when a primary key column
        /// has key type 0.
        /// </summary>
        private const string SQLCounter = "COUNTER";
        /// <summary>
        /// Used when no name can be read from the statement text, e.g. statement "UUT_Result" gives
        /// procedure "InsertUUTResult".
        /// </summary>
        private const string DefaultProcedureNamePrefix = "Insert";
        /// <summary>
        /// ADO type arrays are sized MaxTypesChecked + 1 = 6, indices 0 to 5; the Boolean mapping
        /// in GetADOType fills all six slots.
        /// </summary>
        internal const short MaxTypesChecked = 5;
        /// <summary>
        /// Oracle name limit used by GetCombinedName; a double so the halving there is done in
        /// floating point before Math.Floor.
        /// </summary>
        internal const double MaxNameSizeForOracle = 30.0;

        // Column data types of the logging schema
        private const int ColumnTypeInteger = 0;
        /// <summary>
        /// Codes compared with DBOptionsColumn.mColumnType and with the values of the column-type
        /// combobox pairs in GetTSDatatypeString.
        /// </summary>
        private const int ColumnTypeLong = 1;
        private const int ColumnTypeFloat = 2;
        private const int ColumnTypeDouble = 3;
        private const int ColumnTypeString = 4;
        private const int ColumnTypeBoolean = 5;
        private const int ColumnTypeBinary = 6;
        private const int ColumnTypeDateTime = 7;
        private const int ColumnTypeGuid = 8;
        private const int ColumnTypeLongString = 9;
        private const int ColumnTypeInt64 = 10;
        private const int ColumnTypeUInt64 = 11;

        /// <summary>
        /// Only statements whose mStatementType equals this value get CREATE PROCEDURE or DROP
        /// PROCEDURE text.
        /// </summary>
        private const int StatementTypeProcedure = 2;
        /// <summary>
        /// Given without a dot: BuildSQLFile uses it as the dialog's default extension and builds
        /// the filter pattern "*.sql" from it.
        /// </summary>
        private const string SQLFileExtension = "sql";
        #endregion

        #region Database Methods

        /// <summary>
        /// Case-sensitive exact match after trimming, so "SQL Server" maps but "sql server" or
        /// "SQLServer" falls to DBMSTypes_Unknown.
        /// </summary>
        internal static DBMSTypes GetDBMSType(string name)
        {
            DBMSTypes dbmsType = DBMSTypes.DBMSTypes_Unknown;
            name = name.Trim();
            switch (name)
            {
                case "Access":
                    dbmsType = DBMSTypes.DBMSTypes_Access;
                    break;
                case "Oracle":
                    dbmsType = DBMSTypes.DBMSTypes_Oracle;
                    break;
                case "SQL Server":
                    dbmsType = DBMSTypes.DBMSTypes_SQLServer;
                    break;
                case "MySQL":
                    dbmsType = DBMSTypes.DBMSTypes_MySQL;
                    break;
                case "Sybase":
                    dbmsType = DBMSTypes.DBMSTypes_Sybase;
                    break;
                default:
                    dbmsType = DBMSTypes.DBMSTypes_Unknown;
                    break;

            }
            return dbmsType;
        }

        /// <summary>
        /// Reverse of GetDBMSType. Unknown gets localized text, and a value outside the enum
        /// returns null.
        /// </summary>
        internal static string GetDBMSTypeString(DBMSTypes type, Engine engine)
        {
            string typeName = null;
            switch (type)
            {
                case DBMSTypes.DBMSTypes_Access:
                    typeName = "Access";
                    break;

                case DBMSTypes.DBMSTypes_MySQL:
                    typeName = "MySQL";
                    break;

                case DBMSTypes.DBMSTypes_Oracle:
                    typeName = "Oracle";
                    break;

                case DBMSTypes.DBMSTypes_SQLServer:
                    typeName = "SQL Server";
                    break;

                case DBMSTypes.DBMSTypes_Sybase:
                    typeName = "Sybase";
                    break;
                case DBMSTypes.DBMSTypes_Unknown:
                    typeName = DBOptionsUtility.Translate(engine, "UNKNOWN_DBMS_TYPE");
                    break;
                default:
                    break;
            }
            return typeName;
        }

        /// <summary>
        /// Line-comment marker used to prefix the generated warning lines, so they are ignored when
        /// the script runs. Access and any unrecognized type use "//".
        /// </summary>
        internal static string GetCommentStringForDBMSType(DBMSTypes type)
        {
            string commentString;
            switch (type)
            {
                case DBMSTypes.DBMSTypes_MySQL:
                    commentString = "#";
                    break;
                case DBMSTypes.DBMSTypes_Oracle:
                case DBMSTypes.DBMSTypes_SQLServer:
                case DBMSTypes.DBMSTypes_Sybase:
                    commentString = "--";
                    break;
                case DBMSTypes.DBMSTypes_Access:
                default:
                    commentString = "//";
                    break;
            }
            return commentString;
        }

        /// <summary>
        /// Separator emitted on its own line after each generated command. Access and any
        /// unrecognized type get "~".
        /// </summary>
        internal static string GetCommandDelimiterForDBMSType(DBMSTypes type)
        {
            string delimiterString;
            switch (type)
            {
                case DBMSTypes.DBMSTypes_MySQL:
                case DBMSTypes.DBMSTypes_Sybase:
                    delimiterString = ";";
                    break;
                case DBMSTypes.DBMSTypes_SQLServer:
                    delimiterString = "GO";
                    break;
                case DBMSTypes.DBMSTypes_Oracle:
                    delimiterString = "/";
                    break;
                case DBMSTypes.DBMSTypes_Access:
                default:
                    delimiterString = "~";
                    break;
            }
            return delimiterString;
        }

        /// <summary>
        /// Linear search of the column-type combobox pairs. Returns the display text of the first
        /// entry whose boxed Value equals the code, or null when none does.
        /// </summary>
        internal static string GetTSDatatypeString(int type, Engine engine)
        {
            string typeString = null;
            ComboboxData[] listOfTypePairs = DBOptionsUtility.GetColumnTypePairs(engine);

            foreach (ComboboxData comboboxEntry in listOfTypePairs)
            {
                if ((int)comboboxEntry.Value == type)
                {
                    typeString = comboboxEntry.Text;
                    break;
                }
            }

            return typeString;
        }

        /// <summary>
        /// Lists ADO types that can hold a TestStand type: its own types first, then those of wider
        /// TestStand types. An unknown code yields an empty list, and LongString is handled exactly
        /// like String.
        /// </summary>
        internal static List<int> GetCompatibleADOType(int tsType)
        {
            List<int> dbType = null;
            switch (tsType)
            {
                case ColumnTypeInteger:
                    dbType = CombineCompatibleADOTypes(new int[] { ColumnTypeInteger, ColumnTypeLong, ColumnTypeFloat, ColumnTypeDouble, ColumnTypeString });
                    break;
                case ColumnTypeLong:
                    dbType = CombineCompatibleADOTypes(new int[] { ColumnTypeLong, ColumnTypeFloat, ColumnTypeDouble, ColumnTypeString });
                    break;
                case ColumnTypeFloat:
                    dbType = CombineCompatibleADOTypes(new int[] { ColumnTypeFloat, ColumnTypeDouble, ColumnTypeString });
                    break;
                case ColumnTypeDouble:
                    // Worked example: Double gives adDouble, adSingle, adVarNumeric, then the
                    // String types adVarChar, adChar, adBSTR, adWChar, adVarWChar, eight entries
                    // in all.
                    dbType = CombineCompatibleADOTypes(new int[] { ColumnTypeDouble, ColumnTypeString });
                    break;
                case ColumnTypeString:
                case ColumnTypeLongString:
                    dbType = CombineCompatibleADOTypes(new int[] { ColumnTypeString });
                    break;
                case ColumnTypeBoolean:
                    dbType = CombineCompatibleADOTypes(new int[] { ColumnTypeBoolean, ColumnTypeInteger, ColumnTypeLong, ColumnTypeFloat, ColumnTypeDouble, ColumnTypeString });
                    break;
                case ColumnTypeBinary:
                    dbType = CombineCompatibleADOTypes(new int[] { ColumnTypeBinary });
                    break;
                case ColumnTypeDateTime:
                    dbType = CombineCompatibleADOTypes(new int[] { ColumnTypeDateTime, ColumnTypeString });
                    break;
                case ColumnTypeGuid:
                    dbType = CombineCompatibleADOTypes(new int[] { ColumnTypeGuid, ColumnTypeString });
                    break;
                case ColumnTypeInt64:
                    dbType = CombineCompatibleADOTypes(new int[] { ColumnTypeInt64, ColumnTypeDouble, ColumnTypeString });
                    break;
                case ColumnTypeUInt64:
                    dbType = CombineCompatibleADOTypes(new int[] { ColumnTypeUInt64, ColumnTypeString });
                    break;
                default:
                    dbType = CombineCompatibleADOTypes(new int[] { });
                    break;
            }
            return dbType;
        }

        /// <summary>
        /// For each TestStand code, fills a fresh six-slot array through GetADOType and appends
        /// each ADO type not yet listed. Entries keep first-seen order, and repeats across codes
        /// are dropped.
        /// </summary>
        internal static List<int> CombineCompatibleADOTypes(params int[] adoTypes)
        {
            List<int> combinedADOTypeList = new List<int>();
            foreach (int type in adoTypes)
            {
                // A new zeroed array per code keeps slots written for the previous code out of
                // this one; zero is adEmpty.
                int[] arrayOfADOTypes = new int[MaxTypesChecked + 1];
                GetADOType(ref arrayOfADOTypes, type);

                for (int i = 0; i <= MaxTypesChecked; i++)
                {
                    // GetADOType fills slots contiguously from index 0, so the first adEmpty slot
                    // marks the end of the list.
                    if (arrayOfADOTypes[i] == (int)DataTypeEnum.adEmpty)
                    {
                        break;
                    }
                    if (!combinedADOTypeList.Contains(arrayOfADOTypes[i]))
                    {
                        combinedADOTypeList.Add(arrayOfADOTypes[i]);
                    }
                }

            }
            return combinedADOTypeList;
        }
        /// <summary>
        /// Maps a TestStand data type to its corresponding database type.
        /// </summary>
        /// <remarks>
        /// Since there is no 1 to 1 mapping these methods allows you to
        /// pass in an array of types to hold the database types.
        /// </remarks>
        /// <param name="dbType">
        /// An array of database types we should check against.
        /// </param>
        /// <param name="tsType">
        /// A TestStand data type.
        /// </param>
        internal static void GetADOType(ref int[] dbType, int tsType)
        {
            // Arrays shorter than MaxTypesChecked are left untouched. Slot order is the preference
            // order that BuildColumnDataTypeSQL tries, and an unrecognized code leaves every slot
            // as it was.
            if (dbType.GetLength(0) < MaxTypesChecked)
                return;

            switch (tsType)
            {
                case ColumnTypeInteger:
                    dbType[0] = (int)DataTypeEnum.adSmallInt;
                    dbType[1] = (int)DataTypeEnum.adInteger;
                    dbType[2] = (int)DataTypeEnum.adNumeric;
                    break;
                case ColumnTypeLong:
                    dbType[0] = (int)DataTypeEnum.adInteger;
                    dbType[1] = (int)DataTypeEnum.adDecimal;
                    dbType[2] = (int)DataTypeEnum.adNumeric;
                    dbType[3] = (int)DataTypeEnum.adVarNumeric;
                    break;
                case ColumnTypeFloat:
                    dbType[0] = (int)DataTypeEnum.adSingle;
                    dbType[1] = (int)DataTypeEnum.adDouble;
                    dbType[2] = (int)DataTypeEnum.adVarNumeric;
                    break;
                case ColumnTypeDouble:
                    dbType[0] = (int)DataTypeEnum.adDouble;
                    dbType[1] = (int)DataTypeEnum.adSingle;
                    dbType[2] = (int)DataTypeEnum.adVarNumeric;
                    break;
                case ColumnTypeString:
                case ColumnTypeLongString:
                    dbType[0] = (int)DataTypeEnum.adVarChar;
                    dbType[1] = (int)DataTypeEnum.adChar;
                    dbType[2] = (int)DataTypeEnum.adBSTR;
                    dbType[3] = (int)DataTypeEnum.adWChar;
                    dbType[4] = (int)DataTypeEnum.adVarWChar;
                    break;
                case ColumnTypeBoolean:
                    dbType[0] = (int)DataTypeEnum.adBoolean;
                    dbType[1] = (int)DataTypeEnum.adUnsignedTinyInt;
                    dbType[2] = (int)DataTypeEnum.adTinyInt;
                    dbType[3] = (int)DataTypeEnum.adSmallInt;
                    dbType[4] = (int)DataTypeEnum.adInteger;
                    dbType[5] = (int)DataTypeEnum.adNumeric;
                    break;
                case ColumnTypeBinary:
                    dbType[0] = (int)DataTypeEnum.adLongVarBinary;
                    dbType[1] = (int)DataTypeEnum.adBinary;
                    dbType[2] = (int)DataTypeEnum.adVarBinary;
                    break;
                case ColumnTypeDateTime:
                    dbType[0] = (int)DataTypeEnum.adDBTimeStamp;
                    dbType[1] = (int)DataTypeEnum.adDate;
                    dbType[2] = (int)DataTypeEnum.adChar;
                    dbType[3] = (int)DataTypeEnum.adWChar;
                    break;
                case ColumnTypeGuid:
                    dbType[0] = (int)DataTypeEnum.adGUID;
                    dbType[1] = (int)DataTypeEnum.adVarChar;
                    dbType[2] = (int)DataTypeEnum.adChar;
                    dbType[3] = (int)DataTypeEnum.adWChar;
                    break;
                case ColumnTypeInt64:
                    dbType[0] = (int)DataTypeEnum.adBigInt;
                    dbType[1] = (int)DataTypeEnum.adDouble;
                    dbType[2] = (int)DataTypeEnum.adNumeric;
                    dbType[3] = (int)DataTypeEnum.adVarNumeric;
                    break;
                case ColumnTypeUInt64:
                    dbType[0] = (int)DataTypeEnum.adUnsignedBigInt;
                    dbType[1] = (int)DataTypeEnum.adDouble;
                    dbType[2] = (int)DataTypeEnum.adNumeric;
                    dbType[3] = (int)DataTypeEnum.adVarNumeric;
                    break;
                default:
                    //Do Nothing
                    break;
            }
        }

        /// <summary>
        /// Returns how many column names a SELECT or INSERT statement lists. namesArray is replaced
        /// only when names are found; otherwise it is left as passed and 0 is returned. Example:
        /// "SELECT a, b FROM t" finds " FROM " at 11, takes "a, b" from index 7, and returns 2 with
        /// namesArray {"a", "b"}.
        /// </summary>
        internal static int GetColumnNamesFromStatement(string statementText, ref string[] namesArray)
        {
            int numberOfNames = 0;
            int startOfNames = 0;
            string namesString = null;
            int endOfNames = 0;

            // First look for a SELECT statement
            if (statementText.StartsWith(SQLSelect, StringComparison.Ordinal))
            {
                // The +1 skips one space after SELECT. Any "*" in the list returns 0 because the
                // names cannot be known from the text.
                startOfNames = SQLSelect.Length + 1;
                endOfNames = statementText.IndexOf(SQLFrom, StringComparison.Ordinal);
                if (endOfNames > startOfNames)
                {
                    namesString = statementText.Substring(startOfNames, endOfNames - startOfNames);
                    if (!namesString.Contains("*"))
                    {
                        namesArray = namesString.Split(',');
                        numberOfNames = namesArray.Length;
                    }
                }

            }

            // Now look for an INSERT statement
            else if (statementText.StartsWith(SQLInsert, StringComparison.Ordinal))
            {
                // Takes the text between the first '(' and the first ')'. "INSERT INTO t (x, y)
                // VALUES (1, 2)" gives 2 names; "()" or a ')' before the '(' gives 0.
                startOfNames = statementText.IndexOf('(');

                if (startOfNames > 0)
                {
                    endOfNames = statementText.IndexOf(')');
                    if (endOfNames > startOfNames + 1)
                    {
                        namesString = statementText.Substring(startOfNames + 1, endOfNames - startOfNames - 1);
                        namesArray = namesString.Split(',');
                        numberOfNames = namesArray.Length;
                    }
                }
            }
            // Split leaves the spaces that follow commas, so each name is trimmed in place.
            if (numberOfNames > 0)
            {
                for (int nameIndex = 0; nameIndex < numberOfNames; nameIndex++)
                {
                    namesArray[nameIndex] = namesArray[nameIndex].Trim();
                }
            }
            return numberOfNames;
        }

        /// <summary>
        /// Finds the provider's type name for a column. ADO candidate types are tried in
        /// GetADOType's preference order, scanning every recordset row with that DATA_TYPE. A row
        /// qualifies when it takes no length or its COLUMN_SIZE is at least the column size. A
        /// BEST_MATCH row, or for binary columns any row big enough, is taken at once; a row whose
        /// name IsDefaultType accepts is kept as a fallback. A size is appended when the chosen
        /// type takes a length, except for Oracle procedure parameters.
        /// </summary>
        internal static string BuildColumnDataTypeSQL(Engine engine, DBOptionsColumn column, Recordset rsTypes, DBMSTypes DBMSType, bool isParam = false)
        {
            // Six zeroed slots, zero being adEmpty, so unused candidate slots stay empty.
            int[] arrayOfADOTypes = new int[MaxTypesChecked + 1];
            string typeString = null;
            bool typeFound = false;
            int typeIndex = 0;
            object createParams = null;
            double columnSize = 0.0;
            bool bestMatch = false;
            bool defaultType = false;
            bool defaultTypeHasParams = false; // if true, parenthesis with size will be appended

            GetADOType(ref arrayOfADOTypes, column.mColumnType);

            // An unknown column type leaves slot 0 empty, skipping the search and ending in the
            // not-found message.
            if (arrayOfADOTypes[0] != (int)DataTypeEnum.adEmpty)
            {
                for (typeIndex = 0; typeIndex <= MaxTypesChecked; typeIndex++)
                {
                    // The inner break only leaves the while loop; this check is what stops the
                    // outer loop on the next pass.
                    if (typeFound)
                    {
                        //Found a match, don't need to continue
                        break;
                    }
                    // Rewinds for each candidate type because the previous scan ended at EOF.
                    rsTypes.MoveFirst();
                    while (!rsTypes.EOF)
                    {
                        //if the type matches the one we are checking for continue
                        if (Convert.ToInt32(rsTypes.Fields[RecordsetDataType].Value) == arrayOfADOTypes[typeIndex])
                        {
                            //CREATE_PARAMS is a delimited list of valid parameters for the
                            //defined DataType.  Valid parameters should have the keyword
                            //'length' in the list.
                            createParams = rsTypes.Fields[RecordsetCreateParams].Value;

                            // Example: a column of size 255 qualifies on a row with COLUMN_SIZE
                            // 8000, but a row with COLUMN_SIZE 100 whose CREATE_PARAMS mention
                            // "length" is skipped.
                            columnSize = Convert.ToDouble(rsTypes.Fields[RecordsetColumnSize].Value);

                            //The type doesn't have a length param or the length is not less than the column size
                            if ((Convert.IsDBNull(createParams) || -1 == createParams.ToString().IndexOf(RecordsetLength, StringComparison.Ordinal)) || !(columnSize < column.mSize))
                            {
                                // Reset per row so one row's BEST_MATCH flag does not carry over
                                // to the next.
                                bestMatch = false;
                                if (!Convert.IsDBNull(rsTypes.Fields[RecordsetBestMatch].Value))
                                {
                                    bestMatch = Convert.ToBoolean(rsTypes.Fields[RecordsetBestMatch].Value);
                                }
                                string currentTypeString = Convert.ToString(rsTypes.Fields[RecordsetTypeName].Value);

                                // We have a default type that does not have size or has a size greater than
                                // what is required by the column.
                                if (IsDefaultType(column, currentTypeString.ToLowerInvariant()))
                                {
                                    // Once set, defaultType stays true, and any later qualifying
                                    // default row overwrites typeString, so without a best match
                                    // the last default row scanned is used.
                                    defaultType = true;
                                    if (!Convert.IsDBNull(createParams))
                                    {
                                        // If DefaultType has a param Length then we need to be sure to add the  size
                                        // to the type string to get the right amount of storage space.
                                        defaultTypeHasParams = (-1 != createParams.ToString().IndexOf(RecordsetLength, StringComparison.Ordinal));
                                    }
                                    typeString = currentTypeString;
                                }

                                //We found a type to use, but we need to be sure it is not for
                                //multibyte or other types that can cause problems for some SQL
                                //variants.
                                if (bestMatch || (column.mColumnType == ColumnTypeBinary && columnSize >= column.mSize))
                                {
                                    typeString = currentTypeString;
                                    typeFound = true;
                                    if (!Convert.IsDBNull(rsTypes.Fields[RecordsetBestMatch].Value))
                                    {
                                        // Recomputed from this row's CREATE_PARAMS; when those are
                                        // DBNull, ToString gives an empty string and the result is
                                        // false.
                                        defaultTypeHasParams = (-1 != createParams.ToString().IndexOf(RecordsetLength, StringComparison.Ordinal));
                                    }

                                    // AND Don't treat Raw as a normal type
                                    // SEE kb article 13567 -- (RAW HEX BitStrings)
                                    if (!((DBMSType == DBMSTypes.DBMSTypes_Oracle && -1 != typeString.IndexOf("RAW", StringComparison.Ordinal)) ||
                                        (DBMSType == DBMSTypes.DBMSTypes_Access && -1 != typeString.IndexOf("BigBinary", StringComparison.Ordinal))))
                                    {
                                        // Oracle names containing RAW and Access names containing
                                        // BigBinary skip this break. The scan then goes on, and a
                                        // later qualifying best match replaces typeString; if none
                                        // comes, the RAW or BigBinary name is kept.
                                        break;
                                    }
                                    //continue looking through the remaining types
                                }
                            }//if (Convert.IsDBNull(createParams) || -1 == createParams.ToString().IndexOf(RecordsetLength, StringComparison.Ordinal) || !(columnSize < column.mSize))
                        }//if (Convert.ToInt32(rsTypes.Fields[RecordsetDataType].Value) == arrayOfADOTypes[typeIndex])
                        rsTypes.MoveNext();
                    }//while (!rsTypes.EOF)
                }//for (typeIndex = 0; typeIndex <= MaxTypesChecked; typeIndex++)
                // Leaves the shared recordset at its first row for the next column; callers reuse
                // one recordset for every column of a table or procedure.
                rsTypes.MoveFirst();
            }//if (arrayOfADOTypes[0] != DataTypeEnum.adEmpty)

            // Under some rare conditions, we cannot find the best match but we have an alternate type
            // we can use.
            if (!typeFound && defaultType)
            {
                // No best match, but a default type was seen, so its name is used.
                typeFound = true;
            }//if (!typeFound && defaultType)

            if (!typeFound)
            {
                object pResource = null;
                // {0} gets the type's display name and {1} the optional "and size " text, which
                // carries its own trailing space because {1} sits right before "could".
                object[] args = new object[] { GetTSDatatypeString(column.mColumnType, engine), (column.mSize > 0) ? engine.GetResourceString("DATABASEOPTIONS", "AND_SIZE", "and size ", out pResource) : "" };
                string message = engine.GetResourceString("DATABASEOPTIONS", "DATA_SYNTAX_NOT_FOUND", "The SQL syntax for a selected data type ({0}) {1}could not be acquired from the provider", out pResource);

                message = String.Format(message, args);
                // typeString stays null in this case, so callers that concatenate it add no type
                // text.
                DBOptionsUtility.ShowErrorMessageBox(engine, message, null, MessageBoxIcon.Error);
            }//if (!typeFound)

            if (typeFound && defaultTypeHasParams)
            {
                // Oracle procedure parameters (isParam true) keep the bare type name, while table
                // columns and all other DBMSs get the size appended.
                if (DBMSType != DBMSTypes.DBMSTypes_Oracle || !isParam)
                {
                    typeString = GetTypeWithSizeAdded(column, typeString, DBMSType);
                }
            }//if (typeFound && defaultTypeHasParams)

            return typeString;
        }

        /// <summary>
        /// Size 0 with a name containing "varchar" (any case, so VARCHAR2 and nvarchar count) on
        /// Oracle or MySQL gets "(32)". Any other nonzero size is appended as is, e.g.
        /// "varchar(255)", and size 0 elsewhere is left bare.
        /// </summary>
        private static string GetTypeWithSizeAdded(DBOptionsColumn column, string typeString, DBMSTypes dbmsType)
        {
            int indexOfVarChar = typeString.IndexOf("varchar", StringComparison.OrdinalIgnoreCase);
            if (column.mSize == 0.0 && indexOfVarChar != -1
                && (dbmsType == DBMSTypes.DBMSTypes_Oracle || dbmsType == DBMSTypes.DBMSTypes_MySQL))
            {
                // proposed default size (taken from Oracle help) to circumvent 'missing length' error in insert query
                typeString += "(" + 32 + ")";
            }
            else if (0 != column.mSize)
            {
                typeString += "(" + column.mSize + ")";
            }
            return typeString;
        }

        /// <summary>
        /// Examples: "varchar" on a foreign key column is not a default, while "char" on the same
        /// column is; "int" is a default on every column. Names arrive lowercased, and the
        /// comparisons ignore case anyway.
        /// </summary>
        private static bool IsDefaultType(DBOptionsColumn column, string typeName)
        {
            bool defaultType = false;

            // int, integer, double and float are always defaults. varchar and longtext are
            // defaults only for plain columns, meaning no primary key and no foreign key
            // statement. char is a default only for key columns.
            if (string.Equals(typeName, "int", StringComparison.OrdinalIgnoreCase) ||
                string.Equals(typeName, "integer", StringComparison.OrdinalIgnoreCase) ||
                string.Equals(typeName, "double", StringComparison.OrdinalIgnoreCase) ||
                string.Equals(typeName, "float", StringComparison.OrdinalIgnoreCase) ||
                ((column.mPrimaryKeyType == (int)DBOptions.DBOptionsPrimaryKeyTypes.DBOptionsPrimaryKeyType_NotKey) && string.IsNullOrEmpty(column.mForeignKeyStatementName) && (string.Equals(typeName, "varchar", StringComparison.OrdinalIgnoreCase)
                                                                                                             || string.Equals(typeName, "longtext", StringComparison.OrdinalIgnoreCase))) ||
                (((column.mPrimaryKeyType != (int)DBOptions.DBOptionsPrimaryKeyTypes.DBOptionsPrimaryKeyType_NotKey) || !string.IsNullOrEmpty(column.mForeignKeyStatementName)) && string.Equals(typeName, "char", StringComparison.OrdinalIgnoreCase)))
            {
                defaultType = true;
            }
            return defaultType;
        }

        /// <summary>
        /// Adds the primary key clause to the type from BuildColumnDataTypeSQL. The type lookup
        /// always runs first, so its not-found message can appear even when an auto-number type
        /// then replaces the result.
        /// </summary>
        internal static string BuildColumnDefSQL(Engine engine, DBOptionsColumn column, string tableName, Recordset rsTypes, DBMSTypes DBMSType)
        {
            string strTypeName = BuildColumnDataTypeSQL(engine, column, rsTypes, DBMSType);

            //if this is a primary key handle it...
            if ((int)DBOptions.DBOptionsPrimaryKeyTypes.DBOptionsPrimaryKeyType_NotKey != column.mPrimaryKeyType)
            {
                //Handle DBMS specific stuff
                switch (DBMSType)
                {
                    case DBMSTypes.DBMSTypes_Access:
                        //If we are given a 0 then this is an auto-number or counter
                        if (0 == column.mPrimaryKeyType)
                        {
                            // With key type 0 on a table named Results this yields "COUNTER
                            // CONSTRAINT Results_CONSTRAINT PRIMARY KEY"; the constraint name is
                            // bracketed when the table name has spaces.
                            strTypeName = SQLCounter;
                        }//if (0 == column.mPrimaryKeyType)

                        //append the Primary Key clause
                        strTypeName += " CONSTRAINT " + EncapsulateNameToAllowSpaces((tableName + "_CONSTRAINT"), DBMSType) + SQLPrimaryKey;
                        break;
                    case DBMSTypes.DBMSTypes_SQLServer:
                        //If we are given a 0 then this is an auto-number or counter
                        if (0 == column.mPrimaryKeyType)
                        {
                            // Key type 0 on SQL Server yields "INT IDENTITY(1, 1) PRIMARY KEY".
                            strTypeName = "INT IDENTITY(1, 1)";
                        }//if (0 == column.mPrimaryKeyType)

                        //append the Primary Key clause
                        strTypeName += SQLPrimaryKey;
                        break;
                    case DBMSTypes.DBMSTypes_Unknown:
                    case DBMSTypes.DBMSTypes_Oracle:
                    case DBMSTypes.DBMSTypes_MySQL:
                    case DBMSTypes.DBMSTypes_Sybase:
                        //append the Primary Key clause
                        strTypeName += SQLPrimaryKey;
                        break;
                    default:
                        //Do Nothing
                        break;
                }//switch (DBMSType)
            }//if ((int)DBOptions.DBOptionsPrimaryKeyTypes.DBOptionsPrimaryKeyType_NotKey != column.mPrimaryKeyType) 
            return strTypeName;
        }

        /// <remarks>
        /// The PK and FK names are used to create a foreign key. Each name is truncated in a way such
        /// that combining it with the other component name will uniquely identify the foreign key name.
        /// </remarks>
        internal static string GetCombinedName(string name1, string name2, DBMSTypes dbmsType)
        {
            // Example: on Oracle, "STEP_RESULT_DETAILS" (19) and "UUT_RESULT" (10) combine to 33
            // characters. Each name is then capped at floor(30 / 2) - 2 = 13, giving
            // "STEP_RESULT_D_UUT_RESULT_FK", 27 characters. The cap guarantees at most 13 + 1 + 13
            // + 3 = 30, and other DBMSs keep the full name.
            string combinedName = name1 + "_" + name2 + "_FK";
            if (dbmsType == DBMSTypes.DBMSTypes_Oracle && combinedName.Length > MaxNameSizeForOracle)
            {
                int maxSizeOfEachName = (int)(Math.Floor(MaxNameSizeForOracle / 2)) - 2;
                int size1 = (name1.Length < maxSizeOfEachName) ? name1.Length : maxSizeOfEachName;
                int size2 = (name2.Length < maxSizeOfEachName) ? name2.Length : maxSizeOfEachName;
                combinedName = name1.Substring(0, size1) + "_" + name2.Substring(0, size2) + "_FK";
            }

            return combinedName;
        }

        /// <summary>
        /// Builds a CREATE TABLE: one line per column ("name&lt;TAB&gt;definition,"), then one
        /// FOREIGN KEY constraint per column with a ForeignKeyTableName. It opens its own
        /// provider-types recordset and closes it once column types are resolved.
        /// </summary>
        internal static string BuildTableSQLStatement(Engine engine, DBOptionsSchema schema, DBOptionsStatement statement, Connection connection, DBMSTypes dbmsType)
        {
            string sqlString;
            Recordset rsTypes = connection.OpenSchema(SchemaEnum.adSchemaProviderTypes);
            sqlString = SQLCreateTable + EncapsulateNameToAllowSpaces(statement.TableName, dbmsType) + " (" + Environment.NewLine;

            for (int index = 0; index < statement.Count; index++)
            {
                DBOptionsColumn column = statement.Item(index);
                sqlString += EncapsulateNameToAllowSpaces(column.mName, dbmsType) + "\t";
                sqlString += BuildColumnDefSQL(engine, column, statement.TableName, rsTypes, dbmsType) + "," + Environment.NewLine;
            }//for (int index = 0; index < statement.Count; index++)

            rsTypes.Close();

            for (int index = 0; index < statement.Count; index++)
            {
                DBOptionsColumn column = statement.Item(index);
                if (!string.IsNullOrEmpty(column.ForeignKeyTableName))
                {
                    // The constraint name comes from the statement's name, not its table name,
                    // together with the referenced table.
                    string constraintName = GetCombinedName(statement.mName, column.ForeignKeyTableName, dbmsType);

                    // The referenced column is the first key column of the statement named in
                    // mForeignKeyStatementName, found through GetPrimaryKeyColumnName.
                    sqlString += "CONSTRAINT " + EncapsulateNameToAllowSpaces(constraintName, dbmsType) + " FOREIGN KEY (" + EncapsulateNameToAllowSpaces(column.mName, dbmsType) + ") REFERENCES " + EncapsulateNameToAllowSpaces(column.ForeignKeyTableName, dbmsType) + " (" + EncapsulateNameToAllowSpaces(GetPrimaryKeyColumnName(schema, column.mForeignKeyStatementName), dbmsType) + ")";
                    sqlString += "," + Environment.NewLine;
                }
            }
            // Take off the trailing comma
            sqlString = sqlString.Remove(sqlString.Length - ("," + Environment.NewLine).Length);

            sqlString += ")";

            return sqlString;
        }

        /// <summary>
        /// Only names containing a space are wrapped; others come back unchanged. "Step Result"
        /// becomes "[Step Result]" on Access or SQL Server, "`Step Result`" on MySQL, and a
        /// double-quoted name on Oracle or Sybase; Unknown is left bare.
        /// </summary>
        internal static string EncapsulateNameToAllowSpaces(string name, DBMSTypes dbmsType)
        {
            string newName = name;
            if (name.Contains(" "))
            {
                switch (dbmsType)
                {
                    case DBMSTypes.DBMSTypes_Access:
                    case DBMSTypes.DBMSTypes_SQLServer:
                        newName = (EncapsulateAcessSQLServerStart + name + EncapsulateAcessSQLServerEnd);
                        break;
                    case DBMSTypes.DBMSTypes_MySQL:
                        newName = (EncapsulateMySQL + name + EncapsulateMySQL);
                        break;
                    case DBMSTypes.DBMSTypes_Oracle:
                    case DBMSTypes.DBMSTypes_Sybase:
                        newName = (EncapsulateOracleSybase + name + EncapsulateOracleSybase);
                        break;
                    default:
                        newName = name;
                        break;
                }
            }
            return newName;
        }
        /// <summary>
        /// Resolves the column's foreign key statement name to that statement's table name. When no
        /// statement has that name, the statement name itself is used as the table name.
        /// </summary>
        internal static void SetForeignKeyTableNameForColumn(DBOptionsColumn column, DBOptionsSchema schema)
        {
            DBOptionsStatement foreignKeyStatement = GetStatementWithName(schema, column.mForeignKeyStatementName);
            if (foreignKeyStatement != null)
            {
                column.ForeignKeyTableName = foreignKeyStatement.TableName;
            }
            else
            {
                column.ForeignKeyTableName = column.mForeignKeyStatementName;
            }
        }

        /// <summary>
        /// Returns the first statement whose mName equals the given name (ordinal, case-sensitive
        /// string equality), or null when none does.
        /// </summary>
        internal static DBOptionsStatement GetStatementWithName(DBOptionsSchema schema, string statementName)
        {
            DBOptionsStatement matchingStatement = null;
            foreach (DBOptionsStatement statement in schema)
            {
                if (statementName.Equals(statement.mName))
                {
                    matchingStatement = statement;
                    break;
                }
            }
            return matchingStatement;
        }
        #endregion

        #region Private Methods - Schema Building and Related Items
        /// <summary>
        /// Emits one DROP PROCEDURE per procedure statement, in schema order, duplicates included.
        /// The second and later uses of a name are appended to the passed warning list as
        /// drop-procedure conflicts.
        /// </summary>
        internal static string BuildDropProcedureSQLForSchema(Engine engine, DBOptionsSchema schema, DBMSTypes dbmsType, ref List<string> conflictsWarningMessageList)
        {
            string strBuildSQL = "";
            int countOfStatements = schema.Count;
            if (countOfStatements > 0)
            {
                List<string> procedureNameList = new List<string>();
                List<DBOptionsStatement> sampleDuplicateStatements = new List<DBOptionsStatement>();

                string delimiterString = GetCommandDelimiterForDBMSType(dbmsType);

                //Iterate over each statement in the schema
                foreach (DBOptionsStatement statement in schema)
                {
                    if (statement.mStatementType == StatementTypeProcedure)
                    {
                        string procedureName = GetStoredProcNameFromStatement(statement);
                        string encapsulatedProcedureName = EncapsulateNameToAllowSpaces(procedureName, dbmsType);
                        strBuildSQL += SQLDropProcedure + encapsulatedProcedureName + Environment.NewLine + delimiterString + Environment.NewLine;
                        if (procedureNameList.Contains(procedureName))
                        {
                            sampleDuplicateStatements.Add(statement);
                        }
                        else
                        {
                            procedureNameList.Add(procedureName);
                        }
                    }//(statement.mStatementType == StatementTypeProcedure)
                }//foreach (DBOptionsStatement statement in schema)
                if (sampleDuplicateStatements.Count > 0)
                {
                    conflictsWarningMessageList = PopulateConflictsWarningMessageList(engine, sampleDuplicateStatements, conflictsWarningMessageList, ConflictTypes.ConflictTypes_MultipleDropProcedure, dbmsType);
                }
            }//if (countOfStatements > 0)
            return strBuildSQL;
        }

        /// <summary>
        /// Visits statements from last to first, so the DROP TABLE commands come out in reverse
        /// schema order; every statement counts, whatever its type. When a table name repeats, the
        /// ref list is replaced by a new list holding only these warnings; otherwise it is left as
        /// passed.
        /// </summary>
        internal static string BuildDropTableSQLForSchema(Engine engine, DBOptionsSchema schema, DBMSTypes dbmsType, ref List<string> conflictsWarningMessageList)
        {
            string strBuildSQL = "";
            int countOfStatements = schema.Count;
            if (countOfStatements > 0)
            {
                List<string> tableNameList = new List<string>();
                List<DBOptionsStatement> sampleDuplicateStatements = new List<DBOptionsStatement>();

                string delimiterString = GetCommandDelimiterForDBMSType(dbmsType);

                //Iterate over each statement in the schema
                for (int statementIndex = countOfStatements - 1; statementIndex >= 0; --statementIndex)
                {
                    string strTableName = schema.Item(statementIndex).TableName;
                    string encapsulatedTableName = EncapsulateNameToAllowSpaces(strTableName, dbmsType);
                    strBuildSQL += SQLDropTable + encapsulatedTableName + Environment.NewLine + delimiterString + Environment.NewLine;
                    if (tableNameList.Contains(strTableName))
                    {
                        sampleDuplicateStatements.Add(schema.Item(statementIndex));
                    }
                    else
                    {
                        tableNameList.Add(strTableName);
                    }
                }//for (int statementIndex = countOfStatements - 1; statementIndex >= 0; --statementIndex)

                if (sampleDuplicateStatements.Count > 0)
                {
                    conflictsWarningMessageList = PopulateConflictsWarningMessageList(engine, sampleDuplicateStatements, null, ConflictTypes.ConflictTypes_MultipleDropTable, dbmsType);
                }
            }//if (countOfStatements > 0)
            return strBuildSQL;
        }

        /// <summary>
        /// Same pattern as the drop builder, emitting DELETE FROM in reverse schema order and
        /// reporting repeated table names as clear-table conflicts.
        /// </summary>
        internal static string BuildClearTableSQLForSchema(Engine engine, DBOptionsSchema schema, DBMSTypes dbmsType, ref List<string> conflictsWarningMessageList)
        {
            string strBuildSQL = "";
            int countOfStatements = schema.Count;
            if (countOfStatements > 0)
            {
                List<string> tableNameList = new List<string>();
                List<DBOptionsStatement> sampleDuplicateStatements = new List<DBOptionsStatement>();

                string delimiterString = GetCommandDelimiterForDBMSType(dbmsType);

                //Iterate over each statement in the schema
                for (int statementIndex = countOfStatements - 1; statementIndex >= 0; --statementIndex)
                {
                    string strTableName = schema.Item(statementIndex).TableName;
                    string encapsulatedTableName = EncapsulateNameToAllowSpaces(strTableName, dbmsType);
                    strBuildSQL += SQLDeleteFrom + encapsulatedTableName + Environment.NewLine + delimiterString + Environment.NewLine;
                    if (tableNameList.Contains(strTableName))
                    {
                        sampleDuplicateStatements.Add(schema.Item(statementIndex));
                    }
                    else
                    {
                        tableNameList.Add(strTableName);
                    }
                }//for (int statementIndex = countOfStatements - 1; statementIndex >= 0; --statementIndex)

                if (sampleDuplicateStatements.Count > 0)
                {
                    conflictsWarningMessageList = PopulateConflictsWarningMessageList(engine, sampleDuplicateStatements, null, ConflictTypes.ConflictTypes_MultipleClearTable, dbmsType);
                }
            }//if (countOfStatements > 0)
            return strBuildSQL;
        }

        /// <summary>
        /// Reads the procedure name from the statement text after it is passed through
        /// DBConnectionStringUtility.TrimDoubleQuotes and trimmed. When the text is empty or yields
        /// no name, "Insert" plus the statement name without underscores is used.
        /// </summary>
        internal static string GetStoredProcNameFromStatement(DBOptionsStatement statement)
        {
            string name = null;

            if (!String.IsNullOrEmpty(statement.mStatementText))
            {
                name = GetNamePartOfStatementText(DBConnectionStringUtility.TrimDoubleQuotes(statement.mStatementText).Trim(), 0);
            }
            if (String.IsNullOrEmpty(name))
            {
                name = DefaultProcedureNamePrefix + statement.mName.Replace("_", "");
            }
            return name;
        }

        /// <summary>
        /// Reads the leading name of a statement: up to ']' after '[', up to the next '`' after
        /// '`', up to a backslash-quote pair after a backslash-quote, otherwise up to the first '('
        /// or else the first space. Example: "InsertResult (a)" finds '(' at 13 and returns
        /// "InsertResult". startIndex is reused as an offset into the trimmed remainder, not the
        /// original text.
        /// </summary>
        internal static string GetNamePartOfStatementText(string statementText, int startIndex)
        {
            string name = "";
            string partAfterStart = statementText.Substring(startIndex).Trim();


            int end = -1;
            switch (partAfterStart[0])  // character at first character position in part after start string
            {
                case EncapsulateAcessSQLServerStart:
                    startIndex = EncapsulateAcessSQLServerStart.ToString().Length;
                    end = partAfterStart.IndexOf(EncapsulateAcessSQLServerEnd, startIndex);
                    break;
                case EncapsulateMySQL:
                    startIndex = EncapsulateMySQL.ToString().Length;
                    end = partAfterStart.IndexOf(EncapsulateMySQL, startIndex);
                    break;
                case EncapsulateEscapeCharacter:
                    // A backslash not followed by a double quote leaves end at -1 and startIndex
                    // unchanged, so with startIndex 0 the whole remaining text becomes the name.
                    if (partAfterStart[1].Equals(EncapsulateOracleSybase))
                    {
                        startIndex = EncapsulateEscapeCharacter.ToString().Length + EncapsulateOracleSybase.ToString().Length;
                        string endEscapeSymbol = (new string(EncapsulateEscapeCharacter, 1) + EncapsulateOracleSybase);
                        end = partAfterStart.IndexOf(endEscapeSymbol, startIndex, StringComparison.Ordinal);
                    }
                    break;
                default:
                    startIndex = 0;
                    end = partAfterStart.IndexOf('(', startIndex);
                    if (end == -1)
                        end = partAfterStart.IndexOf(' ', startIndex);
                    break;
            }
            // A missing closing mark takes the rest of the text, e.g. "[My Proc" gives "My Proc".
            if (end == -1)
            {
                end = partAfterStart.Length;
            }
            // Guards empty names: "[]" gives end equal to startIndex and returns "".
            if (end > startIndex)
            {
                name = partAfterStart.Substring(startIndex, end - startIndex).Trim();
            }

            return name;
        }

        internal static string BuildStoredProcSQLStatementInternal(Engine engine, DBOptionsStatement statement, Recordset rsTypes, DBMSTypes dbmsType, string parameterPrefix, string openToken, string closeToken, string beginToken, string endToken)
        {
            string statementParameters = null;
            string insertColumns = null;
            string insertParameters = null;

            bool firstColumn = true;

            //For each column in the statement, we should build out a stored procedure parameter.
            //We should also build out two lists.  The names, and the parameters.
            int statementCount = statement.Count;
            for (int statementCountIndex = 0; statementCountIndex < statementCount; ++statementCountIndex)
            {
                DBOptionsColumn statementItem = statement.Item(statementCountIndex);

                // Separators go before every column but the first, so no list ends in a comma; the
                // lists start null, and concatenation treats null as empty.
                if (!firstColumn)
                {
                    statementParameters += "," + Environment.NewLine;
                    insertColumns += ",";
                    insertParameters += "," + Environment.NewLine;
                }
                else
                {
                    firstColumn = false;
                }
                // The prefix is added before quoting, so a column "Step Id" becomes the single
                // quoted name "[@pStep Id]" on SQL Server.
                string encapsulatedParameterName = EncapsulateNameToAllowSpaces(parameterPrefix + statementItem.mName, dbmsType);
                statementParameters += encapsulatedParameterName + " ";
                // isParam true keeps Oracle parameter types without a size.
                statementParameters += BuildColumnDataTypeSQL(engine, statementItem, rsTypes, dbmsType, true);

                insertColumns += EncapsulateNameToAllowSpaces(statementItem.mName, dbmsType);
                insertParameters += encapsulatedParameterName;
            }//for (int statementCountIndex = 0; statementCountIndex < statementCount; ++statementCountIndex)

            string storedProcName = GetStoredProcNameFromStatement(statement);

            string sqlStatement = SQLCreateProcedure + EncapsulateNameToAllowSpaces(storedProcName, dbmsType) + openToken + Environment.NewLine +
                statementParameters + closeToken + Environment.NewLine +
                beginToken +
                "INSERT INTO " + EncapsulateNameToAllowSpaces(statement.TableName, dbmsType) + " ( " + insertColumns + ")" + Environment.NewLine +
                SQLValues + Environment.NewLine +
                insertParameters + ")" + endToken;

            return sqlStatement;
        }
        /// <summary>
        /// Builds a partial SQL string. <br />
        /// The block of <c> CREATE PROEDURE </c> is the SQL sample. 
        /// </summary>
        internal static string BuildStoredProcSQLStatement(Engine engine, DBOptionsStatement statement, Recordset rs, DBMSTypes dbmsType)
        {
            string sqlStatement = "";
            // Only procedure statements on Oracle or SQL Server produce text; everything else
            // returns an empty string, which BuildSQLFile tests with IsNullOrEmpty.
            if (statement.mStatementType == StatementTypeProcedure)
            {
                if (dbmsType == DBMSTypes.DBMSTypes_Oracle || dbmsType == DBMSTypes.DBMSTypes_SQLServer)
                {
                    string parameterPrefix = null;
                    string openToken = null;
                    string closeToken = null;
                    string beginToken = null;
                    string endToken = null;

                    if (dbmsType == DBMSTypes.DBMSTypes_Oracle)
                    {
                        // Oracle form: "(" after the name, " ) AS" after the parameters, and a
                        // BEGIN ... ; END; body around the INSERT.
                        parameterPrefix = "p";
                        openToken = " (";
                        closeToken = " ) AS";
                        beginToken = "BEGIN" + Environment.NewLine;
                        endToken = (";" + Environment.NewLine + "END;");
                    }
                    else
                    {
                        parameterPrefix = "@p";
                        openToken = "";
                        closeToken = Environment.NewLine + "AS";
                        beginToken = "";
                        endToken = "";
                    }

                    sqlStatement = BuildStoredProcSQLStatementInternal(engine, statement, rs, dbmsType, parameterPrefix, openToken, closeToken, beginToken, endToken);

                }
            }
            return sqlStatement;
        }

        internal static string BuildStoredProcSQLStatementEx(Engine engine, DBOptionsStatement statement, Connection connection, DBMSTypes DBMSType)
        {
            string strStorePorcSQLStatement;

            // The provider type recordset opened here is closed once the statement is built.
            Recordset rsTypes = connection.OpenSchema(SchemaEnum.adSchemaProviderTypes);
            // BuildSQLFile calls this once per statement, so each call opens and closes a separate
            // provider-types recordset.
            strStorePorcSQLStatement = BuildStoredProcSQLStatement(engine, statement, rsTypes, DBMSType);
            rsTypes.Close();
            rsTypes = null;
            return strStorePorcSQLStatement;
        }

        //lookup the name of the primary key column in the given statement
        internal static string GetPrimaryKeyColumnName(DBOptionsSchema schema, string Name)
        {
            string strPrimaryKeyColumnName = "";
            foreach (DBOptionsStatement statement in schema)
            {
                // Every statement with this name is searched and the last match wins. Within a
                // statement, the first key column is used. An empty string
                // is returned when none is found.
                if (Name.Equals(statement.mName))
                {
                    int countOfColumns = statement.Count;
                    for (int columnIndex = 0; columnIndex < countOfColumns; columnIndex++)
                    {
                        DBOptionsColumn column = statement.Item(columnIndex);
                        if ((int)DBOptions.DBOptionsPrimaryKeyTypes.DBOptionsPrimaryKeyType_NotKey != column.mPrimaryKeyType)
                        {
                            strPrimaryKeyColumnName = column.mName;
                            break;// break out of for - we found the the column so there is no sense looking farther
                        }
                    }//for (countOfColumns 
                }
            }
            return strPrimaryKeyColumnName;
        }

        /// <summary>
        /// Opens a client-side cursor connection. On a COMException it shows the reason, error
        /// code, connection string and, on 64-bit engines, extra text. The object from the
        /// constructor is still returned unopened, which is why BuildSQLFile checks its State as
        /// well as null.
        /// </summary>
        internal static Connection OpenConnection(Engine engine, string connectionString)
        {
            Connection conn = null;

            try
            {
                conn = new Connection();
                conn.CursorLocation = CursorLocationEnum.adUseClient;
                conn.Open(connectionString);
            }
            catch (COMException genericException)
            {
                object pResource = null;
                //resource file.  
                string strMessage = engine.GetResourceString("DATABASEOPTIONS", "CONNECTION_ERROR", "Error connecting to Data Source reason: ", out pResource);
                strMessage += "\n" + genericException.Message + "(" + genericException.ErrorCode + ")\n";
                strMessage += "\nConnectionString:\n" + connectionString;
                if (engine.Is64Bit)
                {
                    strMessage += DBOptionsUtility.AddErrorInformationFor64bitAccess(engine, genericException.Message, connectionString);
                }
                DBOptionsUtility.ShowErrorMessageBox(engine, strMessage, null, MessageBoxIcon.Error);
            }
            return conn;
        }
        #endregion


        #region Public Accessor Methods - Schema Building and Related Items
        internal static void GenerateSQLCommands(Engine engine, Connection connection, string connectionString, DBOptionsSchema schema, DBMSTypes dbmsType, List<DBValidationError> errors, int selectedIndex)
        {
            // The wait cursor is restored in the finally block whether generation succeeds or
            // throws.
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                string genSQL = null;
                string strNoItems = null;
                object pResource = null;
                List<String> conflictsWarningMessageList = new List<string>();

                // An index outside the three cases leaves genSQL null and takes the no-items
                // branch.
                switch (selectedIndex)
                {
                    case (int)SQLCommandTypes.SQLCommandTypes_AddMissing:
                        //add missing tables/procs
                        genSQL = GenerateMissingItemSQL(engine, connection, schema, dbmsType, errors, conflictsWarningMessageList);
                        if (string.IsNullOrEmpty(genSQL))
                        {
                            strNoItems = engine.GetResourceString("DATABASEOPTIONS", "NO_MISSING_ITEMS", "There are no errors that indicate a missing table or column", out pResource);
                        }
                        break;
                    case (int)SQLCommandTypes.SQLCommandTypes_DropTablesAndOrProcedures:
                        // Table drops run first on the still-empty list, so the list replacement
                        // in BuildDropTableSQLForSchema loses nothing before the procedure drops
                        // append to it.
                        genSQL = BuildDropTableSQLForSchema(engine, schema, dbmsType, ref conflictsWarningMessageList); //drop tables
                        genSQL += BuildDropProcedureSQLForSchema(engine, schema, dbmsType, ref conflictsWarningMessageList);//drop procs
                        if (string.IsNullOrEmpty(genSQL))
                        {
                            strNoItems = engine.GetResourceString("DATABASEOPTIONS", "NO_STATEMENTS_DEFINED", "No Statements defined for schema.", out pResource);
                        }
                        break;
                    case (int)SQLCommandTypes.SQLCommandTypes_ClearTables:
                        genSQL = BuildClearTableSQLForSchema(engine, schema, dbmsType, ref conflictsWarningMessageList); //clear tables
                        if (string.IsNullOrEmpty(genSQL))
                        {
                            strNoItems = engine.GetResourceString("DATABASEOPTIONS", "NO_STATEMENTS_DEFINED", "No Statements defined for schema.", out pResource);
                        }
                        break;
                }
                if (!string.IsNullOrEmpty(genSQL))
                {
                    // The warning header goes in front of the SQL, which is handed to the viewer
                    // as text with an empty file path.
                    genSQL = GetConflictsWarningMessage(engine, conflictsWarningMessageList, dbmsType) + genSQL;
                    DBOptionsUtility.InvokeDatabaseViewer(engine, connectionString, GetDBMSTypeString(dbmsType, engine), "", genSQL);
                }
                else
                {
                    DBOptionsUtility.ShowErrorMessageBox(engine, strNoItems, null, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                DBOptionsUtility.ShowErrorMessageBox(engine, ex.Message);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Makes one pass over the validation errors. Missing columns become ALTER TABLE text at
        /// once, while missing tables and procedures are collected. The output is therefore every
        /// ALTER, then every CREATE TABLE, then every CREATE PROCEDURE. The list is not passed by
        /// ref, but PopulateConflictsWarningMessageList adds to and returns the same non-null list,
        /// so the caller sees the warnings.
        /// </summary>
        private static string GenerateMissingItemSQL(Engine engine, Connection connection, DBOptionsSchema schema, DBMSTypes dbmsType, List<DBValidationError> errors, List<string> conflictsWarningMessageList)
        {
            string strGenSQL = null;
            Recordset rsTypes = null;
            DBValidationError error = null;
            DBOptionsStatement statement = null;

            int countOfErrors = errors.Count;
            bool foundDuplicateTable = false;
            string delimiterString = GetCommandDelimiterForDBMSType(dbmsType);
            List<DBOptionsStatement> missingTableStatementsList = new List<DBOptionsStatement>();
            List<DBOptionsStatement> missingProcStatementsList = new List<DBOptionsStatement>();
            List<string> procedureNameList = new List<string>();
            List<DBOptionsStatement> sampleDuplicateProcedures = new List<DBOptionsStatement>();

            // This recordset serves the ALTER and procedure builders; BuildTableSQLStatement opens
            // its own.
            rsTypes = connection.OpenSchema(SchemaEnum.adSchemaProviderTypes);

            for (int errorIndex = 0; errorIndex < countOfErrors; errorIndex++)
            {
                error = errors[errorIndex];
                switch (error.ErrorType)
                {
                    case DBValidationError.DBValidationErrorType.DBValidationErrorType_MissingColumn:
                        strGenSQL += GetAlterTableQuery(engine, dbmsType, rsTypes, error);
                        break;
                    case DBValidationError.DBValidationErrorType.DBValidationErrorType_MissingTable:
                        statement = error.RelatedObject as DBOptionsStatement;
                        missingTableStatementsList.Add(statement);

                        // The duplicate-table message box is shown at most once per call, at the
                        // first missing-table error that has a later error with the same
                        // ObjectName.
                        if (!foundDuplicateTable)
                        {
                            for (int errorCount = errorIndex + 1; errorCount < countOfErrors; errorCount++)
                            {
                                DBValidationError duplicateError = errors[errorCount];
                                if (duplicateError.ObjectName == error.ObjectName && duplicateError.ErrorType == DBValidationError.DBValidationErrorType.DBValidationErrorType_MissingTable)
                                {
                                    foundDuplicateTable = true;
                                    object pResource = null;
                                    string strMessage = engine.GetResourceString("DATABASEOPTIONS", "MULTIPLE_TABLES_DEFINED", "There is more than one statement logging to the same table. You should re-validate the schema after you execute the generated SQL statement.", out pResource);
                                    DBOptionsUtility.ShowErrorMessageBox(engine, strMessage, null, MessageBoxIcon.Warning);
                                    break;
                                }
                            }//for (int errorCount = errorIndex + 1; errorCount < countOfErrors; errorCount++)
                        }//if (!foundDuplicateTable)
                        break;
                    case DBValidationError.DBValidationErrorType.DBValidationErrorType_MissingProcedure:
                        // Missing procedures are collected only for Oracle and SQL Server, the two
                        // DBMSs with procedure templates in BuildStoredProcSQLStatement.
                        if (dbmsType == DBMSTypes.DBMSTypes_Oracle || dbmsType == DBMSTypes.DBMSTypes_SQLServer)
                        {
                            statement = error.RelatedObject as DBOptionsStatement;
                            missingProcStatementsList.Add(statement);
                        }//if (dbmsType == DBMSTypes::DBMSTypes_Oracle || dbmsType == DBMSTypes::DBMSTypes_SQLServer)
                        break;
                    default:
                        //Do Nothing
                        break;
                }//switch
            }//for (int errorIndex = 0; errorIndex < countOfErrors; errorIndex++)

            //Uniquify table statements and build sql commands
            if (missingTableStatementsList.Count > 0)
            {
                // Missing-table statements go through UniquifyStatements; its
                // SampleDuplicateStatements feed the create-table warnings, and enumerating it
                // gives the statements to create.
                UniquifyStatements uniquifyStatements = new UniquifyStatements(engine, schema, missingTableStatementsList);
                conflictsWarningMessageList = PopulateConflictsWarningMessageList(engine, uniquifyStatements.SampleDuplicateStatements, conflictsWarningMessageList, ConflictTypes.ConflictTypes_MultipleCreateTable, dbmsType);
                foreach (DBOptionsStatement statementToUse in uniquifyStatements)
                {
                    strGenSQL += BuildTableSQLStatement(engine, schema, statementToUse, connection, dbmsType);
                    strGenSQL += Environment.NewLine + delimiterString + Environment.NewLine;
                }
            }//if (missingTableStatementsList.Count > 0)
            if (missingProcStatementsList.Count > 0)
            {
                // Every collected procedure emits a CREATE PROCEDURE, repeats included; later uses
                // of a name are only reported as conflicts.
                foreach (DBOptionsStatement procedure in missingProcStatementsList)
                {
                    strGenSQL += BuildStoredProcSQLStatement(engine, procedure, rsTypes, dbmsType);
                    strGenSQL += Environment.NewLine + delimiterString + Environment.NewLine;
                    string procedureName = GetStoredProcNameFromStatement(procedure);
                    if (!procedureNameList.Contains(procedureName))
                    {
                        procedureNameList.Add(procedureName);
                    }
                    else
                    {
                        sampleDuplicateProcedures.Add(procedure);
                    }
                }
                if (sampleDuplicateProcedures.Count > 0)
                {
                    conflictsWarningMessageList = PopulateConflictsWarningMessageList(engine, sampleDuplicateProcedures, conflictsWarningMessageList, ConflictTypes.ConflictTypes_MultipleCreateProcedure, dbmsType);
                }
            }//if (missingProcStatementsList.Count > 0)
            rsTypes.Close();

            rsTypes = null;

            return strGenSQL;
        }

        /// <summary>
        /// Builds one ALTER TABLE for a missing column, where ObjectParentName is the table and
        /// ObjectName the column. Unknown, Access and MySQL use "ADD COLUMN", SQL Server and Sybase
        /// "ADD", and Oracle "ADD ( ... )"; each statement is followed by the delimiter line.
        /// </summary>
        private static string GetAlterTableQuery(Engine engine, DBMSTypes dbmsType, Recordset rs, DBValidationError error)
        {
            string query = "";

            string delimiterString = GetCommandDelimiterForDBMSType(dbmsType);

            switch (dbmsType)
            {
                case DBMSTypes.DBMSTypes_Unknown:
                case DBMSTypes.DBMSTypes_Access:
                case DBMSTypes.DBMSTypes_MySQL:
                    query += "ALTER TABLE " + EncapsulateNameToAllowSpaces(error.ObjectParentName, dbmsType) + " ADD COLUMN " + EncapsulateNameToAllowSpaces(error.ObjectName, dbmsType) + " " + BuildColumnDefSQL(engine, error.RelatedObject as DBOptionsColumn, error.ObjectParentName, rs, dbmsType) + Environment.NewLine + delimiterString + Environment.NewLine;

                    break;
                case DBMSTypes.DBMSTypes_SQLServer:
                case DBMSTypes.DBMSTypes_Sybase:
                    query += "ALTER TABLE " + EncapsulateNameToAllowSpaces(error.ObjectParentName, dbmsType) + " ADD " + EncapsulateNameToAllowSpaces(error.ObjectName, dbmsType) + " " + BuildColumnDefSQL(engine, error.RelatedObject as DBOptionsColumn, error.ObjectParentName, rs, dbmsType) + Environment.NewLine + delimiterString + Environment.NewLine;
                    break;
                case DBMSTypes.DBMSTypes_Oracle:
                    query += "ALTER TABLE " + EncapsulateNameToAllowSpaces(error.ObjectParentName, dbmsType) + " ADD (" + EncapsulateNameToAllowSpaces(error.ObjectName, dbmsType) + " " + BuildColumnDefSQL(engine, error.RelatedObject as DBOptionsColumn, error.ObjectParentName, rs, dbmsType) + ")" + Environment.NewLine + delimiterString + Environment.NewLine;
                    break;
                default:
                    //Do Nothing
                    break;
            }
            return query;
        }

        /// <summary>
        /// Writes the complete schema script to a file the user picks. dbmsType arrives as a
        /// display name and is converted with GetDBMSType. Each statement from UniquifyStatements
        /// contributes a delimiter and its CREATE TABLE, plus a delimiter and CREATE PROCEDURE when
        /// one is produced. Warnings go in front and a final delimiter at the end.
        /// </summary>
        internal static void BuildSQLFile(Engine engine, DBOptionsSchema schema, string connectionString, string dbmsType)
        {
            if (schema.Count > 0)
            {
                object pResource = null;
                string[] tabFilenames = null;
                string[] fileNames = null;
                string strLabel = engine.GetResourceString("DATABASEOPTIONS", "SAVE_SQL_FILE", "Save SQL File", out pResource);
                string strButtonLabel = engine.GetResourceString("DATABASEOPTIONS", "OK", "Ok", out pResource);
                string sqlFiles = engine.GetResourceString("DATABASEOPTIONS", "SQL_FILES", "SQL Files", out pResource);
                object filterIndex = Type.Missing;
                object directoryHistoryList = Type.Missing;

                // Continues only when the dialog returns true with a selection, and only the first
                // selected file name is used.
                if (engine.DisplayFileDialog(strLabel, strButtonLabel, "", out tabFilenames, out fileNames, 0x000004C3, SQLFileExtension, 6, sqlFiles + "|*." + SQLFileExtension + "||", Type.Missing, ref filterIndex, ref directoryHistoryList) && tabFilenames != null)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    // The converted connection string is used both to open the connection and
                    // later to start the viewer.
                    connectionString = DBConnectionStringUtility.UnescapeString(connectionString, true);

                    Connection activeConnection = OpenConnection(engine, connectionString);

                    // Open failures were already reported by OpenConnection, so nothing further is
                    // shown here.
                    if (activeConnection != null && activeConnection.State != (int)ObjectStateEnum.adStateClosed)
                    {
                        try
                        {
                            DBMSTypes type1 = GetDBMSType(dbmsType);
                            string delimiterString = GetCommandDelimiterForDBMSType(type1);
                            UniquifyStatements uniquifyStatements = new UniquifyStatements(engine, schema, null);
                            // Create-table conflicts start a new list; procedure conflicts found
                            // in the loop are appended after them.
                            List<String> conflictsWarningMessageList = PopulateConflictsWarningMessageList(engine, uniquifyStatements.SampleDuplicateStatements, null, ConflictTypes.ConflictTypes_MultipleCreateTable, type1);

                            List<String> procedureNameList = new List<string>();
                            List<DBOptionsStatement> sampleDuplicateProcedures = new List<DBOptionsStatement>();

                            string fileContents = "";

                            foreach (DBOptionsStatement statement in uniquifyStatements)
                            {
                                //Append the command delimiter...
                                fileContents += delimiterString + Environment.NewLine;
                                //Then the Create Table SQL
                                fileContents += BuildTableSQLStatement(engine, schema, statement, activeConnection, GetDBMSType(dbmsType));

                                //Next do the Create Proc sql...
                                string storeProcSQLStatement = BuildStoredProcSQLStatementEx(engine, statement, activeConnection, GetDBMSType(dbmsType));
                                if (!string.IsNullOrEmpty(storeProcSQLStatement))
                                {
                                    fileContents += Environment.NewLine + delimiterString + Environment.NewLine + storeProcSQLStatement;
                                    string procedureName = GetStoredProcNameFromStatement(statement);
                                    if (!procedureNameList.Contains(procedureName))
                                    {
                                        procedureNameList.Add(procedureName);
                                    }
                                    else
                                    {
                                        sampleDuplicateProcedures.Add(statement);
                                    }
                                }
                                fileContents += Environment.NewLine;
                            }

                            if (sampleDuplicateProcedures.Count > 0)
                            {
                                conflictsWarningMessageList = PopulateConflictsWarningMessageList(engine, sampleDuplicateProcedures, conflictsWarningMessageList, ConflictTypes.ConflictTypes_MultipleCreateProcedure, type1);
                            }

                            fileContents = GetConflictsWarningMessage(engine, conflictsWarningMessageList, type1) + fileContents;
                            fileContents += delimiterString + Environment.NewLine;

                            //Write the file.
                            using (StreamWriter writer = new StreamWriter(tabFilenames[0]))
                            {
                                writer.WriteLine(fileContents);
                            }
                            // Unlike GenerateSQLCommands, the viewer gets the file path and an
                            // empty SQL text.
                            DBOptionsUtility.InvokeDatabaseViewer(engine, connectionString, dbmsType, tabFilenames[0], "");
                        }
                        catch (Exception ex)
                        {
                            DBOptionsUtility.ShowErrorMessageBox(engine, ex.Message);
                        }
                        finally
                        {
                            // The connection is closed whether writing succeeded or an exception
                            // was shown.
                            if (activeConnection != null && activeConnection.State != (int)ObjectStateEnum.adStateClosed)
                            {
                                activeConnection.Close();
                            }
                        }
                    }
                }
            }
            else
            {
                object pResource = null;
                string message = engine.GetResourceString("DATABASEOPTIONS", "NO_STATEMENTS_DEFINED", "No Statements defined for schema", out pResource);
                DBOptionsUtility.ShowErrorMessageBox(engine, message);
            }
        }
        /// <summary>
        /// Appends one numbered comment line per duplicate statement, creating the list when null.
        /// Each entry is a newline, the comment marker, a number equal to the list count plus one,
        /// and the localized text formatted with the table or procedure name. Numbering continues
        /// across calls sharing a list, e.g. on MySQL a third entry reads "# 3. ...".
        /// </summary>
        internal static List<string> PopulateConflictsWarningMessageList(Engine engine, List<DBOptionsStatement> sampleDuplicateStatementList, List<String> conflictsWarningMessageList, ConflictTypes conflictType, DBMSTypes dbmsType)
        {
            if (conflictsWarningMessageList == null)
            {
                conflictsWarningMessageList = new List<string>();
            }
            // Defaults to the create-table key so a conflict type outside the switch still gets a
            // message.
            string messageToOutput = MultipleCreateTableSQLCommandsExist;
            switch (conflictType)
            {
                case ConflictTypes.ConflictTypes_MultipleCreateTable:
                    messageToOutput = MultipleCreateTableSQLCommandsExist;
                    break;
                case ConflictTypes.ConflictTypes_MultipleCreateProcedure:
                    messageToOutput = MultipleCreateProcedureSQLCommandsExist;
                    break;
                case ConflictTypes.ConflictTypes_MultipleClearTable:
                    messageToOutput = MultipleClearTableSQLCommandsExist;
                    break;
                case ConflictTypes.ConflictTypes_MultipleDropTable:
                    messageToOutput = MultipleDropTableSQLCommandsExist;
                    break;
                case ConflictTypes.ConflictTypes_MultipleDropProcedure:
                    messageToOutput = MultipleDropProcedureSQLCommandsExist;
                    break;
                default:
                    break;
            }
            foreach (DBOptionsStatement statement in sampleDuplicateStatementList)
            {
                string partOfStringToOutput = statement.TableName;
                switch (conflictType)
                {
                    case ConflictTypes.ConflictTypes_MultipleCreateTable:
                    case ConflictTypes.ConflictTypes_MultipleClearTable:
                    case ConflictTypes.ConflictTypes_MultipleDropTable:
                        partOfStringToOutput = statement.TableName;
                        break;
                    case ConflictTypes.ConflictTypes_MultipleCreateProcedure:
                    case ConflictTypes.ConflictTypes_MultipleDropProcedure:
                        partOfStringToOutput = GetStoredProcNameFromStatement(statement);
                        break;
                    default:
                        break;
                }
                object pResource = null;
                // The key doubles as fallback text; without a {0} placeholder, String.Format
                // returns that text unchanged and the name is dropped.
                string warning = engine.GetResourceString("DATABASEOPTIONS", messageToOutput, messageToOutput, out pResource);
                warning = String.Format(warning, partOfStringToOutput);
                warning = Environment.NewLine + GetCommentStringForDBMSType(dbmsType) + " " + (conflictsWarningMessageList.Count + 1) + ". " + warning;
                conflictsWarningMessageList.Add(warning);
            }
            return conflictsWarningMessageList;
        }

        /// <summary>
        /// Builds the header: comment marker plus the with- or without-conflicts text, a newline,
        /// the joined warnings and a blank line. Each warning entry begins with its own newline and
        /// marker, so all of them stay commented out in the script.
        /// </summary>
        internal static string GetConflictsWarningMessage(Engine engine, List<String> conflictsWarningMessageList, DBMSTypes dbmsType)
        {
            string messageString = "";
            string messageToOutput = WarningWithConflicts;
            if (conflictsWarningMessageList.Count == 0)
            {
                messageToOutput = WarningWithoutConflicts;
            }
            else
            {
                messageString = GetCombinedStringFromList(conflictsWarningMessageList) + Environment.NewLine;
            }
            object pResource = null;
            messageString = GetCommentStringForDBMSType(dbmsType) + " " + engine.GetResourceString("DATABASEOPTIONS", messageToOutput, messageToOutput, out pResource) + Environment.NewLine + messageString + Environment.NewLine;
            return messageString;
        }
        /// <summary>
        /// Plain concatenation with no separator, since each entry carries its own leading newline;
        /// an empty list gives "".
        /// </summary>
        internal static string GetCombinedStringFromList(List<string> stringList)
        {
            string duplicateStatementString = "";
            foreach (string partOfComboStatementString in stringList)
            {
                duplicateStatementString += partOfComboStatementString;
            }
            return duplicateStatementString;
        }
        #endregion
    }
}
