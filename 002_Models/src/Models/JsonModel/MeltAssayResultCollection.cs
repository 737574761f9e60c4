/*
 * A serializable list of per-detector melt results. It adds a lookup by detector name and channel,
 * and delegates cloning and equality to the CesCollection base.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
	[Serializable]
	public class MeltAssayResultCollection : CesCollection<MeltAssayResult>, ICesModel<MeltAssayResultCollection>, ISerializable
	{
		public MeltAssayResultCollection()
		{
		}

		/// <summary>
		/// Returns the first result whose detector name and channel both match, or null if none
		/// does. The int argument is compared against the stored byte, so a value outside 0–255
		/// never matches.
		/// </summary>
		public MeltAssayResult Find(string detectorName, int channelIndex)
		{
			return this.FirstOrDefault((MeltAssayResult x) => x.DetectorName == detectorName && x.ChannelIndex == channelIndex);
		}

		protected MeltAssayResultCollection(SerializationInfo info, StreamingContext context)
		{
			info.ReadList("assayResults", this);
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddList("assayResults", this);
		}

		public MeltAssayResultCollection DeepClone()
		{
			MeltAssayResultCollection meltAssayResultCollection = new MeltAssayResultCollection();
			InternalClone(meltAssayResultCollection);
			return meltAssayResultCollection;
		}

		public bool AreEqual(MeltAssayResultCollection other)
		{
			return InternalEquals(other, null);
		}
	}
}
