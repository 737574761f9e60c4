/*
 * Holds a flag saying whether an imported standard curve setting is used, together with that
 * setting. The setting is created on first access and can be dropped with ClearImportedSetting.
 * Equality, cloning and serialization use the backing field, so a setting that was never accessed
 * stays null through these calls.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class StandardCurveSetting : ICesModel<StandardCurveSetting>
    {
        private ImportedStdCurveSetting _importedSetting;
        private const int schema = 1;
        public bool IsUsedImportedSetting { get; set; }

        /// <summary>
        /// Reading this property creates an empty imported setting when none exists, so the getter
        /// never returns null.
        /// </summary>
        public ImportedStdCurveSetting ImportedSetting
        {
            get
            {
                if ((_importedSetting == null))
                    _importedSetting = new ImportedStdCurveSetting();

                return _importedSetting;
            }
        }

        public StandardCurveSetting()
        {
        }

        #region ICesModel<StandardCurveSetting> 成员

        public bool AreEqual(StandardCurveSetting other)
        {
            if (IsUsedImportedSetting != other.IsUsedImportedSetting)
                return false;

            if (!CesModelHelper.AreEqual(_importedSetting, other._importedSetting))
                return false;

            return true;
        }

        public StandardCurveSetting DeepClone()
        {
            // MemberwiseClone copies the flag. The imported setting is then cloned separately so
            // that the copy does not share it.
            StandardCurveSetting clone = (StandardCurveSetting)MemberwiseClone();

            clone._importedSetting = CesModelHelper.DeepClone(_importedSetting);

            return clone;
        }

        #endregion

        #region ISerializable 成员

        protected StandardCurveSetting(SerializationInfo info, StreamingContext context)
        {
            IsUsedImportedSetting = info.GetBoolean("usedImportedSetting");
            _importedSetting = info.GetValue<ImportedStdCurveSetting>("importedSetting");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("usedImportedSetting", IsUsedImportedSetting);
            info.AddValue("importedSetting", _importedSetting);
        }

        #endregion


        /// <summary>
        /// Drops the imported setting. The next read of ImportedSetting creates a fresh one.
        /// IsUsedImportedSetting is left as it is.
        /// </summary>
        public void ClearImportedSetting()
        {
            _importedSetting = null;
        }

    }
}
