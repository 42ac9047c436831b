/*
 * Ordered collection of DBOptionsSchema objects, loaded from and written to a schemas array
 * PropertyObject. ReadSettings clears the list and builds one schema per array element.
 * WriteSettings resizes the array to Count and writes schema i at offset i, passing the engine
 * along for resource-string lookups. InsertSchemas puts copies of another collection's schemas at
 * the front.
 */
using NationalInstruments.TestStand.Interop.API;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TSDBOptions
{
    internal class DBOptionsSchemas : System.Collections.IEnumerable
    {
        private List<DBOptionsSchema> mDbSchemas;

        internal DBOptionsSchemas()
        {
            mDbSchemas = new List<DBOptionsSchema>();
        }

        //-----------------------------------------------------------------
        // Schema collection
        //-----------------------------------------------------------------
        internal void Add(DBOptionsSchema schema)
        {
            mDbSchemas.Add(schema);
        }

        internal DBOptionsSchema Item(int index)
        {
            return mDbSchemas[index];
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return mDbSchemas.GetEnumerator();
        }

        internal int Count
        {
            get { return mDbSchemas.Count; }
        }

        internal void Remove(int index)
        {
            mDbSchemas.RemoveAt(index);
        }

        internal void Reverse(int index, int count)
        {
            mDbSchemas.Reverse(index, count);
        }

        internal void Insert(int index, DBOptionsSchema schema)
        {
            mDbSchemas.Insert(index, schema);
        }

        /// <summary>
        /// Walks the source backwards and inserts each clone at position 0, so the source order is
        /// kept: inserting [A,B] into [X] gives [B',X] and then [A',B',X]. The clones keep the two
        /// collections from sharing schema objects.
        /// </summary>
        internal void InsertSchemas(DBOptionsSchemas schemas)
        {
            for (int i = schemas.Count - 1; i >= 0; i--)
            {
                Insert(0, schemas.Item(i).Clone());
            }
        }

        private void Clear()
        {
            mDbSchemas.Clear();
        }

        internal void ReadSettings(Engine engine, PropertyObject schemasPropertyObject)
        {
            PropertyObject schemaPropertyObject = null;

            int schemasCount = schemasPropertyObject.GetNumElements();
            // Clearing first makes a repeated read replace the list instead of adding to it.
            Clear();
            for (int i = 0; i < schemasCount; i++)
            {
                DBOptionsSchema dbSchema = new DBOptionsSchema();
                schemaPropertyObject = schemasPropertyObject.GetPropertyObjectByOffset(i, 0);
                dbSchema.ReadSettings(engine, schemaPropertyObject);
                Add(dbSchema);
            }
        }

        internal void WriteSettings(Engine engine, PropertyObject schemasPropertyObject)
        {
            PropertyObject schemaPropertyObject = null;

            int schemasCount = Count;

            // Resizing before the loop makes every offset i valid and trims elements beyond Count.
            schemasPropertyObject.SetNumElements(schemasCount, 0);
            for (int i = 0; i < schemasCount; i++)
            {
                DBOptionsSchema dbSchema = Item(i);
                schemaPropertyObject = schemasPropertyObject.GetPropertyObjectByOffset(i, 0);
                dbSchema.WriteSettings(engine, schemaPropertyObject);
            }
        }
    }
}
