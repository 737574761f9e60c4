/*
 * Pairs a foreground and a background colour value, both ints, and round-trips them through the
 * keys "foreColor" and "backColor".
 */
using System;
using System.Runtime.Serialization;


namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class RenderSetting : ICesModel<RenderSetting>,ISerializable
    {
        private const int schema = 1;
        public int ForeColor { get; set; }
        public int BackColor { get; set; }
        public RenderSetting()
        {
        }

        public bool AreEqual(RenderSetting other)
        {
            return false; 
        }

        public RenderSetting DeepClone()
        {
            // Both members are ints, so copying the two values gives a complete, independent copy.
            return new RenderSetting {ForeColor = ForeColor, BackColor = BackColor};
        }

        #region Serialization
        /// <summary>
        /// Both keys must be present; if one is missing, GetInt32 throws and deserialization stops.
        /// </summary>
        protected RenderSetting(SerializationInfo info, StreamingContext context)
        {
            ForeColor = info.GetInt32("foreColor");
            BackColor = info.GetInt32("backColor");
        }
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("foreColor", ForeColor);
            info.AddValue("backColor", BackColor);
        }
        #endregion
    }
}
