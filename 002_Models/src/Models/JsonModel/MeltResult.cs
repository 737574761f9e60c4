/*
 * Wraps the per-assay melt results for a run in one lazily created collection. It supports
 * clearing, equality, deep copy and serialization.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
	[Serializable]
	public class MeltResult : ICesModel<MeltResult>, ISerializable
	{
		private MeltAssayResultCollection _assayResults;

		private const int schema = 2;

		public MeltAssayResultCollection AssayResults
		{
			get
			{
				if (_assayResults == null)
				{
					_assayResults = new MeltAssayResultCollection();
				}
				return _assayResults;
			}
		}

		public MeltResult()
		{
		}

		/// <summary>
		/// Empties an existing collection in place and does nothing if none was ever created, so it
		/// never allocates.
		/// </summary>
		public void Clear()
		{
			if (_assayResults != null)
			{
				_assayResults.Clear();
			}
		}

		/// <summary>
		/// Goes through the AssayResults getter, which creates empty collections as needed. A
		/// result with no collection therefore compares like one holding an empty collection.
		/// </summary>
		public bool AreEqual(MeltResult other)
		{
			if (!CesModelHelper.AreEqual(AssayResults, other.AssayResults))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Clones the field directly, so a result whose collection was never created yields a clone
		/// without one.
		/// </summary>
		public MeltResult DeepClone()
		{
			return new MeltResult
			{
				_assayResults = CesModelHelper.DeepClone(_assayResults)
			};
		}

		protected MeltResult(SerializationInfo info, StreamingContext context)
		{
			_assayResults = info.GetValue<MeltAssayResultCollection>("assayResults");
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("assayResults", _assayResults);
		}
	}
}
