/*
 * A serializable list of per-well melt results stored under the wcResults key. Cloning and
 * equality are delegated to the CesCollection base.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
	[Serializable]
	public class MeltWcResultCollection : CesCollection<MeltWcResult>, ICesModel<MeltWcResultCollection>, ISerializable
	{
		public MeltWcResultCollection()
		{
		}

		protected MeltWcResultCollection(SerializationInfo info, StreamingContext context)
		{
			info.ReadList("wcResults", this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddList("wcResults", this);
		}

		/// <summary>
		/// Builds a fresh collection and lets InternalClone fill it from this one.
		/// </summary>
		public MeltWcResultCollection DeepClone()
		{
			MeltWcResultCollection meltWcResultCollection = new MeltWcResultCollection();
			InternalClone(meltWcResultCollection);
			return meltWcResultCollection;
		}

		/// <summary>
		/// Passes null as the second argument to InternalEquals.
		/// </summary>
		public bool AreEqual(MeltWcResultCollection other)
		{
			return InternalEquals(other, null);
		}
	}
}
