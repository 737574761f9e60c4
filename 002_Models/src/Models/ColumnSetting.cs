/*
 * Holds the column definitions plus, for each category, an ordered list of column names stored as
 * one comma-joined string in a StringProperties bag. GetColumnNames splits that string once and
 * caches the array. SetColumnNames writes both the cache and the property, and GetColumns maps the
 * names back to ColumnDef objects. Freeze blocks replacing Columns and changing name lists until
 * Unfreeze is called; the frozen flag is neither serialized nor cloned.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;


namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class ColumnSetting : ICesModel<ColumnSetting>, ISerializable
    {
        private StringProperties _properties;

        private ColumnDefCollection _columns;


        /// <summary>
        /// This per-category cache of split arrays is not serialized, compared or cloned, so every
        /// new or deserialized instance starts with it empty and refills it on demand.
        /// </summary>
        private Dictionary<string, string[]> _columnNameCache = new Dictionary<string, string[]>();

#region Construct

        public ColumnSetting()
        {
            _properties = new StringProperties();
        }


        # endregion

        # region Methods

        /// <summary>
        /// Freezing also freezes the collection itself; the Columns getter creates an empty
        /// collection first if none exists yet.
        /// </summary>
        public void Freeze()
        {
            IsFrozen = true;
            Columns.Freeze();
        }

        public void Unfreeze()
        {
            IsFrozen = false;
            Columns.Unfreeze();
        }


        public bool IsFrozen
        {
            get;
            private set;
        }

        protected virtual void CheckFrozenState()
        {
            if (IsFrozen)
                throw new Exception("Collection has been frozen.");
        }

        # endregion

        #region Data

        public ColumnDefCollection Columns
        {
            get
            {
                if (_columns == null)
                    _columns = new ColumnDefCollection();
                return _columns;
            }

            set
            {
                CheckFrozenState();
                _columns = value;
            }
        }

        #endregion

        #region Column Name functions.

        public string[] GetColumnNames(string categoryName)
        {
            // On a miss, a category with no stored value becomes an empty string, and
            // "".Split(',') gives a one-element array holding "" rather than an empty array. The
            // returned array is the cached instance, so changes to it are seen by later calls.
            if (!_columnNameCache.ContainsKey(categoryName))
            {
                var fields = _properties.Get(categoryName);
                fields = fields ?? String.Empty;
                _columnNameCache.Add(categoryName, fields.Split(','));
            }

            return _columnNameCache[categoryName];
        }

        public void SetColumnNames(string categoryName, string[] columnNames)
        {
            CheckFrozenState();

            // An empty list clears the property to null, while the cache keeps an empty array.
            if (columnNames == null || columnNames.Length == 0)
            {
                _columnNameCache[categoryName] = columnNames ?? new string[0];
                _properties.Set(categoryName, null);
            }
            else
            {
                // A comma inside a name would split into two names on the next read, so it is
                // rejected; for example, ["A","B"] is stored as "A,B".
                if (columnNames.Any(x => x.IndexOf(',') >= 0)) 
                    throw new ArgumentException("Column contains illegal characters");
                _columnNameCache[categoryName] = columnNames;
                _properties.Set(categoryName, string.Join(",", columnNames));
            }
        }

        public IEnumerable<ColumnDef> GetColumns(string categoryName)
        {
            if (Columns == null)
                return null;
            // ReferenceConcentration is left out. Each remaining name resolves to the first column
            // with that name, names with no matching column are dropped, and the result keeps the
            // stored order.
            var fieldNames = GetColumnNames(categoryName).Where(x => x != KnownColumns.ReferenceConcentration).ToArray();
            if (fieldNames == null || fieldNames.Length == 0)
                return null;

            return (from x in fieldNames
                select Columns.FirstOrDefault(clmn => clmn.Name == x)
                into clmn
                where clmn != null
                select clmn).ToArray();
        }

        /// <summary>
        /// Builds its result by the same steps as GetColumns.
        /// </summary>
        public IEnumerable<ColumnDef> GetMeltColumns(string categoryName)
        {
            if (Columns == null)
                return null;
            var fieldNames = GetColumnNames(categoryName).Where(x => x != KnownColumns.ReferenceConcentration).ToArray();
            if (fieldNames == null || fieldNames.Length == 0)
                return null;
            return (from x in fieldNames
                select Columns.FirstOrDefault(clmn => clmn.Name == x)
                into clmn
                where clmn != null
                select clmn).ToArray();
        }
#endregion

        #region ICesModel会员

        const int schema = 1;

        public bool AreEqual(ColumnSetting other)
        {
            return _properties.AreEqual(other._properties)
                   && CesModelHelper.AreEqual(Columns, other.Columns);
        }

        /// <summary>
        /// The copy starts unfrozen and with an empty name cache, whatever the state of this
        /// instance.
        /// </summary>
        public ColumnSetting DeepClone()
        {
            var copy = new ColumnSetting();
            copy._properties = _properties.DeepClone();
            copy.Columns = CesModelHelper.DeepClone(Columns);
            return copy;
        }

        protected ColumnSetting(SerializationInfo info, StreamingContext context)
        {
            var ver = info.GetInt32("schema");

            _properties = info.GetValue<StringProperties>("Properties");
            Columns = info.GetValue<ColumnDefCollection>("Fields");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);

            info.AddValue("Properties", _properties);
            info.AddValue("Fields", Columns);
        }

        #endregion
    }
}
