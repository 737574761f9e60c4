/*
 * Models a plate as a PlateType plus an ordered collection of wells, one per index, with each well
 * collection pointing back to its plate. It converts between well indexes and names, and lists the
 * detectors and assays that the wells' tasks use. It also compares, clones and serializes the
 * plate.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
	[Serializable]
	public class Plate : ICesModel<Plate>, ISerializable
	{
		private const int schema = 1;

		public WellCollection Wells
		{
			get;
			private set;
		}

		public PlateType PlateType
		{
			get;
			set;
		}

		/// <summary>
		/// The back-reference and plate type are set before the wells are built from the type's
		/// WellCount. Freeze is called only after the wells have been added.
		/// </summary>
		public Plate(PlateType plateType)
		{
			Wells = new WellCollection();
			Wells.Plate = this;
			PlateType = plateType;
			InitializeWells();
			Wells.Freeze();
		}

		/// <summary>
		/// Indexes within the plate map to a row letter and a two-digit column. For example, on
		/// Pt96 (12 columns) index 13 is column 1, row 1, giving "B02". Indexes at or past
		/// WellCount get an S prefix, so on Pt96 index 96 gives "S01".
		/// </summary>
		public string GetWellName(int wellIndex)
		{
			if (wellIndex >= PlateType.WellCount)
			{
				return $"S{wellIndex + 1 - PlateType.WellCount:00}";
			}
			Point wellLocation = PlateType.GetWellLocation(wellIndex);
			return $"{(char)(65 + wellLocation.Y)}{wellLocation.X + 1:00}";
		}

		/// <summary>
		/// The inverse of GetWellName. "B02" gives row 1 and column 1, so 12 * 1 + 1 = 13 on Pt96,
		/// and "S01" gives 96 + 1 - 1 = 96.
		/// </summary>
		public int GetWellIndex(string wellName)
		{
			if (wellName.StartsWith("S"))
			{
				return PlateType.WellCount + int.Parse(wellName.Substring(1)) - 1;
			}
			int rowIndex = wellName[0] - 65;
			int columnIndex = int.Parse(wellName.Substring(1)) - 1;
			return PlateType.ColumnCount * rowIndex + columnIndex;
		}

		/// <summary>
		/// Detectors are kept once each by List.Contains, in first-seen order, then returned sorted
		/// by name.
		/// </summary>
		public IEnumerable<Detector> GetUsedDetectors()
		{
			List<Detector> list = new List<Detector>();
			foreach (Well well in Wells)
			{
				foreach (DetectorTask task in well.Tasks)
				{
					if (!list.Contains(task.Detector))
					{
						list.Add(task.Detector);
					}
				}
			}
			return list.OrderBy((Detector x) => x.Name).ToArray();
		}

		/// <summary>
		/// Collects the assays from every task in every well, removes duplicates with Distinct, and
		/// sorts them by channel index.
		/// </summary>
		public Assay[] GetUsedAssays()
		{
			return Wells.SelectMany((Well well) => well.Tasks.SelectMany((DetectorTask task) => task.Assays)).Distinct().OrderBy((Assay x) => x.ChannelIndex)
				.ToArray();
		}

		/// <summary>
		/// Relies on the wells being stored row by row in index order. For example, on Pt96 row 2
		/// skips 24 wells and takes 12.
		/// </summary>
		public IEnumerable<Well> GetRowWells(int rowIndex)
		{
			return Wells.Skip(PlateType.ColumnCount * rowIndex).Take(PlateType.ColumnCount);
		}

		private void InitializeWells()
		{
			Wells.Clear();
			for (short wellIndex = 0; wellIndex < PlateType.WellCount; wellIndex++)
			{
				Wells.Add(new Well(wellIndex));
			}
		}

		public bool AreEqual(Plate other)
		{
			if (PlateType.AreEqual(other.PlateType))
			{
				return Wells.AreEqual(other.Wells);
			}
			return false;
		}

		/// <summary>
		/// The new Plate's own wells are replaced by a deep copy, and the back-reference is pointed
		/// at the new plate so the copy does not refer to the original. The PlateType instance is
		/// shared, not copied.
		/// </summary>
		public Plate DeepClone()
		{
			Plate plate = new Plate(PlateType);
			plate.Wells = Wells.DeepClone();
			plate.Wells.Plate = plate;
			return plate;
		}

		/// <summary>
		/// The back-reference is not restored by the stored wells, so it is set again after they
		/// are read.
		/// </summary>
		protected Plate(SerializationInfo info, StreamingContext context)
		{
			PlateType = info.GetValue<PlateType>("plateType");
			Wells = info.GetValue<WellCollection>("wells");
			Wells.Plate = this;
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("plateType", PlateType);
			info.AddValue("wells", Wells);
		}
	}
}
