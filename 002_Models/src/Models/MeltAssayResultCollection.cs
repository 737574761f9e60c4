/*
 * A collection of melt results per detector channel with lookup. Cloning and equality are passed
 * on to the CesCollection base.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
	[Serializable]
	public class MeltAssayResultCollection : CesCollection<MeltAssayResult>, ICesModel<MeltAssayResultCollection>
	{
		public MeltAssayResult Find(string detectorName, int channelIndex)
		{
			// Returns the first match or null. The int argument is compared with the stored byte,
			// so values above 255 never match.
			return this.FirstOrDefault(x => x.DetectorName == detectorName && x.ChannelIndex == channelIndex);
		}

		#region 构造函数

		public MeltAssayResultCollection()
		{
		}

		protected MeltAssayResultCollection(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}

		#endregion

		public MeltAssayResultCollection DeepClone()
		{
			var newObj = new MeltAssayResultCollection();
			InternalClone(newObj);
			return newObj;
		}

		public bool AreEqual(MeltAssayResultCollection other)
		{
			return InternalEquals(other, null);
		}
	}
}
