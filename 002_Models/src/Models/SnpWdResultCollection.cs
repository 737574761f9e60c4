/*
 * A serializable collection of SnpWdResult items with construction, deep cloning and equality
 * passed on to the CesCollection base.
 */
using System;
using PellaRa.LineGene.Commons;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
	[Serializable]
	public class SnpWdResultCollection: CesCollection<SnpWdResult>, ICesModel<SnpWdResultCollection>
	{
		#region 构造函数

		public SnpWdResultCollection()
		{
		}

		protected SnpWdResultCollection(SerializationInfo info, StreamingContext context)
			:base(info, context)
		{
		}

		#endregion

		public SnpWdResultCollection DeepClone()
		{
			// A fresh instance is filled by the base InternalClone.
			var newObj = new SnpWdResultCollection();
			InternalClone(newObj);
			return newObj;
		}

		public bool AreEqual(SnpWdResultCollection other)
		{
			return InternalEquals(other, null);
		}
	}
}
