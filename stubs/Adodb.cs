// Replacement for ADO (ADODB), a Windows COM library: the members src/ calls, doing the work through
// MySqlConnector against MySQL or MariaDB. Schema recordsets come from information_schema and from the
// provider's data types, under ADO's column names and DataTypeEnum codes.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace ADODB
{
    public enum DataTypeEnum
    {
        adEmpty = 0, adSmallInt = 2, adInteger = 3, adSingle = 4, adDouble = 5, adCurrency = 6, adDate = 7, adBSTR = 8,
        adIDispatch = 9, adError = 10, adBoolean = 11, adVariant = 12, adIUnknown = 13, adDecimal = 14, adTinyInt = 16,
        adUnsignedTinyInt = 17, adUnsignedSmallInt = 18, adUnsignedInt = 19, adBigInt = 20, adUnsignedBigInt = 21,
        adFileTime = 64, adGUID = 72, adBinary = 128, adChar = 129, adWChar = 130, adNumeric = 131, adUserDefined = 132,
        adDBDate = 133, adDBTime = 134, adDBTimeStamp = 135, adChapter = 136, adPropVariant = 138, adVarNumeric = 139,
        adVarChar = 200, adLongVarChar = 201, adVarWChar = 202, adLongVarWChar = 203, adVarBinary = 204,
        adLongVarBinary = 205, adArray = 0x2000
    }

    public enum SchemaEnum { adSchemaColumns = 4, adSchemaProcedures = 16, adSchemaTables = 20, adSchemaProviderTypes = 22, adSchemaPrimaryKeys = 28 }

    public enum ObjectStateEnum { adStateClosed = 0, adStateOpen = 1 }

    public enum CursorLocationEnum { adUseServer = 2, adUseClient = 3 }

    public class Field
    {
        internal Field(object value)
        {
            Value = value ?? DBNull.Value;
        }

        public object Value { get; private set; }
    }

    public class Fields
    {
        private readonly Recordset mRecordset;

        internal Fields(Recordset recordset)
        {
            mRecordset = recordset;
        }

        /// <summary>The current row's field, or null when the recordset has no such column.</summary>
        public Field this[string name]
        {
            // A missing column gives null here, whereas ADO's Fields collection raises an error
            // for a name it does not hold.
            get { return mRecordset.Table.Columns.Contains(name) ? new Field(mRecordset.Table.Rows[mRecordset.Position][name]) : null; }
        }
    }

    public class Recordset
    {
        internal Recordset(DataTable table)
        {
            Table = table;
            State = (int)ObjectStateEnum.adStateOpen;
            Fields = new Fields(this);
        }

        internal DataTable Table { get; private set; }
        internal int Position { get; private set; }

        public Fields Fields { get; private set; }
        public int State { get; private set; }
        public bool BOF { get { return Table.Rows.Count == 0 || Position < 0; } }
        public bool EOF { get { return Position >= Table.Rows.Count; } }

        /// <summary>As in ADO, an empty recordset has no first record to move to.</summary>
        public void MoveFirst()
        {
            if (Table.Rows.Count == 0)
            {
                throw new COMException("The recordset is empty, so it has no current record.", unchecked((int)0x800A0BCD));
            }
            Position = 0;
        }

        public void MoveNext()
        {
            // Moving past the end only increments the position, whereas ADO raises an error when
            // MoveNext is called while EOF is already true.
            Position++;
        }

        public void Close()
        {
            // Only the state changes and the rows stay readable, whereas ADO does not allow
            // reading a closed recordset's fields.
            State = (int)ObjectStateEnum.adStateClosed;
        }
    }

    public class Connection
    {
        private const int ProviderError = unchecked((int)0x80004005);
        private static readonly string[] AdoOnlyKeys = { "provider", "driver", "dsn", "persist security info", "extended properties", "option", "prompt" };

        private MySqlConnection mConnection;

        /// <summary>
        /// The value is kept but nothing in this stub reads it, whereas in ADO it chooses between
        /// client-side and server-side cursors.
        /// </summary>
        public CursorLocationEnum CursorLocation { get; set; }

        public int State
        {
            get { return mConnection != null && mConnection.State == ConnectionState.Open ? (int)ObjectStateEnum.adStateOpen : (int)ObjectStateEnum.adStateClosed; }
        }

        /// <summary>Opens an ADO or ODBC style connection string, or the one in a Data Link file named by FILE NAME.</summary>
        public void Open(string connectionString)
        {
            try
            {
                mConnection = new MySqlConnection(ToMySqlConnectionString(connectionString));
                mConnection.Open();
            }
            catch (Exception e) when (e is MySqlException || e is ArgumentException || e is IOException || e is InvalidOperationException)
            {
                throw new COMException(e.Message, ProviderError);
            }
        }

        internal static string ToMySqlConnectionString(string connectionString)
        {
            DbConnectionStringBuilder adoString = new DbConnectionStringBuilder(true) { ConnectionString = connectionString };
            MySqlConnectionStringBuilder mySqlString = new MySqlConnectionStringBuilder();
            foreach (string key in adoString.Keys)
            {
                string value = Convert.ToString(adoString[key]);
                if (key.Equals("file name", StringComparison.OrdinalIgnoreCase))
                {
                    return ToMySqlConnectionString(ReadDataLinkFile(value));
                }
                if (!AdoOnlyKeys.Contains(key.ToLowerInvariant()))
                {
                    mySqlString[key] = value;
                }
            }
            return mySqlString.ConnectionString;
        }

        /// <summary>A Data Link file is UTF-16 text: an [oledb] line, a comment line, then the connection string.</summary>
        internal static string ReadDataLinkFile(string path)
        {
            return File.ReadAllLines(path, Encoding.Unicode).First(line => line.Length > 0 && !line.StartsWith("[", StringComparison.Ordinal) && !line.StartsWith(";", StringComparison.Ordinal));
        }

        public void Close()
        {
            // Before Open is called, the wrapped connection is null, so this throws
            // NullReferenceException instead of the COM error that ADO raises for closing a
            // connection that is not open.
            mConnection.Close();
        }

        /// <summary>Restrictions follow ADO's order for each schema; a null slot matches anything.</summary>
        public Recordset OpenSchema(SchemaEnum schema, object restrictions = null)
        {
            DataTable table;
            string[] restrictedColumns;
            switch (schema)
            {
                case SchemaEnum.adSchemaTables:
                    table = Query("SELECT TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME, CASE TABLE_TYPE WHEN 'BASE TABLE' THEN 'TABLE' ELSE TABLE_TYPE END AS TABLE_TYPE " +
                                  "FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE()");
                    restrictedColumns = new[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "TABLE_TYPE" };
                    break;
                case SchemaEnum.adSchemaColumns:
                    table = Query("SELECT TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME, COLUMN_NAME, DATA_TYPE, COLUMN_TYPE, CHARACTER_MAXIMUM_LENGTH " +
                                  "FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() ORDER BY TABLE_NAME, ORDINAL_POSITION");
                    ReplaceDataTypes(table, "DATA_TYPE", "COLUMN_TYPE");
                    restrictedColumns = new[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "COLUMN_NAME" };
                    break;
                case SchemaEnum.adSchemaProcedures:
                    table = Query("SELECT ROUTINE_CATALOG AS PROCEDURE_CATALOG, ROUTINE_SCHEMA AS PROCEDURE_SCHEMA, ROUTINE_NAME AS PROCEDURE_NAME, ROUTINE_TYPE AS PROCEDURE_TYPE " +
                                  "FROM information_schema.ROUTINES WHERE ROUTINE_SCHEMA = DATABASE()");
                    restrictedColumns = new[] { "PROCEDURE_CATALOG", "PROCEDURE_SCHEMA", "PROCEDURE_NAME", "PROCEDURE_TYPE" };
                    break;
                case SchemaEnum.adSchemaPrimaryKeys:
                    table = Query("SELECT TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME, COLUMN_NAME FROM information_schema.KEY_COLUMN_USAGE " +
                                  "WHERE TABLE_SCHEMA = DATABASE() AND CONSTRAINT_NAME = 'PRIMARY' ORDER BY TABLE_NAME, ORDINAL_POSITION");
                    restrictedColumns = new[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME" };
                    break;
                case SchemaEnum.adSchemaProviderTypes:
                    table = ProviderTypes();
                    // With no restricted columns, any restrictions passed for provider types are
                    // ignored, whereas ADO filters this schema by data type and best match.
                    restrictedColumns = new string[0];
                    break;
                default:
                    throw new COMException("Schema " + schema + " is not supported.", ProviderError);
            }
            object[] values = restrictions as object[] ?? new object[0];
            for (int i = 0; i < values.Length && i < restrictedColumns.Length; i++)
            {
                string column = restrictedColumns[i];
                string value = values[i] as string;
                if (value != null)
                {
                    foreach (DataRow row in table.Select().Where(r => !string.Equals(Convert.ToString(r[column]), value, StringComparison.OrdinalIgnoreCase)))
                    {
                        table.Rows.Remove(row);
                    }
                }
            }
            return new Recordset(table);
        }

        private DataTable Query(string sql)
        {
            DataTable table = new DataTable();
            using (MySqlCommand command = new MySqlCommand(sql, mConnection))
            using (MySqlDataReader reader = command.ExecuteReader())
            {
                table.Load(reader);
            }
            foreach (DataColumn column in table.Columns)
            {
                column.ReadOnly = false;
            }
            return table;
        }

        /// <summary>
        /// The provider's data types: TYPE_NAME as written in DDL, DATA_TYPE, COLUMN_SIZE (the largest
        /// length for types that take one), CREATE_PARAMS ("max length" for those) and BEST_MATCH.
        /// </summary>
        private DataTable ProviderTypes()
        {
            DataTable table = new DataTable();
            table.Columns.Add("TYPE_NAME", typeof(string));
            table.Columns.Add("DATA_TYPE", typeof(int));
            table.Columns.Add("COLUMN_SIZE", typeof(long));
            table.Columns.Add("CREATE_PARAMS", typeof(string));
            table.Columns.Add("BEST_MATCH", typeof(bool));
            foreach (DataRow type in mConnection.GetSchema("DataTypes").Rows)
            {
                string name = Convert.ToString(type["CreateFormat"]).Replace("({0},{1})", "").Replace("({0})", "");
                bool takesLength = Regex.IsMatch(Convert.ToString(type["CreateParameters"]), "size|length");
                long size = Convert.ToInt64(type["ColumnSize"]);
                if (takesLength && size == 0)
                {
                    size = name.EndsWith("CHAR", StringComparison.Ordinal) && !name.StartsWith("VAR", StringComparison.Ordinal) || name == "BINARY" ? 255 : 65535;
                }
                table.Rows.Add(name, (int)ToAdoType(Convert.ToString(type["TypeName"]).ToLowerInvariant(), name.ToLowerInvariant()), size,
                    takesLength ? "max length" : (object)DBNull.Value, type["IsBestMatch"]);
            }
            return table;
        }

        private static void ReplaceDataTypes(DataTable table, string dataTypeColumn, string fullTypeColumn)
        {
            DataColumn code = table.Columns.Add(dataTypeColumn + "_CODE", typeof(int));
            foreach (DataRow row in table.Rows)
            {
                row[code] = (int)ToAdoType(Convert.ToString(row[dataTypeColumn]).ToLowerInvariant(), Convert.ToString(row[fullTypeColumn]).ToLowerInvariant());
            }
            int ordinal = table.Columns[dataTypeColumn].Ordinal;
            table.Columns.Remove(dataTypeColumn);
            code.ColumnName = dataTypeColumn;
            code.SetOrdinal(ordinal);
        }

        /// <summary>The ADO type code of a MySQL type name, given with its full declaration for signedness.</summary>
        internal static DataTypeEnum ToAdoType(string typeName, string fullType)
        {
            bool unsigned = fullType.Contains("unsigned");
            switch (typeName.Split(' ', '(')[0])
            {
                case "bit": case "bool": case "boolean": return DataTypeEnum.adBoolean;
                case "tinyint": return unsigned ? DataTypeEnum.adUnsignedTinyInt : DataTypeEnum.adTinyInt;
                case "smallint": case "year": return unsigned ? DataTypeEnum.adUnsignedSmallInt : DataTypeEnum.adSmallInt;
                case "mediumint": case "int": case "integer": return unsigned ? DataTypeEnum.adUnsignedInt : DataTypeEnum.adInteger;
                case "bigint": return unsigned ? DataTypeEnum.adUnsignedBigInt : DataTypeEnum.adBigInt;
                case "float": return DataTypeEnum.adSingle;
                case "double": case "real": return DataTypeEnum.adDouble;
                case "decimal": case "numeric": return DataTypeEnum.adNumeric;
                case "char": return fullType.StartsWith("char(36)", StringComparison.Ordinal) ? DataTypeEnum.adGUID : DataTypeEnum.adChar;
                case "guid": case "uuid": return DataTypeEnum.adGUID;
                case "varchar": case "enum": case "set": return DataTypeEnum.adVarChar;
                case "tinytext": case "text": case "mediumtext": case "longtext": case "json": return DataTypeEnum.adLongVarChar;
                case "binary": return DataTypeEnum.adBinary;
                case "varbinary": return DataTypeEnum.adVarBinary;
                case "tinyblob": case "blob": case "mediumblob": case "longblob": return DataTypeEnum.adLongVarBinary;
                case "date": return DataTypeEnum.adDBDate;
                case "time": return DataTypeEnum.adDBTime;
                case "datetime": case "timestamp": return DataTypeEnum.adDBTimeStamp;
                default: return DataTypeEnum.adEmpty;
            }
        }
    }
}
