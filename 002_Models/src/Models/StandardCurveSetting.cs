/*
 * Records whether the imported standard-curve setting is in use and holds that setting, which is
 * created lazily on first read. Equality, cloning and serialization use the backing field, so a
 * setting that was never read is compared, copied and written as null. ClearImportedSetting
 * returns it to that state.
 */
using System;
using System.Runtime.Serialization;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models
{
	[Serializable]
	public class StandardCurveSetting : ICesModel<StandardCurveSetting>
	{
		#region 序列化相关

		private const int schema = 1;

		#endregion

		#region 属性定义

		/// <summary>
		/// 是否使用导入的标准曲线设定。使用或不使用设定是混合实验的基本单位
		/// </summary>
		public bool IsUsedImportedSetting { get; set; }

		private ImportedStdCurveSetting _importedSetting;

		/// <summary>
		/// 导入的标准曲线设定，用于混合实验，一个实验轨内的所有assays共享同一份设定
		/// </summary>
		public ImportedStdCurveSetting ImportedSetting
		{
			get
			{
				if (_importedSetting == null)
					_importedSetting = new ImportedStdCurveSetting();
				return _importedSetting;
			}
		}

		#endregion

		#region 构造函数

		public StandardCurveSetting()
		{
		}

		#endregion

		#region ICesModel<StandardCurveSetting> 成员

		public bool AreEqual(StandardCurveSetting other)
		{
			if (this.IsUsedImportedSetting != other.IsUsedImportedSetting)
				return false;

			// The raw fields are compared, so neither side's lazy getter runs and nothing gets
			// created by the comparison.
			if (!CesModelHelper.AreEqual(this._importedSetting, other._importedSetting))
				return false;

			return true;
		}

		public StandardCurveSetting DeepClone()
		{
			// MemberwiseClone copies the flag. The shared setting reference is then replaced by
			// CesModelHelper's deep clone of it.
			var newObj = (StandardCurveSetting)MemberwiseClone();

			newObj._importedSetting = CesModelHelper.DeepClone(_importedSetting);

			return newObj;
		}

		protected StandardCurveSetting(SerializationInfo info, StreamingContext context)
		{
			int v = info.GetInt32 ( "schema" );

			this.IsUsedImportedSetting = info.GetBoolean ( "IsUsedImportedSetting" );

			_importedSetting = info.GetValue<ImportedStdCurveSetting> ( "ImportedSetting" );
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue ( "schema", StandardCurveSetting.schema );

			info.AddValue ( "IsUsedImportedSetting", this.IsUsedImportedSetting );

			info.AddValue("ImportedSetting", _importedSetting);
		}

		#endregion

		/// <summary>
		/// Drops the setting, and the next ImportedSetting read creates a fresh default one.
		/// IsUsedImportedSetting is left unchanged.
		/// </summary>
		public void ClearImportedSetting()
		{
			_importedSetting = null;
		}
	}
}
