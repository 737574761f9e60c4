/*
 * Describes a plate grid by column and row count, with preset sizes. It maps between linear well
 * indexes and row-major grid positions.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
	[Serializable]
	public class PlateType : ICesModel<PlateType>, ISerializable
	{
		private const int schema = 1;

		public static readonly PlateType Pt01 = new PlateType(1, 1);

		/// <summary>
		/// 8 columns by 2 rows, giving 16 wells. Pt48 is 16 by 3, and Pt96 is 12 by 8.
		/// </summary>
		public static readonly PlateType Pt16 = new PlateType(8, 2);

		public static readonly PlateType Pt48 = new PlateType(16, 3);

		public static readonly PlateType Pt96 = new PlateType(12, 8);

		public int ColumnCount
		{
			get;
			private set;
		}

		public int RowCount
		{
			get;
			private set;
		}

		/// <summary>
		/// Derived rather than stored. The cast to ushort holds counts only up to 65535.
		/// </summary>
		public ushort WellCount => (ushort)(ColumnCount * RowCount);

		public PlateType(int columnCount, int rowCount)
		{
			ColumnCount = columnCount;
			RowCount = rowCount;
		}

		/// <summary>
		/// Row-major layout. For example, on Pt16 (8 columns) index 9 gives x = 9 % 8 = 1 and y = 9
		/// / 8 = 1.
		/// </summary>
		public Point GetWellLocation(int wellIndex)
		{
			int x = wellIndex % ColumnCount;
			int y = wellIndex / ColumnCount;
			return new Point(x, y);
		}

		public int GetWellIndex(int columnIndex, int rowIndex)
		{
			return ColumnCount * rowIndex + columnIndex;
		}

		public int GetWellIndex(Point wellLocation)
		{
			return GetWellIndex(wellLocation.X, wellLocation.Y);
		}

		public bool AreEqual(PlateType other)
		{
			if (ColumnCount == other.ColumnCount)
			{
				return RowCount == other.RowCount;
			}
			return false;
		}

		public PlateType DeepClone()
		{
			return (PlateType)MemberwiseClone();
		}

		protected PlateType(SerializationInfo info, StreamingContext context)
		{
			ColumnCount = info.GetInt32("columnCount");
			RowCount = info.GetInt32("rowCount");
		}

		/// <summary>
		/// wellCount is written for readers of the stored data, but the deserializing constructor
		/// ignores it because the value is derived.
		/// </summary>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("columnCount", ColumnCount);
			info.AddValue("rowCount", RowCount);
			info.AddValue("wellCount", WellCount);
		}
	}
}
