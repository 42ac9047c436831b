/*
 * One column or parameter of a database statement, holding the settings the dialog edits.
 * ReadSettings and WriteSettings map the fields to named subproperties of a TestStand
 * PropertyObject, and numeric fields are stored as numbers. ForeignKeyTableName is not among the
 * stored fields, yet Clone copies it and == compares it. Equality looks only at name, type, size,
 * primary key type and foreign key table name, and GetHashCode uses a subset of these so that
 * equal columns hash alike.
 */
using System;
using System.Collections.Generic;
using NationalInstruments.TestStand.Interop.API;


namespace TSDBOptions
{
	internal class DBOptionsColumn
	{
		private static readonly string NAME = "Name";
		private static readonly string TYPE = "Type";
		private static readonly string DIRECTION = "Direction";
		private static readonly string PRECONDITION = "Precondition";
		private static readonly string EXPECTED_PROPERTIES = "ExpectedProperties";
		private static readonly string EXPRESSION = "Expression";
		private static readonly string SIZE = "Size";
		private static readonly string FORMAT = "Format";
		private static readonly string PRIMARY_KEY_TYPE = "PrimaryKeyType";
		private static readonly string PRIMARY_KEY_STATEMENT_TEXT = "PrimaryKeyStatementText";
		private static readonly string FOREIGN_KEY_STATEMENT_NAME = "ForeignKeyStatementName";

		internal string mName;
		internal int mColumnType;
		internal int mColumnDirection;
		internal string mPrecondition;
		internal List<string> mExpectedProperties;
		internal string mExpression;
		internal double mSize;
		internal string mFormat;
		internal int mPrimaryKeyType;
		internal string mPrimaryKeyStatementText;
		internal string mForeignKeyStatementName;
		private string mForeignKeyTableName;

		#region "Public Methods"

		internal string ForeignKeyTableName { get { return mForeignKeyTableName; } set { mForeignKeyTableName = value; } }
		
		/// <summary>
		/// Defaults are input direction (1), integer type (1) and not a key (-1), with an empty
		/// expected-properties list that ReadSettings appends to.
		/// </summary>
		internal DBOptionsColumn()
		{
			mColumnDirection = (int)DBOptions.DBOptionsColumnDirections.DBOptionsColumnDirection_Input;
			mColumnType = (int)DBOptions.DBOptionsColumnTypes.DBOptionsColumnType_Integer;
			mPrimaryKeyType = (int)DBOptions.DBOptionsPrimaryKeyTypes.DBOptionsPrimaryKeyType_NotKey;
			mExpectedProperties = new List<string>();
		}
		
		/// <summary>
		/// Expected properties are copied into a new list, so adding to or removing from the
		/// clone's list leaves this column unchanged.
		/// </summary>
		internal DBOptionsColumn Clone()
		{
			DBOptionsColumn clone = new DBOptionsColumn();
			clone.mName = mName;
			clone.mColumnType = mColumnType;
			clone.mColumnDirection = mColumnDirection;
			clone.mPrecondition = mPrecondition;
			clone.mExpectedProperties = new List<string>();
			foreach (string strExpectedProperty in mExpectedProperties)
			{ 
				clone.mExpectedProperties.Add(strExpectedProperty);
			}
			clone.mExpression = mExpression;
			clone.mSize = mSize;
			clone.mFormat = mFormat;
			clone.mPrimaryKeyType = mPrimaryKeyType;
			clone.mPrimaryKeyStatementText = mPrimaryKeyStatementText;
			clone.mForeignKeyStatementName = mForeignKeyStatementName;
			clone.mForeignKeyTableName = mForeignKeyTableName;
			return clone;
		}

		/// <summary>
		/// References are compared through object casts so that the check does not call this
		/// operator again. Identical references, including two nulls, are equal, and a null against
		/// a non-null is unequal.
		/// </summary>
		public static bool operator ==(DBOptionsColumn column1, DBOptionsColumn column2)
		{
			bool columnsAreEqual = true;
			if ((object)column1 == (object)column2)
			{
				columnsAreEqual = true;
			}
			else if ((object)column1 == null || (object)column2 == null)
			{
				columnsAreEqual = false;
			}
			else if ((column1.mName != column2.mName) || (column1.mColumnType != column2.mColumnType)
					|| (column1.mSize != column2.mSize) || (column1.mPrimaryKeyType != column2.mPrimaryKeyType)
					|| (column1.ForeignKeyTableName != column2.ForeignKeyTableName))
			{
				columnsAreEqual = false;
			}
			return columnsAreEqual;
		}

