/*
 * Adds SerializationInfo helpers that store a list as a count plus indexed entries, and a
 * dictionary as a key array plus one entry per key position. Also defines a plate of wells: a
 * Plate creates one Well per position of its PlateType, links every well back to itself and
 * freezes the well list. Wells are named by row letter and two-digit column, such as B03. Indexes
 * past the plate's well count are named S01, S02 and so on, and GetWellIndex reverses that naming.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    public static class SerializationInfoExtenstions
    {
        /// <summary>
        /// Entries are written as "name.Count", then "name[0]", "name[1]" and so on; GetList and
        /// ReadList read the same layout.
        /// </summary>
        public static void AddList<T>(this SerializationInfo info, string name, IList<T> items)
        {
            info.AddValue(string.Format("{0}.Count", name), items.Count);
            var index = 0;
            foreach (var item in items)
                info.AddValue(string.Format("{0}[{1}]", name, index++), item);
        }

        public static IList<T> GetList<T>(this SerializationInfo info, string name)
        {
            IList<T> target = new List<T>();
            var itemCount = info.GetInt32(string.Format("{0}.Count", name));
            var itemType = typeof(T);
            for (var i = 0; i < itemCount; i++)
                target.Add((T) info.GetValue(string.Format("{0}[{1}]", name, i), itemType));
            return target;
        }

        /// <summary>
        /// Appends to target without clearing it first.
        /// </summary>
        public static void ReadList<T>(this SerializationInfo info, string name, IList<T> target)
        {
            var items = GetList<T>(info, name);
            foreach (var item in items)
                target.Add(item);
        }

        /// <summary>
        /// Same layout as the other GetList, but each entry is requested from the formatter as
        /// implementType and then cast to T.
        /// </summary>
        public static IList<T> GetList<T>(this SerializationInfo info, string name, Type implementType)
        {
            IList<T> target = new List<T>();
            var itemCount = info.GetInt32(string.Format("{0}.Count", name));
            for (var i = 0; i < itemCount; i++)
                target.Add((T)info.GetValue(string.Format("{0}[{1}]", name, i), implementType));
            return target;
        }

        public static T GetValue<T>(this SerializationInfo info, string name)
        {
            return (T)info.GetValue(name, typeof(T));
        }

        /// <summary>
        /// Keys go into one array under name, and values go under "name.0", "name.1" and so on in
        /// key-array order. The reader pairs each value with the key at the same position.
        /// </summary>
        public static void AddDictionary<TKey, TValue>(this SerializationInfo info, string name, Dictionary<TKey, TValue> value)
        {
            var keys = value.Keys.ToArray();
            info.AddValue(name, keys);
            for (var i = 0; i < keys.Length; i++)
                info.AddValue(string.Format("{0}.{1}", name, i), value[keys[i]]);
        }

        /// <summary>
        /// value.Add throws if the target dictionary already holds one of the stored keys.
        /// </summary>
        public static void ReadDictionary<TKey, TValue>(this SerializationInfo info, string name, Dictionary<TKey, TValue> value)
        {
            var keys = GetValue<TKey[]>(info, name);
            for (var i = 0; i < keys.Length; i++)
                value.Add(keys[i], GetValue<TValue>(info, string.Format("{0}.{1}", name, i)));
        }

        public static Dictionary<TKey, TValue> GetDictionary<TKey, TValue>(this SerializationInfo info, string name)
        {
            var value = new Dictionary<TKey, TValue>();

            var keys = GetValue<TKey[]>(info, name);
            for (var i = 0; i < keys.Length; i++)
                value.Add(keys[i], GetValue<TValue>(info, string.Format("{0}.{1}", name, i)));

            return value;
        }
    }

    [Serializable]
    public class Plate : ICesModel<Plate>, ISerializable
    {
        private const int schema = 1;

        public WellCollection Wells { get; private set; }
        public PlateType PlateType
        {
            get { return _plateType; }
        }

        private PlateType _plateType = null;

        /// <summary>
        /// Wells are created, linked to this plate and then frozen, so the set of wells is fixed
        /// once construction ends.
        /// </summary>
        public Plate(PlateType plateType)
		{
            Wells = new WellCollection();
            Wells.Plate = this;
            _plateType = plateType;
            InitializeWells();
            this.Wells.Freeze();
		}

        public string GetWellName(int wellIndex)
        {
            // Indexes at or past WellCount name extra positions: on a 96-well plate, index 96
            // gives "S01" and 97 gives "S02".
            if (wellIndex >= PlateType.WellCount)
                return string.Format("S{0:00}", wellIndex + 1 - PlateType.WellCount);

            var location = PlateType.GetWellLocation(wellIndex);
            // Row 0 maps to 'A' (character code 65). Example on a 12-column plate: index 14 is
            // column 2, row 1, which gives "B03".
            return string.Format("{0}{1:00}", (char) (65 + location.Y), location.X + 1);
        }

        public int GetWellIndex(string wellName)
        {
            // Any name starting with "S" is an extra position, so "S01" on a 96-well plate gives
            // 96. Otherwise the first character is the row letter and the rest is the 1-based
            // column, so "B03" gives 12*1+2 = 14.
            if (wellName.StartsWith("S"))
                return PlateType.WellCount + int.Parse(wellName.Substring(1)) - 1;
            var rowIndex = wellName[0] - 65;
            var columnIndex = int.Parse(wellName.Substring(1)) - 1;
            return PlateType.ColumnCount*rowIndex + columnIndex;
        }

        public IEnumerable<Detector> GetUsedDetectors()
        {
            // Collects distinct detectors in the order first seen, then returns them sorted by
            // name.
            var detectors = new List<Detector>();
            foreach (var well in Wells)
            {
                foreach (var task in well.Tasks)
                    if (!detectors.Contains(task.Detector))
                        detectors.Add(task.Detector);
            }
            
            return detectors.OrderBy(x => x.Name).ToArray();
        }

        public Assay[] GetUsedAssays()
        {
            // Flattens every assay of every task in every well, removes duplicates and sorts the
            // result by channel.
            return Wells.SelectMany(well => well.Tasks.SelectMany(task => task.Assays)).Distinct().OrderBy(x=>x.ChannelIndex).ToArray();
        }
        public IEnumerable<Well> GetRowWells(int rowIndex)
        {
            // Relies on wells being stored row by row in index order. On a 12-column plate, row 1
            // is wells 12 to 23.
            return Wells.Skip(PlateType.ColumnCount*rowIndex).Take(PlateType.ColumnCount);
        }

        private void InitializeWells()
        {
            // Well indexes run from 0 to WellCount-1, which matches GetWellLocation and
            // GetWellName.
            Wells.Clear();
            for (short i = 0; i < PlateType.WellCount; i++)
                Wells.Add(new Well(i));
        }

        #region ICesModel<Plate> 成员

        public bool AreEqual(Plate other)
        {
            return PlateType.AreEqual(other.PlateType) && Wells.AreEqual(other.Wells);
        }

        public Plate DeepClone()
        {
            // The constructor builds and freezes a fresh set of wells, which the initializer then
            // replaces with a clone of this plate's wells. The next line links that clone to the
            // new plate. The PlateType instance is shared, not cloned.
            var target = new Plate(_plateType)
            {
                Wells = Wells.DeepClone()
            };
            target.Wells.Plate = target;
            return target;
        }

        #endregion

        #region ISerializable 成员

        protected Plate(SerializationInfo info, StreamingContext context)
        {
            int schemaVersion = info.GetInt32("schema");
            // PlateType is read first, and Wells is linked to this plate after loading, so each
            // well's Name can be derived from this plate.
            this._plateType = info.GetValue<PlateType>("PlateType");
            this.Wells = info.GetValue<WellCollection>("Wells");
            this.Wells.Plate = this;
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("PlateType", this.PlateType);
            info.AddValue("Wells", this.Wells);
        }

        #endregion
    }
}
