/*
 * Holds the database logging and connection options for the database options editor as plain
 * fields. ReadSettings copies them in from a TestStand options PropertyObject, and WriteSettings
 * copies them back. Each of the fifteen fields is paired with one lookup-string constant, and both
 * methods visit the same fifteen constants, so a value that is read and not changed is written
 * back under the same property. The fields are internal so they can be read and changed between
 * the two calls. Until ReadSettings runs they hold the C# defaults (null, false, 0), and
 * WriteSettings would store those.
 */
using NationalInstruments.TestStand.Interop.API;

namespace TSDBOptions
{
    //=========================================================================
    // SETTINGS USED FOR THE DATABASE OPTIONS EDITOR (ONLY)
    //=========================================================================
    internal class DBOptionsLogging
    {
        //---------------------------------------------------------------------
        // Logging constants
        //---------------------------------------------------------------------
        private const string DISABLE_DATABASE_LOGGING = "DisableDatabaseLogging";
        /// <summary>
        /// Each lookup string names one property of the options object and is used by both
        /// ReadSettings and WriteSettings, so changing a string changes which property is read and
        /// written in both directions.
        /// </summary>
        private const string INCLUDE_TIMES = "IncludeTimes";
        private const string INCLUDE_STEP_RESULTS = "IncludeStepResults";
        private const string INCLUDE_LIMITS = "IncludeLimits";
        private const string INCLUDE_ADDITIONAL_RESULTS = "IncludeAdditionalResults";
        private const string INCLUDE_OUTPUT_VALUES = "IncludeOutputValues";
        private const string RESULT_FILTERING_EXPRESSION = "ResultFilterExpression";
        /// <summary>
        /// The filter expression and the ring index are kept as two separate properties. The index
        /// is stored as a TestStand number and read back as an int.
        /// </summary>
        private const string RESULT_FILTERING_INDEX = "ResultFilterRingIndex";

        //---------------------------------------------------------------------
        // Database constants
        //---------------------------------------------------------------------
        private const string DATABASE_MANAGEMENT_SYSTEM = "DatabaseManagementSystem";
        private const string CONNECTION_STRING = "ConnectionString";
        private const string CHANGE_COUNT = "ChangeCount";
        private const string SHARE_HANDLES = "ShareHandles";
        private const string USE_TRANSACTION_PROCESSING = "UseTransactionProcessing";
        private const string USE_ON_THE_FLY_LOGGING = "UseOnTheFlyLogging";
        /// <summary>
        /// The dot makes this a lookup path: it reaches the Name subproperty of the DatabaseSchema
        /// property rather than a top-level property.
        /// </summary>
        private const string DATABASE_SCHEMA_NAME = "DatabaseSchema.Name";

        //---------------------------------------------------------------------
        // Logging variables
        //---------------------------------------------------------------------
        internal bool mDisableDatabaseLogging;
        internal bool mIncludeExecutionTimes;
        internal bool mIncludeStepResults;
        internal bool mIncludeTestLimits;
        internal bool mIncludeAdditionalResults;
        internal bool mIncludeOutputValues;
        internal string mResultFilterExpression;
        /// <summary>
        /// Truncated from the stored number on read, so a stored 2.0 becomes 2 and a stored 2.7
        /// would also become 2.
        /// </summary>
        internal int mResultFilterRingIndex;

        //---------------------------------------------------------------------
        // Database variables
        //---------------------------------------------------------------------
        internal string mDatabaseManagementSystem;
        internal string mConnectionString;
        internal bool mShareHandles;
        internal bool mUseTransactionProcessing;
        internal bool mUseOnTheFlyLogging;
        /// <summary>
        /// This class does not change it; ReadSettings loads it and WriteSettings stores whatever
        /// value it holds at that point.
        /// </summary>
        internal int mChangeCount;
        internal string mDatabaseSchema;