		public static bool operator !=(DBOptionsColumn column1, DBOptionsColumn column2)
		{
			return (!(column1 == column2));
		}

		public override bool Equals(object obj)
		{
			if (!(obj is DBOptionsColumn))
			{
				return false;
			}
			return (this == (DBOptionsColumn)obj);
		}
		
		public bool Equals(DBOptionsColumn column)
		{
			return (this == column);
		}

		/// <summary>
		/// XOR of the name, type and size hashes; all three take part in ==, so equal columns give
		/// equal hashes. mName must be non-null here.
		/// </summary>
		public override int GetHashCode()
		{
			return mName.GetHashCode() ^ mColumnType.GetHashCode() ^ mSize.GetHashCode();
		}
		
		/// <summary>
		/// Numbers come back as doubles and are truncated to int for the code fields. Expected
		/// properties arrive as a string array and are appended to the existing list, so reading
		/// into a new column yields exactly the stored list.
		/// </summary>
		internal void ReadSettings(PropertyObject columnPropertyObject)
		{
			string[] tempExpectedProperties = null;

			mName = columnPropertyObject.GetValString(NAME, 0);
			mColumnType = (int)(columnPropertyObject.GetValNumber(TYPE, 0));
			mColumnDirection = (int)(columnPropertyObject.GetValNumber(DIRECTION, 0));
			mPrecondition = columnPropertyObject.GetValString(PRECONDITION, 0);
			tempExpectedProperties = (string[])(columnPropertyObject.GetValVariant(EXPECTED_PROPERTIES, 0));
			mExpression = columnPropertyObject.GetValString(EXPRESSION, 0);
			mSize = columnPropertyObject.GetValNumber(SIZE, 0);
			mFormat = columnPropertyObject.GetValString(FORMAT, 0);
			mPrimaryKeyType = (int)(columnPropertyObject.GetValNumber(PRIMARY_KEY_TYPE, 0));
			mPrimaryKeyStatementText = columnPropertyObject.GetValString(PRIMARY_KEY_STATEMENT_TEXT, 0);
			mForeignKeyStatementName = columnPropertyObject.GetValString(FOREIGN_KEY_STATEMENT_NAME, 0);
			mExpectedProperties.InsertRange(mExpectedProperties.Count, tempExpectedProperties);
		}

		/// <summary>
		/// Writes the same keys that ReadSettings reads, with the expected-properties list
		/// converted to a string array.
		/// </summary>
		internal void WriteSettings(PropertyObject columnPropertyObject)
		{
			string[] tempExpectedProperties = mExpectedProperties.ToArray();
			columnPropertyObject.SetValString(NAME, 0, mName);
			columnPropertyObject.SetValNumber(TYPE, 0, mColumnType);
			columnPropertyObject.SetValNumber(DIRECTION, 0, mColumnDirection);
			columnPropertyObject.SetValString(PRECONDITION, 0, mPrecondition);
			columnPropertyObject.SetValVariant(EXPECTED_PROPERTIES, 0, tempExpectedProperties);
			columnPropertyObject.SetValString(EXPRESSION, 0, mExpression);
			columnPropertyObject.SetValNumber(SIZE, 0, mSize);
			columnPropertyObject.SetValString(FORMAT, 0, mFormat);
			columnPropertyObject.SetValNumber(PRIMARY_KEY_TYPE, 0, mPrimaryKeyType);
			columnPropertyObject.SetValString(PRIMARY_KEY_STATEMENT_TEXT, 0, mPrimaryKeyStatementText);
			columnPropertyObject.SetValString(FOREIGN_KEY_STATEMENT_NAME, 0, mForeignKeyStatementName);
		}
		#endregion

	}
}
