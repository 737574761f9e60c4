/*
 * Models a standard-curve import. Curves read from another experiment are grouped into imported
 * assays, each with an id and its own curves, and used-assay records link current detector
 * channels to those assays by id. The lookup methods treat the curves of all used assays, taken in
 * UsedAssays order, as one continuous run of external well indices, and translate between such an
 * index and a (used assay, curve) pair. Deserialization reads the grouped collections directly for
 * schema 2 and rebuilds them from the discarded flat curve lists for schema 1. The file also holds
 * the curve collection, curve item and used-assay types, each with its own clone, equality and
 * versioned serialization.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.Serialization;
using PellaRa.LineGene.Commons;
using PellaRa.LineGene.Models.DiscardModels;

namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// 导入标准曲线分析设置模型
    /// </summary>
    [Serializable]
    public class ImportedStdCurveSetting : ICesModel<ImportedStdCurveSetting>, ISerializable
    {
        /// <summary>
        /// 模型序列化架构版本
        /// </summary>
        private const int schema = 2;


        /// <summary>
        /// Stays null until ImportedAssays is first read. AreEqual and DeepClone use this field
        /// directly, so a collection that was never read reaches CesModelHelper as null.
        /// </summary>
        private ImportedStdCurveAssayCollection _importedAssays;
        /// <summary>
        /// 导入的Assay(关联块）集合
        /// </summary>
        public ImportedStdCurveAssayCollection ImportedAssays
        {
            get
            {
                // Because of this lazy creation, callers never get null from the property, and
                // GetObjectData relies on that to write a collection every time.
                if (_importedAssays == null) _importedAssays = new ImportedStdCurveAssayCollection();
                return _importedAssays;
            }
        }

        private ImportedStdCurveUsedAssayCollection _usedAssays;
        /// <summary>
        /// 当前的Assay(检测块)使用导入曲线的设置
        /// </summary>
        public ImportedStdCurveUsedAssayCollection UsedAssays
        {
            get
            {
                // Same lazy pattern as ImportedAssays: an empty collection is created on first
                // access and kept afterwards.
                if (_usedAssays == null) _usedAssays = new ImportedStdCurveUsedAssayCollection();
                return _usedAssays;
            }
        }

        /// <summary>
        /// 导入曲线来源实验名
        /// </summary>
        public string ExperimentName
        {
            get;
            set;
        }
        /// <summary>
        /// 导入曲线来源文件名
        /// </summary>
        public string FileName
        {
            get;
            set;
        }

        #region 构造体

        /// <summary>
        /// 初始化类<see cref="ImportedStdCurveSetting"/>的新实例. 
        /// </summary>
        public ImportedStdCurveSetting()
        {

        }
        #endregion

        #region Equals and DeepClone

        public bool AreEqual(ImportedStdCurveSetting other)
        {
            // The names are compared first as the cheap check. The two collections are then
            // compared through their backing fields rather than the properties, so comparing never
            // creates an empty collection.
            if (ExperimentName != other.ExperimentName ||
                 FileName != other.FileName) return false;
            else if (!CesModelHelper.AreEqual(_importedAssays, other._importedAssays)) return false;
            else if (!CesModelHelper.AreEqual(_usedAssays, other._usedAssays)) return false;
            else return true;
        }

        public ImportedStdCurveSetting DeepClone()
        {
            // MemberwiseClone copies the two name strings but would leave both collection fields
            // shared with the original, so both are replaced below with deep copies.
            ImportedStdCurveSetting obj = (ImportedStdCurveSetting)this.MemberwiseClone();


            obj._importedAssays = CesModelHelper.DeepClone(_importedAssays);
            obj._usedAssays = CesModelHelper.DeepClone(_usedAssays);

            return obj;
        }
        #endregion // IDeepClone成员
        #region 序列化          

        protected ImportedStdCurveSetting(SerializationInfo info, StreamingContext context)
        {
            #region 反序列化

            // Schema 1 stored a flat list of curves and a flat list of usage records, while later
            // schemas store the grouped collections; the branch below chooses its reading path by
            // this value.
            int readerSchema = info.GetInt32("schema");
            ExperimentName = info.GetString("ExperimentName");
            FileName = info.GetString("FileName");


#pragma warning disable 612
            // Legacy conversion path: the discarded types are only read here and turned into the
            // current grouped model.
            if (readerSchema == 1)
            {
                #region 旧数据文件，需要转换
                PellaRa.LineGene.Models.DiscardModels.ImportedStdCurveCollection discardImportedStdCurves =
                    info.GetValue<PellaRa.LineGene.Models.DiscardModels.ImportedStdCurveCollection>("ImportedStdCurves");
                PellaRa.LineGene.Models.DiscardModels.ImportedStdCurveUsedCollection discardUsedStdCurves =
                    info.GetValue<PellaRa.LineGene.Models.DiscardModels.ImportedStdCurveUsedCollection>("UsedStdCurves");

                // Maps each legacy curve Index to the id of the imported assay that now owns that
                // curve, so usage records, which pointed at a curve, can be redirected to an
                // assay. Dictionary.Add throws if two legacy curves share an Index.
                Dictionary<short, short> dictUsedIndexAssayId = new Dictionary<short, short>();

                ImportedStdCurveAssay previousImportedAssay = null;
                // Ids are assigned by pre-increment, so the first converted assay gets 1, the next
                // gets 2, and so on.
                short assayId = 0;
                foreach (PellaRa.LineGene.Models.DiscardModels.ImportedStdCurveItem discardStdCurve in discardImportedStdCurves)
                {

                    // Only consecutive curves are merged: a new assay starts whenever the
                    // detector, dye or assay name differs from the previous curve's. For the names
                    // A, A, B, A the result is three assays with ids 1, 2 and 3, and the last A
                    // does not join the first.
                    if (previousImportedAssay == null ||
                        previousImportedAssay.DetectorName != discardStdCurve.DetectorName ||
                        previousImportedAssay.DyeName != discardStdCurve.DyeName ||
                        previousImportedAssay.AssayName != discardStdCurve.AssayName)
                    {
                        previousImportedAssay = new ImportedStdCurveAssay()
                        {
                            AssayId = ++assayId,
                            DetectorName = discardStdCurve.DetectorName,
                            DyeName = discardStdCurve.DyeName,
                            AssayName = discardStdCurve.AssayName
                        };
                        this.ImportedAssays.Add(previousImportedAssay);
                    }

                    // Each curve gets a back reference to its owning assay and takes the
                    // concentration, the baseline settings and the intensity array reference from
                    // the legacy item.
                    previousImportedAssay.Curves.Add(new ImportedStdCurveItem()
                    {
                        Assay = previousImportedAssay,
                        Concentration = discardStdCurve.Concentration,

                        BaselineStart = discardStdCurve.BaselineStart,
                        BaselineEnd = discardStdCurve.BaselineEnd,
                        BaselineGradient = discardStdCurve.BaselineGradient,
                        Intensities = discardStdCurve.Intensities
                    });

                    // Example: legacy curves with Index 0, 1 and 2, grouped as A, A, B, give the
                    // map 0 to 1, 1 to 1 and 2 to 2.
                    dictUsedIndexAssayId.Add(discardStdCurve.Index, previousImportedAssay.AssayId);
                }

                foreach (PellaRa.LineGene.Models.DiscardModels.ImportedStdCurveUsedItem usedStdCurve in discardUsedStdCurves)
                {
                    // The usage record keeps the detector, channel and assay name, and its curve
                    // reference becomes the owning assay's id; with the map above,
                    // ImportedCurveIndex 2 becomes ImportedAssayId 2. The dictionary indexer
                    // throws if a record names a curve Index that no legacy curve had.
                    ImportedStdCurveUsedAssay usedAssay = new ImportedStdCurveUsedAssay()
                    {
                        DetectorName = usedStdCurve.DetectorName,
                        ChannelIndex = usedStdCurve.ChannelIndex,
                        AssayName = usedStdCurve.AssayName,
                        ImportedAssayId = dictUsedIndexAssayId[usedStdCurve.ImportedCurveIndex]
                    };
                    this.UsedAssays.Add(usedAssay);
                }
                #endregion // 旧数据文件，需要转换
            }
            else
            {
                // Current-schema path: the stored collections are assigned straight to the backing
                // fields. Because GetObjectData writes through the lazy properties, data written
                // by this class holds non-null collections here.
                this._importedAssays = info.GetValue<ImportedStdCurveAssayCollection>("ImportedAssays");
                this._usedAssays = info.GetValue<ImportedStdCurveUsedAssayCollection>("UsedAssays");
            }
#pragma warning restore 612
            #endregion // 反序列化
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            #region 序列化
            info.AddValue("schema", schema);
            info.AddValue("ExperimentName", ExperimentName);
            info.AddValue("FileName", FileName);

            // Reads through the properties rather than the fields, so a collection that was never
            // touched is written as an empty collection and not as null.
            info.AddValue("ImportedAssays", ImportedAssays);
            info.AddValue("UsedAssays", UsedAssays);
            #endregion // 序列化
        }
        #endregion // ISerializable 成员

        #region 导入的曲线
        /// <summary>
        /// Wrapper that runs the combined lookup and keeps only the usage record; it returns null
        /// when the index lies past the last curve.
        /// </summary>
        public ImportedStdCurveUsedAssay GetUsedAssay(int exWellIndex)
        {
            ImportedStdCurveItem importedStdCurve;
            ImportedStdCurveUsedAssay usedAssay;
            this.GetImportedStdCurveAndUsedAssay(exWellIndex, out importedStdCurve, out usedAssay);
            return usedAssay;

        }

        /// <summary>
        /// Runs the same combined lookup and returns only the curve, or null when the index falls
        /// beyond all curves.
        /// </summary>
        public ImportedStdCurveItem GetImportedStdCurve(int exWellIndex)
        {
            ImportedStdCurveItem importedStdCurve;
            ImportedStdCurveUsedAssay usedAssay;
            this.GetImportedStdCurveAndUsedAssay(exWellIndex, out importedStdCurve, out usedAssay);
            return importedStdCurve;
        }

        public void GetImportedStdCurveAndUsedAssay(int exWellIndex, out ImportedStdCurveItem importedStdCurve, out ImportedStdCurveUsedAssay usedAssay)
        {
            importedStdCurve = null;
            usedAssay = null;
            // External well indices number the curves of all used assays back to back, in
            // UsedAssays order. Each used assay covers as many indices as its imported assay has
            // curves.
            foreach (ImportedStdCurveUsedAssay usedObj in this.UsedAssays)
            {
                ImportedStdCurveAssay importedObj = this.GetImportedAssay(usedObj);
                int count = importedObj.Curves.Count;
                // Skips this block by subtracting its size. Example: with used assays linked to
                // assays of 3 and 2 curves, index 4 passes the first block (4 ≥ 3, leaving 1) and
                // lands on curve 1 of the second.
                if (exWellIndex >= count)
                {
                    exWellIndex -= count;
                    continue;
                }

                importedStdCurve = importedObj.Curves[exWellIndex];
                usedAssay = usedObj;

                // Stops at the first match. If the loop ends without one, both outputs keep the
                // null they were given at the start.
                break;
            }
        }



        /// <summary>
        /// Gets the e x well index.
        /// </summary>
        /// <param name="usedAssay">The used assay.</param>
        /// <returns></returns>
        public int GetExWellIndex(ImportedStdCurveUsedAssay usedAssay)
        {
            // Inverse of the combined lookup: it sums the curve counts of all used assays before
            // the requested one, which gives the index of its first curve. With counts 3 and 2,
            // the second used assay starts at 3.
            int result = 0;
            foreach (ImportedStdCurveUsedAssay usedObj in this.UsedAssays)
            {
                // Matching is by reference, so the argument must be the very instance held in
                // UsedAssays, not an equal copy.
                if (usedAssay == usedObj)
                    return result;

                ImportedStdCurveAssay importedObj = this.GetImportedAssay(usedObj);
                if (importedObj == null)
                {
                    // A usage record whose ImportedAssayId matches no imported assay makes the
                    // position impossible to compute, so this throws instead of skipping the
                    // record.
                    throw new Exception("Cannot find imported assay.");
                }
                result += importedObj.Curves.Count;
            }
            // Reached only when the argument is not in UsedAssays.
            throw new Exception("Unknown ImportedStdCurveUsedAssay.");
        }

        public int GetExWellIndex(ImportedStdCurveUsedAssay usedAssay, ImportedStdCurveItem importedStdCurve)
        {
            ImportedStdCurveAssay importedObj = this.GetImportedAssay(usedAssay);
            // Block start plus the curve's position inside its assay. In the example above, curve
            // 1 of the second used assay gives 3 + 1 = 4, which the combined lookup turns back
            // into the same pair.
            return GetExWellIndex(usedAssay) + importedObj.Curves.IndexOf(importedStdCurve);
        }

        /// <summary>
        /// 取取样循环数量。
        /// </summary>
        /// <returns></returns>
        public int GetSamplingCycleCount()
        {
            // Takes the first imported assay that has any curves and returns the intensity count
            // of its first curve, so the cycle count comes from that single curve; the result is 0
            // when no assay holds a curve.
            ImportedStdCurveAssay firstAssay = this.ImportedAssays.Where(x => x.Curves.Count > 0).FirstOrDefault();
            if (firstAssay == null) return 0;
            return firstAssay.Curves.First().Intensities.Count();
        }

        public ImportedStdCurveAssay GetImportedAssay(ImportedStdCurveUsedAssay usedAssay)
        {
            // Linear search by id that returns null when nothing matches, as happens for the
            // default ImportedAssayId of -1 against the ids from 1 upward that the legacy
            // conversion assigns.
            return this.ImportedAssays.FirstOrDefault(x => x.AssayId == usedAssay.ImportedAssayId);
        }

        #endregion
    }

    /// <summary>
    /// 导入标准曲线集合
    /// </summary>
    [Serializable]
    public class ImportedStdCurveCollection : CesCollection<ImportedStdCurveItem>, ICesModel<ImportedStdCurveCollection>,
        ISerializable
    {
        #region 构造体

        /// <summary>
        /// 初始化类<see cref="ImportedStdCurveCollection"/>的新实例. 
        /// </summary>
        public ImportedStdCurveCollection()
        {

        }

        #endregion

        #region ISerializable 成员

        protected ImportedStdCurveCollection(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }

        #endregion

        #region DeepClone and Equals

        public ImportedStdCurveCollection DeepClone()
        {
            // A new instance of this exact type, filled by the base class copy helper.
            ImportedStdCurveCollection cloneObj = new ImportedStdCurveCollection();
            this.InternalClone(cloneObj);
            return cloneObj;
        }

        public bool AreEqual(ImportedStdCurveCollection other)
        {
            return this.InternalEquals(other);
        }


        #endregion // DeepClone and Equals
    }


    /// <summary>
    /// 导入的标准曲线数据
    /// </summary>
    [Serializable]
    public class ImportedStdCurveItem : ICesModel<ImportedStdCurveItem>, ISerializable
    {
        /// <summary>
        /// 模型序列化架构版本
        /// </summary>
        private const int schema = 1;

        /// <summary>
        /// 获取或设置 曲线所属的Assay
        /// </summary>
        /// <value>The assay.</value>
        public ImportedStdCurveAssay Assay { get; set; }

        /// <summary>
        /// 曲线浓度
        /// </summary>
        public double Concentration { get; set; }

        /// <summary>
        /// 曲线荧光数据
        /// </summary>
        public double[] Intensities { get; set; }

        /// <summary>
        /// 基线设置开始循环Index
        /// </summary>
        public short BaselineStart { get; set; }

        /// <summary>
        /// 基线设置结束循环Index
        /// </summary>
        public short BaselineEnd { get; set; }

        /// <summary>
        /// 基线斜率
        /// </summary>
        public double BaselineGradient { get; set; }

        #region 构造体

        /// <summary>
        /// 初始化类<see cref="ImportedStdCurveItem"/>的新实例. 
        /// </summary>
        public ImportedStdCurveItem()
        {
            // Defaults for a new curve: a baseline window from cycle index 3 to 15 and a zero
            // gradient. The legacy conversion overwrites all three.
            BaselineStart = 3;
            BaselineEnd = 15;
            BaselineGradient = 0d;
        }
        #endregion


        #region Equals and DeepClone

        /// <summary>
        /// Compares the concentration, the baseline settings and the intensities; the Assay back
        /// reference is not compared.
        /// </summary>
        public bool AreEqual(ImportedStdCurveItem other)
        {
            if (this.Concentration != other.Concentration ||
                this.BaselineStart != other.BaselineStart ||
                this.BaselineEnd != other.BaselineEnd ||
                this.BaselineGradient != other.BaselineGradient) return false;
            if (!ArrayHelper.AreEqual(this.Intensities, other.Intensities)) return false;
            
            
            return true;
        }

        public ImportedStdCurveItem DeepClone()
        {
            // MemberwiseClone leaves the clone's Assay pointing at the same assay object as the
            // original; only the intensity array is copied below.
            ImportedStdCurveItem obj = (ImportedStdCurveItem)this.MemberwiseClone();

            
            obj.Intensities = ArrayHelper.DeepClone(this.Intensities);
            return obj;
        }
        #endregion // IDeepClone成员

        #region ISerializable 成员

        protected ImportedStdCurveItem(SerializationInfo info, StreamingContext context)
        {
            int readerSchema = info.GetInt32("schema");
            this.Concentration = info.GetDouble("Concentration");
            // The Assay back reference is not stored, so a deserialized curve has a null Assay
            // until something assigns it.
            this.Intensities = info.GetValue<double[]>("Intensities");
            this.BaselineStart = info.GetInt16("BaselineStart");
            this.BaselineEnd = info.GetInt16("BaselineEnd");
            this.BaselineGradient = info.GetDouble("BaselineGradient");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            info.AddValue("Concentration", this.Concentration);

            info.AddValue("Intensities", this.Intensities);
            info.AddValue("BaselineStart", this.BaselineStart);
            info.AddValue("BaselineEnd", this.BaselineEnd);
            info.AddValue("BaselineGradient", this.BaselineGradient);
        }
        #endregion // ISerializable成员
    }


    /// <summary>
    /// 导入曲线来源所在的描述信息
    /// </summary>
    [Serializable]
    public class ImportedStdCurveUsedAssay : ICesModel<ImportedStdCurveUsedAssay>, ISerializable
    {
        /// <summary>
        /// 模型序列化架构版本
        /// </summary>
        private const int schema = 1;

        /// <summary>
        /// 检测器名称
        /// </summary>
        public string DetectorName { get; set; }

        /// <summary>
        /// 块通道索引编号
        /// </summary>
        public byte ChannelIndex { get; set; }

        /// <summary>
        /// Assay Name （兼容老数据使用）
        /// </summary>
        public string AssayName { get; set; }

        /// <summary>
        /// 导入曲线的导入Assay ID
        /// </summary>
        public short ImportedAssayId { get; set; }



        /// <summary>
        /// 初始化类<see cref="ImportedStdCurveUsedAssay"/>的新实例. 
        /// </summary>
        public ImportedStdCurveUsedAssay()
        {
            // Starts at -1, an id that no assay produced by the legacy conversion carries, because
            // those ids start at 1.
            this.ImportedAssayId = -1;
        }

        #region Equals and DeepClone

        public bool AreEqual(ImportedStdCurveUsedAssay other)
        {
            if (this.DetectorName != other.DetectorName ||
                this.ChannelIndex != other.ChannelIndex ||
                this.AssayName != other.AssayName ||
                this.ImportedAssayId != other.ImportedAssayId) return false;
            

            return true;
        }

        public ImportedStdCurveUsedAssay DeepClone()
        {
            // A shallow copy is enough because every field is a value type or a string.
            return (ImportedStdCurveUsedAssay)this.MemberwiseClone();
        }
        #endregion // IDeepClone成员

        /// <summary>
        /// Initializes this instance with the specified serialization data.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        protected ImportedStdCurveUsedAssay(SerializationInfo info, StreamingContext context)
        {

            int readerSchema = info.GetInt32("schema");
            this.DetectorName = info.GetString("DetectorName");
            this.ChannelIndex = info.GetByte("ChannelIndex");
            this.ImportedAssayId = info.GetInt16("ImportedAssayId");
            this.AssayName = info.GetString("AssayName");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {

            info.AddValue("schema", schema);
            info.AddValue("DetectorName", this.DetectorName);
            info.AddValue("ChannelIndex", this.ChannelIndex);
            info.AddValue("ImportedAssayId", this.ImportedAssayId);
            info.AddValue("AssayName", AssayName);
        }
    }

}
