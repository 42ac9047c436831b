/*
 * Models one statement of a schema: its name, SQL text, type codes, cursor and lock settings, the
 * lists of types to log and expected properties, and an ordered list of DBOptionsColumn objects.
 * ReadSettings and WriteSettings map each field to one named property of a statement
 * PropertyObject and recurse into the Columns array. Clone copies every field and clones each
 * column. Equality is defined on the columns alone. TableName takes a table name from the SELECT
 * or INSERT text and falls back to the statement name.
 */
using NationalInstruments.TestStand.Interop.API;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TSDBOptions
{
    //=========================================================================
    // INFO FOR A TESTSTAND DATABASE SCHEMA STATEMENT
    //=========================================================================
    internal class DBOptionsStatement : System.Collections.IEnumerable
    {
        /// <summary>
        /// Order matters both to equality, which compares columns by position, and to the Columns
        /// array, where element j is written from position j.
        /// </summary>
        private List<DBOptionsColumn> mDbColumns;

        //---------------------------------------------------------------------
        // Read/write statement constants
        //---------------------------------------------------------------------
        private static readonly string NAME = "name";
        private static readonly string STATEMENT_TYPE = "StatementType";
        private static readonly string STATEMENT_TEXT = "StatementText";
        private static readonly string RESULT_TYPE = "ResultType";
        private static readonly string TYPES_TO_LOG = "TypesToLog";
        private static readonly string EXPECTED_PROPERTIES = "ExpectedProperties";
        private static readonly string PRECONDITION = "Precondition";
        private static readonly string CURSOR_TYPE = "CursorType";
        private static readonly string CURSOR_LOCATION = "CursorLocation";
        private static readonly string LOCK_TYPE = "LockType";
        private static readonly string TRAVERSE_OPTIONS = "TraverseOptions";
        private static readonly string COLUMNS = "Columns";

        //---------------------------------------------------------------------
        // Read/write statement variables
        //---------------------------------------------------------------------
        internal string mName;
        internal int mStatementType;
        internal string mStatementText;
        internal int mResultType;
        internal List<string> mTypesToLog;
        internal List<string> mExpectedProperties;
        internal string mPrecondition;
        internal int mCursorType;
        internal int mCursorLocation;
        internal int mLockType;
        /// <summary>
        /// Read from and written to the TraverseOptions property.
        /// </summary>
        internal int mLogOptions;

        /// <summary>
        /// Sets the cursor location, cursor type, statement type and result type from the DBOptions
        /// enumerations. The remaining ints start at 0 and the strings at null until ReadSettings
        /// or Clone assigns them.
        /// </summary>
        internal DBOptionsStatement()
        {
            //---------------------------------------------
            // Default property values
            //---------------------------------------------
            mCursorLocation = (int)DBOptions.DBOptionsCursorLocations.DBOptionsCursorLocation_Server;
            mCursorType = (int)DBOptions.DBOptionsCursorTypes.DBOptionsCursorType_ForwardOnly;
            mStatementType = (int)DBOptions.DBOptionsStatementTypes.DBOptionsStatementType_RecordSet;
            mResultType = (int)DBOptions.DBOptionsResultTypes.DBOptionsResultType_UUT;

            mTypesToLog = new List<string>();
            mExpectedProperties = new List<string>();
            mDbColumns = new List<DBOptionsColumn>();
        }

        /// <summary>
        /// Strings and ints are copied directly. The two string lists are copied into new lists, so
        /// changing the clone's lists leaves the original's untouched. Columns are cloned one by
        /// one and added in the same order.
        /// </summary>
        internal DBOptionsStatement Clone()
        {
            DBOptionsStatement statementClone = new DBOptionsStatement();
            statementClone.mName = mName;
            statementClone.mStatementType = mStatementType;
            statementClone.mStatementText = mStatementText;
            statementClone.mResultType = mResultType;
            // The constructor already created empty lists; these lines replace them with filled
            // copies.
            statementClone.mTypesToLog = new List<string>();
            foreach (string item in mTypesToLog)
            {
                statementClone.mTypesToLog.Add(item);
            }
            statementClone.mExpectedProperties = new List<string>();
            foreach (string item in mExpectedProperties)
            {
                statementClone.mExpectedProperties.Add(item);
            }
            statementClone.mPrecondition = mPrecondition;
            statementClone.mCursorType = mCursorType;
            statementClone.mCursorLocation = mCursorLocation;
            statementClone.mLockType = mLockType;
            statementClone.mLogOptions = mLogOptions;
            foreach (DBOptionsColumn dbColumn in mDbColumns)
            {
                statementClone.Add(dbColumn.Clone());
            }

            return statementClone;
        }

        /// <summary>
        /// Only the columns are compared; name, text, type codes and the string lists play no part,
        /// so two statements with different SQL but matching columns are equal. The same instance,
        /// including two nulls, is equal. Exactly one null, or a different column count, is
        /// unequal. Otherwise columns are compared by position with !=, and the first mismatch ends
        /// the loop. The casts to object keep the null and identity checks from calling this
        /// operator again.
        /// </summary>
        public static bool operator ==(DBOptionsStatement statement1, DBOptionsStatement statement2)
        {
            bool equals = true;

            // Check for the same instance
            if ((object)statement1 == (object)statement2)
            {
                equals = true;
            }
            // Check for null
            else if ((object)statement1 == null || (object)statement2 == null)
            {
                equals = false;
            }
            // Check for not equal column count
            else if (statement1.Count != statement2.Count)
            {
                equals = false;
            }
            else
            {
                int count = statement1.Count;
                // Check all the columns to see if they equal
                for (int i = 0; i < count; i++)
                {
                    DBOptionsColumn column1 = statement1.Item(i);
                    DBOptionsColumn column2 = statement2.Item(i);
                    if (column1 != column2)
                    {
                        equals = false;
                        break;
                    }
                }
            }

            return equals;
        }


        /// <summary>
        /// Defined as the negation of ==, so the two operators always agree.
        /// </summary>
        public static bool operator !=(DBOptionsStatement statement1, DBOptionsStatement statement2)
        {
            return !(statement1 == statement2);
        }

        /// <summary>
        /// Returns false for null or for an object that is not a DBOptionsStatement; otherwise it
        /// uses the column-based ==.
        /// </summary>
        public override bool Equals(object obj)
        {
            DBOptionsStatement statement = obj as DBOptionsStatement;

            if ((object)statement == null)
            {
                return false;
            }

            return this == statement;
        }

        public bool Equals(DBOptionsStatement statement)
        {
            return this == statement;
        }

        /// <summary>
        /// Combines the hash of the name with the column count.
        /// </summary>
        public override int GetHashCode()
        {
            return (mName.GetHashCode() ^ Count.GetHashCode());
        }

        //-----------------------------------------------------------------
        // Column collection
        //-----------------------------------------------------------------
        internal void Add(DBOptionsColumn column)
        {
            mDbColumns.Add(column);
        }

        internal DBOptionsColumn Item(int index)
        {
            return mDbColumns[index];
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return mDbColumns.GetEnumerator();
        }

        internal int Count
        {
            get { return mDbColumns.Count; }
        }

        /// <summary>
        /// Discards the not-found flag, so the caller cannot tell a parsed table name from the
        /// mName fallback.
        /// </summary>
        internal string TableName
        {
            get
            {
                bool deleteme;
                return GetTablenameFromStatement(out deleteme);
            }
        }

        /// <summary>
        /// Finds the keyword that precedes the table name and passes the index just past it to
        /// SQLStrings.GetNamePartOfStatementText. For "SELECT * FROM T", " FROM " is found at 8, so
        /// index 14 is passed. tableNotFound stays true unless a non-empty name comes back, and in
        /// that case mName is returned instead.
        /// </summary>
        internal string GetTablenameFromStatement(out bool tableNotFound)
        {
            string statementText = DBConnectionStringUtility.TrimDoubleQuotes(mStatementText);

            string tablename = null;
            tableNotFound = true;

            if (!string.IsNullOrEmpty(statementText))
            {
                int index = -1;
                // Matching is ordinal and case-sensitive, and only the start of the text is
                // tested. Text such as "select * from T" or "UPDATE T" leaves the index at -1 and
                // returns mName.
                if (statementText.StartsWith("SELECT", StringComparison.Ordinal))
                {
                    index = statementText.IndexOf(" FROM ", StringComparison.Ordinal);
                    if (index != -1)
                        index += " FROM ".Length;
                }
                else if (statementText.StartsWith("INSERT", StringComparison.Ordinal))
                {
                    index = statementText.IndexOf(" INTO ", StringComparison.Ordinal);

                    if (index != -1)
                        index += " INTO ".Length;
                }

                // Index -1 means no usable keyword, so tablename stays null and the fallback below
                // applies.
                if (index != -1)
                {
                    tablename = SQLStrings.GetNamePartOfStatementText(statementText, index);
                }
            }

            if (string.IsNullOrEmpty(tablename))
            {
                tablename = mName;
            }
            else
            {
                tableNotFound = false;
            }
            return tablename;
        }

        internal void Remove(int index)
        {
            mDbColumns.RemoveAt(index);
        }

        internal void Reverse(int index, int count)
        {
            mDbColumns.Reverse(index, count);
        }

        internal void Insert(int index, DBOptionsColumn column)
        {
            mDbColumns.Insert(index, column);
        }

        private void Clear()
        {
            mDbColumns.Clear();
        }

        /// <summary>
        /// Reads the scalar fields, the two string arrays and then the Columns array. Numeric
        /// properties are doubles cast to int, so a stored 2.0 becomes 2.
        /// </summary>
        internal void ReadSettings(PropertyObject statementPropertyObject)
        {
            PropertyObject columnPropertyObject = null;

            string[] typesToLog = null;
            string[] expectedProperties = null;

            mName = statementPropertyObject.GetValString(NAME, 0);
            mStatementType = (int)statementPropertyObject.GetValNumber(STATEMENT_TYPE, 0);
            mStatementText = statementPropertyObject.GetValString(STATEMENT_TEXT, 0);
            mResultType = (int)statementPropertyObject.GetValNumber(RESULT_TYPE, 0);
            // GetValVariant returns an object, and the cast requires the stored value to be a
            // string array.
            typesToLog = (string[])statementPropertyObject.GetValVariant(TYPES_TO_LOG, 0);
            expectedProperties = (string[])statementPropertyObject.GetValVariant(EXPECTED_PROPERTIES, 0);
            mPrecondition = statementPropertyObject.GetValString(PRECONDITION, 0);
            mCursorType = (int)statementPropertyObject.GetValNumber(CURSOR_TYPE, 0);
            mCursorLocation = (int)statementPropertyObject.GetValNumber(CURSOR_LOCATION, 0);
            mLockType = (int)statementPropertyObject.GetValNumber(LOCK_TYPE, 0);
            mLogOptions = (int)statementPropertyObject.GetValNumber(TRAVERSE_OPTIONS, 0);

            mTypesToLog.InsertRange(mTypesToLog.Count, typesToLog);
            mExpectedProperties.InsertRange(mExpectedProperties.Count, expectedProperties);

            PropertyObject columnsPropertyObject = statementPropertyObject.GetPropertyObject(COLUMNS, 0);
            int columnsCount = columnsPropertyObject.GetNumElements();
            // Clearing first makes a repeated read replace the columns instead of adding to them.
            Clear();
            for (int j = 0; j < columnsCount; j++)
            {
                DBOptionsColumn dbColumn = new DBOptionsColumn();
                columnPropertyObject = columnsPropertyObject.GetPropertyObjectByOffset(j, 0);
                dbColumn.ReadSettings(columnPropertyObject);
                Add(dbColumn);
            }

        }

        /// <summary>
        /// Writes the same properties that ReadSettings reads. The string lists are converted to
        /// arrays for SetValVariant, and the int fields are widened to doubles by SetValNumber.
        /// </summary>
        internal void WriteSettings(PropertyObject statementPropertyObject)
        {
            PropertyObject columnPropertyObject = null;

            string[] typesToLog = mTypesToLog.ToArray();
            string[] expectedProperties = mExpectedProperties.ToArray();

            statementPropertyObject.SetValString(NAME, 0, mName);
            statementPropertyObject.SetValNumber(STATEMENT_TYPE, 0, mStatementType);
            statementPropertyObject.SetValString(STATEMENT_TEXT, 0, mStatementText);
            statementPropertyObject.SetValNumber(RESULT_TYPE, 0, mResultType);
            statementPropertyObject.SetValVariant(TYPES_TO_LOG, 0, typesToLog);
            statementPropertyObject.SetValVariant(EXPECTED_PROPERTIES, 0, expectedProperties);
            statementPropertyObject.SetValString(PRECONDITION, 0, mPrecondition);
            statementPropertyObject.SetValNumber(CURSOR_TYPE, 0, mCursorType);
            statementPropertyObject.SetValNumber(CURSOR_LOCATION, 0, mCursorLocation);
            statementPropertyObject.SetValNumber(LOCK_TYPE, 0, mLockType);
            statementPropertyObject.SetValNumber(TRAVERSE_OPTIONS, 0, mLogOptions);

            PropertyObject columnsPropertyObject = statementPropertyObject.GetPropertyObject(COLUMNS, 0);
            int columnsCount = Count;
            // Resizing to Count before the loop makes each offset j exist and drops columns left
            // from a longer earlier array.
            columnsPropertyObject.SetNumElements(columnsCount, 0);
            for (int j = 0; j < columnsCount; j++)
            {
                DBOptionsColumn dbColumn = Item(j);
                columnPropertyObject = columnsPropertyObject.GetPropertyObjectByOffset(j, 0);
                dbColumn.WriteSettings(columnPropertyObject);
            }
        }
    }
}
