/*
 * Keeps a list of assays that all share the collection's Detector. Setting Detector pushes it to
 * every member. Each insert or replace stamps the new item with the current Detector, overwriting
 * whatever it had before.
 */
using System;
using System.Runtime.Serialization;
using System.Linq;

namespace PellaRa.LineGene.Models.JsonModel
{
	/// <summary>
	/// 检测对象列表
	/// </summary>
	[Serializable]
	public class AssayCollection : CesCollection<Assay>, ICesModel<AssayCollection>, ISerializable
	{
		private Detector _detector = null;

		public AssayCollection()
		{

		}

		public Detector Detector
		{
			get { return _detector; }
			set
			{
				// The reference check skips the loop when the same detector is assigned again.
				if (_detector != value)
				{
					_detector = value;
					foreach (Assay assay in this) assay.Detector = _detector;
				}
			}
		}

		protected override void InsertItem(int index, Assay item)
		{
			item.Detector = this.Detector;
			base.InsertItem(index, item);
		}

		protected override void SetItem(int index, Assay item)
		{
			item.Detector = this.Detector;
			base.SetItem(index, item);
		}

		#region Serializable Support
		protected AssayCollection(SerializationInfo info, StreamingContext context)
		{
			info.ReadList<Assay>("assayList", this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddList<Assay>("assayList", this);
		}
		#endregion

		#region ICesModel<AssayCollection> Members
		public AssayCollection DeepClone()
		{
			AssayCollection newInstance = new AssayCollection();
			InternalClone(newInstance);
			return newInstance;
		}

		/// <summary>
		/// For the item at index, the lookup given to InternalEquals finds the first assay in other
		/// with the same dye name, name, tube name and remark.
		/// </summary>
		public bool AreEqual(AssayCollection other)
		{
			return InternalEquals(other, (int index) => other.FirstOrDefault(x => (x.DyeName == this[index].DyeName)
																					 && (x.Name == this[index].Name)
																					 && (x.TubeName == this[index].TubeName)
																					 && (x.Remark == this[index].Remark)));
		}
		#endregion
	}
}
