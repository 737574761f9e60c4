/*
 * A serializable collection of RqSdResult items with construction, deep cloning and equality
 * passed on to the CesCollection base.
 */
using System;
using PellaRa.LineGene.Commons;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
	[Serializable]
	public class RqSdResultCollection: CesCollection<RqSdResult>, ICesModel<RqSdResultCollection>
	{
		#region 构造函数

		public RqSdResultCollection()
		{
		}
		
		protected RqSdResultCollection(SerializationInfo info, StreamingContext context)
			:base(info,context)
		{
		}

		#endregion

		public RqSdResultCollection DeepClone()
		{
			// A fresh instance is filled by the base InternalClone.
			var newObj = new RqSdResultCollection();
			InternalClone(newObj);
			return newObj;
		}

		public bool AreEqual(RqSdResultCollection other)
		{
			return InternalEquals(other, null);
		}
	}
}
