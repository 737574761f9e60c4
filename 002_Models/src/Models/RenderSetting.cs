/*
 * Holds the foreground and background colors used to draw an item, with value-style equality,
 * copying and serialization of both colors.
 */
using System;
using System.Runtime.Serialization;
using System.Drawing;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class RenderSetting : ICesModel<RenderSetting>
    {
        /// <summary>
        /// When set, this single static delegate replaces the built-in color comparison for every
        /// instance.
        /// </summary>
        public static Func<RenderSetting, RenderSetting, bool> EqualsComparer;
        
        public Color ForeColor { get; set; }
        public Color BackColor { get; set; }

        public RenderSetting()
        {
            
        }

        public bool AreEqual(RenderSetting other)
        {
            if (EqualsComparer != null)
                return EqualsComparer(this, other);
            // Compares ARGB values, so a named color such as Color.Red equals Color.FromArgb(255,
            // 255, 0, 0), which Color's own equality treats as different.
            return 
                ForeColor.ToArgb() == other.ForeColor.ToArgb() &&
                BackColor.ToArgb() == other.BackColor.ToArgb();
        }

        public RenderSetting DeepClone()
        {
            // Color is a struct, so assigning the two properties already copies them.
            return new RenderSetting() { ForeColor = ForeColor, BackColor = BackColor };
        }

        #region ISerializable

        const int schema = 1;
        protected RenderSetting(SerializationInfo info, StreamingContext context)
        {
            int _schema = info.GetInt32("schema");

            ForeColor = info.GetValue<Color>("ForeColor");
            BackColor = info.GetValue<Color>("BackColor");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("ForeColor", ForeColor);
            info.AddValue("BackColor", BackColor);
        }
        #endregion ISerializable
    }
}
