/*
 * A serializable collection of ImportedStdCurveAssay items that adds only construction, deep
 * cloning and equality, each passed on to the CesCollection base.
 */
using System;
using System.Runtime.Serialization;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models
{
	[Serializable]
	public class ImportedStdCurveAssayCollection : CesCollection<ImportedStdCurveAssay>, ICesModel<ImportedStdCurveAssayCollection>
	{
		#region 构造函数

		public ImportedStdCurveAssayCollection()
		{
		}

		/// <summary>
		/// Deserialization constructor: all items are restored by the base class.
		/// </summary>
		protected ImportedStdCurveAssayCollection(SerializationInfo info, StreamingContext context)
			:base(info,context)
		{
		}

		#endregion

		public ImportedStdCurveAssayCollection DeepClone()
		{
			// A fresh instance is filled by the base InternalClone.
			var newObj = new ImportedStdCurveAssayCollection();
			InternalClone(newObj);
			return newObj;
		}

		public bool AreEqual(ImportedStdCurveAssayCollection other)
		{
			return InternalEquals(other, null);
		}

	}
}
