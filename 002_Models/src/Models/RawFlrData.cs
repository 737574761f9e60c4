/*
 * Holds one intensity reading taken at a stage, cycle and temperature: per-channel arrays before
 * and after processing, calibration flags and per-channel temperatures. Cloning and the
 * serialization pair carry the arrays. Streams from older schema versions get defaults on load for
 * the fields they lack.
 */
using PellaRa.LineGene.Commons;
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class RawFlrData : ICesModel<RawFlrData>
    {
        const int schema = 5;

        public byte StageIndex { get; set; }
        public int CycleIndex { get; set; }
        public double Temp { get; set; }
        public double[][] RawIntensities { get; set; }
        public double[][] Intensities { get; set; }
        public ScanedIntensitiesInfoCollection AllStepIntensities { get; set; }

        // 每个通道、每个染料是否校准的标志。
        public bool[] IsCalibrated{get; set;}

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public RawFlrData()
        {

        }

        // 记录每个通道的温度
        public double[] ChannelTemp { get; set; }

        /// <summary>
        /// ChannelTemp must be set and index must lie within its length, or the array access
        /// throws.
        /// </summary>
        public double getChannelTemp(int index)
        {
            return ChannelTemp[index];       
        }

        /// <summary>
        /// other must not be null. Only stage, cycle, temperature, the calibration flags and
        /// Intensities are compared, and ArrayHelper decides array equality.
        /// </summary>
        public bool AreEqual(RawFlrData other)
        {
            if (this.StageIndex != other.StageIndex ||
                this.CycleIndex != other.CycleIndex ||
                this.Temp != other.Temp)
                return false;
            if (!ArrayHelper.AreEqual(this.IsCalibrated, other.IsCalibrated))
                return false;
            if (!ArrayHelper.AreEqual(Intensities, other.Intensities))
                return false;
            return true;
        }

        /// <summary>
        /// Copies the scalar fields and passes every array except AllStepIntensities through
        /// ArrayHelper.DeepClone.
        /// </summary>
        public RawFlrData DeepClone()
        {
            return new RawFlrData()
            {
                StageIndex = StageIndex,
                CycleIndex = CycleIndex,
                Temp = Temp,
                Intensities = ArrayHelper.DeepClone(Intensities),
                RawIntensities = ArrayHelper.DeepClone(RawIntensities),
                IsCalibrated = ArrayHelper.DeepClone(IsCalibrated),
                ChannelTemp = ArrayHelper.DeepClone(ChannelTemp)
            };
        }

        #region ISerializable

        protected RawFlrData(SerializationInfo info, StreamingContext context)
        {
            int _schema = info.GetInt32("schema");

            StageIndex = info.GetByte("StageIndex");
            CycleIndex = info.GetInt32("CycleIndex");
            Temp = info.GetDouble("Temp");
            // The jagged arrays are stored as rectangular double[,] values (written through
            // Convert1) and turned back into jagged form here with Convert2.
            Intensities = info.GetValue<double[,]>("Intensities").Convert2();
            // Streams before schema 3 had no raw data, so the processed intensities are copied in
            // as RawIntensities.
            if (_schema < 3)
            {
                RawIntensities = ArrayHelper.DeepClone(Intensities);
            }
            else
            {
                RawIntensities = info.GetValue<double[,]>("RawIntensities").Convert2();
            }

            // IsCalibrated exists only from schema 4 on; older streams leave it null.
            if (_schema > 3)
            {
                  IsCalibrated =info.GetValue<bool[]>("IsCalibrated"); 
            }
            if (_schema > 4)      // 增加ChannelTemp信息
            {
                ChannelTemp = info.GetValue<double[]>("ChannelTemp");
            }
            else
            {
                // Streams before schema 5 lack per-channel temperatures, so eight channels are
                // filled with the single Temp. For example, Temp 95.0 gives {95.0, ..., 95.0}.
                ChannelTemp = new double[8];
                for(int i=0; i<8; i++)
                    ChannelTemp[i] = Temp;
            }
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("StageIndex", StageIndex);
            info.AddValue("CycleIndex", CycleIndex);
            info.AddValue("Temp", Temp);
            info.AddValue("Intensities", Intensities.Convert1());
            info.AddValue("RawIntensities", RawIntensities.Convert1());
            info.AddValue("IsCalibrated", IsCalibrated);
            info.AddValue("ChannelTemp", ChannelTemp);
        }
        #endregion ISerializable
    }
}