        /// <summary>
        /// Overwrites every field from the property object, passing option 0 to each call. Booleans
        /// come from GetValBoolean and strings from GetValString. Numbers come from GetValNumber,
        /// which returns a double that is cast to int, so a stored 3.9 gives 3.
        /// </summary>
        internal void ReadSettings(PropertyObject optionsPropertyObject)
        {
            //---------------------------------------------
            // Get logging values
            //---------------------------------------------
            mDisableDatabaseLogging = optionsPropertyObject.GetValBoolean(DISABLE_DATABASE_LOGGING, 0);
            mIncludeExecutionTimes = optionsPropertyObject.GetValBoolean(INCLUDE_TIMES, 0);
            mIncludeStepResults = optionsPropertyObject.GetValBoolean(INCLUDE_STEP_RESULTS, 0);
            mIncludeTestLimits = optionsPropertyObject.GetValBoolean(INCLUDE_LIMITS, 0);
            mIncludeAdditionalResults = optionsPropertyObject.GetValBoolean(INCLUDE_ADDITIONAL_RESULTS, 0);
            mIncludeOutputValues = optionsPropertyObject.GetValBoolean(INCLUDE_OUTPUT_VALUES, 0);
            mResultFilterExpression = optionsPropertyObject.GetValString(RESULT_FILTERING_EXPRESSION, 0);
            mResultFilterRingIndex = (int)optionsPropertyObject.GetValNumber(RESULT_FILTERING_INDEX, 0);
            //---------------------------------------------
            // Get database values
            //---------------------------------------------
            mDatabaseManagementSystem = optionsPropertyObject.GetValString(DATABASE_MANAGEMENT_SYSTEM, 0);
            mConnectionString = optionsPropertyObject.GetValString(CONNECTION_STRING, 0);
            mChangeCount = (int)optionsPropertyObject.GetValNumber(CHANGE_COUNT, 0);
            mShareHandles = optionsPropertyObject.GetValBoolean(SHARE_HANDLES, 0);
            mUseTransactionProcessing = optionsPropertyObject.GetValBoolean(USE_TRANSACTION_PROCESSING, 0);
            mUseOnTheFlyLogging = optionsPropertyObject.GetValBoolean(USE_ON_THE_FLY_LOGGING, 0);
            mDatabaseSchema = optionsPropertyObject.GetValString(DATABASE_SCHEMA_NAME, 0);
        }

        /// <summary>
        /// Mirror of ReadSettings over the same fifteen properties. The int fields are widened to
        /// double by SetValNumber, so a value read as 2 is stored back as 2.0, and a truncated
        /// fractional value is not restored.
        /// </summary>
        internal void WriteSettings(PropertyObject optionsPropertyObject)
        {
            //---------------------------------------------
            // Write logging values
            //---------------------------------------------
            optionsPropertyObject.SetValBoolean(DISABLE_DATABASE_LOGGING, 0, mDisableDatabaseLogging);
            optionsPropertyObject.SetValBoolean(INCLUDE_TIMES, 0, mIncludeExecutionTimes);
            optionsPropertyObject.SetValBoolean(INCLUDE_STEP_RESULTS, 0, mIncludeStepResults);
            optionsPropertyObject.SetValBoolean(INCLUDE_LIMITS, 0, mIncludeTestLimits);
            optionsPropertyObject.SetValBoolean(INCLUDE_ADDITIONAL_RESULTS, 0, mIncludeAdditionalResults);
            optionsPropertyObject.SetValBoolean(INCLUDE_OUTPUT_VALUES, 0, mIncludeOutputValues);
            optionsPropertyObject.SetValString(RESULT_FILTERING_EXPRESSION, 0, mResultFilterExpression);
            optionsPropertyObject.SetValNumber(RESULT_FILTERING_INDEX, 0, mResultFilterRingIndex);
            //---------------------------------------------
            // Write database values
            //---------------------------------------------
            optionsPropertyObject.SetValString(DATABASE_MANAGEMENT_SYSTEM, 0, mDatabaseManagementSystem);
            optionsPropertyObject.SetValString(CONNECTION_STRING, 0, mConnectionString);
            optionsPropertyObject.SetValNumber(CHANGE_COUNT, 0, mChangeCount);
            optionsPropertyObject.SetValBoolean(SHARE_HANDLES, 0, mShareHandles);
            optionsPropertyObject.SetValBoolean(USE_TRANSACTION_PROCESSING, 0, mUseTransactionProcessing);
            optionsPropertyObject.SetValBoolean(USE_ON_THE_FLY_LOGGING, 0, mUseOnTheFlyLogging);
            optionsPropertyObject.SetValString(DATABASE_SCHEMA_NAME, 0, mDatabaseSchema);
        }
    }
}
