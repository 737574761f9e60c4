/*
 * Wraps a lazily created collection of RqSdResult entries. Equality, deep cloning and
 * serialization all work on that single field, which may be null until SdResults is first read.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
	[Serializable]
	public class RqResult: ICesModel<RqResult>
	{
		#region 序列化相关

		private const int schema = 1;

		#endregion

		#region 属性定义

		private RqSdResultCollection _sdResults;

		public RqSdResultCollection SdResults
		{
			get
			{
				if (_sdResults == null)
					_sdResults = new RqSdResultCollection();
				return _sdResults;
			}
		}

		#endregion

		#region 构造函数

		public RqResult()
		{
		}

		#endregion

		public void Clear()
		{
			// Empties the existing collection without creating one if it was never read.
			if (this._sdResults != null)
				this._sdResults.Clear();
		}

		public bool AreEqual(RqResult other)
		{
			if (!CesModelHelper.AreEqual(_sdResults, other._sdResults))
				return false;
			return true;
		}

		public RqResult DeepClone()
		{
			var newObj = new RqResult();
			newObj._sdResults = CesModelHelper.DeepClone(_sdResults);
			return newObj;
		}

		protected RqResult(SerializationInfo info, StreamingContext context)
		{
			int v = info.GetInt32 ( "schema" );

			// A stored null stays null here, and SdResults creates the collection on first access.
			_sdResults = info.GetValue<RqSdResultCollection>("SdResults");
		}

		public virtual void GetObjectData ( SerializationInfo info, StreamingContext context )
		{
			info.AddValue ( "schema", RqResult.schema );

			info.AddValue ( "SdResults", _sdResults );
		}

	}
}
