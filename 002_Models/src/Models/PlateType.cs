/*
 * Describes a plate layout by column and row count. It converts between a linear well index and a
 * column/row location, filling each row left to right and then moving down. Four shared layouts
 * are predefined. Equality compares only the dimensions, so a deserialized copy equals the
 * matching predefined layout even though it is a different instance.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class PlateType : ICesModel<PlateType>, ISerializable
    {
        private const int schema = 1;

        public static readonly PlateType Pt01 = new PlateType(1, 1); //新增规格类型

        public static readonly PlateType Pt16 = new PlateType(8, 2);
        public static readonly PlateType Pt48 = new PlateType(16, 3);
        public static readonly PlateType Pt96 = new PlateType(12, 8);

        public int ColumnCount { get; private set; }

        public int RowCount { get; private set; }

        public ushort WellCount
        {
            // Pt96 gives 12*8 = 96; the product is cast to ushort.
            get { return (ushort) (ColumnCount*RowCount); }
        }

        public PlateType(int columnCount, int rowCount)
        {
            ColumnCount = columnCount;
            RowCount = rowCount;
        }

        public Point GetWellLocation(int wellIndex)
        {
            // Example with 12 columns: index 14 gives X = 2 and Y = 1, and GetWellIndex(2, 1)
            // gives 12*1+2 = 14 back.
            var x = wellIndex%ColumnCount;
            var y = wellIndex/ColumnCount;
            return new Point(x, y);
        }

        public int GetWellIndex(int columnIndex, int rowIndex)
        {
            return ColumnCount*rowIndex + columnIndex;
        }

        public int GetWellIndex(Point wellLocation)
        {
            return GetWellIndex(wellLocation.X, wellLocation.Y);
        }

        #region ICesModel<PlateType> 成员

        public bool AreEqual(PlateType other)
        {
            return ColumnCount == other.ColumnCount && RowCount == other.RowCount;
        }

        public PlateType DeepClone()
        {
            // A shallow copy is a full copy here, since the object holds only two ints.
            return (PlateType)MemberwiseClone();
        }

        #endregion

        #region ISerializable 成员

        protected PlateType(SerializationInfo info, StreamingContext context)
        {
            int schemaVersion = info.GetInt32("schema");
            ColumnCount = info.GetInt32("ColumnCount");
            RowCount = info.GetInt32("RowCount");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("ColumnCount", ColumnCount);
            info.AddValue("RowCount", RowCount);
        }

        #endregion
    }
}
