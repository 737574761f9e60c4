/*
 * A detector with its name, flags, tube arrangement and its AssayCollection. The collection's
 * Detector back-link must point at the owning detector, and every creation path sets it: the
 * constructor, DeepClone and the serialization constructor. TubeCount is derived from the assays
 * rather than stored.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models.JsonModel
{
    [Serializable]
    public class Detector : ICesModel<Detector>, ISerializable
    {
        private const int schema = 2;

	    private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public bool IsSameTube { get; set; }
        public bool IsEndogenousControl { get; set; }
        public AssayCollection Assays { get; private set; }

        public Detector()
        {
            IsSameTube = false;
            Assays = new AssayCollection();
            Assays.Detector = this;
        }

        /// <summary>
        /// 试管是横排，还是竖排； 可选值-     Vertical Horizontal
        /// </summary>
        public string TubeArrangement { get; set; }

        /// <summary>
        /// Counts distinct tube names among the assays. For example, assays in tubes A, A and B
        /// give 2.
        /// </summary>
        public int TubeCount {  get { return Assays.GroupBy(a => a.TubeName).Count(); } }

        /// <summary>
        /// TubeArrangement does not take part in equality.
        /// </summary>
        public bool AreEqual(Detector other)
        {
            if (other == null) return false;
            if (Name != other.Name || IsSameTube != other.IsSameTube) return false;
            if (IsEndogenousControl != other.IsEndogenousControl) return false;
            if (!Assays.AreEqual(other.Assays)) return false;

            return true;
        }

        public Detector DeepClone()
        {
            var result = new Detector
            {
                Name = Name,
                IsSameTube = IsSameTube,
                TubeArrangement = TubeArrangement,
                IsEndogenousControl = IsEndogenousControl,
                Assays = CesModelHelper.DeepClone<AssayCollection>(Assays),
            };
            // The copied collection's back-link is pointed at the clone, so its assays resolve to
            // the new detector rather than the source.
            result.Assays.Detector = result;

            return result;
        }

        #region 序列化

        /// <summary>
        /// The parameterless constructor is not run, so Assays comes only from the stored data.
        /// </summary>
        protected Detector(SerializationInfo info, StreamingContext context)
        {
            Name = info.GetString("name");
            IsSameTube = info.GetBoolean("sameTube");
            try
            {
                TubeArrangement = info.GetString("tubeArrangement");
            }
            catch (Exception)
            {
                // Older data without this key defaults to "Horizontal".
                TubeArrangement = "Horizontal";
            }
            Assays = info.GetValue<AssayCollection>("assayList");
            // The back-link is restored after loading, so the assays can reach this detector.
            Assays.Detector = this;
            // Unlike tubeArrangement, this key is required: GetBoolean throws a
            // SerializationException when it is missing.
            IsEndogenousControl = info.GetBoolean("endogenousControl");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("name", Name);
            info.AddValue("tubeArrangement", TubeArrangement);
            info.AddValue("sameTube", IsSameTube);
            info.AddValue("assayList", Assays);
            info.AddValue("endogenousControl", IsEndogenousControl);
        }
        #endregion
    }
}
