/*
 * A serializable collection of MeltWcResult items that adds only construction, deep cloning and
 * equality, each passed on to the CesCollection base.
 */
using System;
using PellaRa.LineGene.Commons;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
	[Serializable]
	public class MeltWcResultCollection: CesCollection<MeltWcResult>, ICesModel<MeltWcResultCollection>
	{
		#region 构造函数

		public MeltWcResultCollection()
		{
		}

		protected MeltWcResultCollection(SerializationInfo info, StreamingContext context)
			:base(info,context)
		{
		}

		#endregion

		public MeltWcResultCollection DeepClone()
		{
			// A fresh instance is filled by the base InternalClone.
			var newObj = new MeltWcResultCollection();
			InternalClone(newObj);
			return newObj;
		}

		public bool AreEqual(MeltWcResultCollection other)
		{
			return InternalEquals(other, null);
		}

	}
}
