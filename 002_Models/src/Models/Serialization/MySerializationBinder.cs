/*
 * Maps serialized types to short fixed codes, so binary streams store "PCR" as the assembly and
 * "bf." plus a code as the type name, and maps those names back when reading. The constructor
 * fills an ordered list of type and code pairs. BindToName turns a type into its code through
 * FindNameByType. BindToType checks the prefix, strips it and resolves the code through
 * FindTypeByName, where codes on the discard list become DiscardModel. RegistryType can append
 * further pairs after construction, and any lookup that finds nothing throws.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using PellaRa.LineGene.Models.DiscardModels;
using PellaRa.LineGene.Models.JsonModel;

namespace PellaRa.LineGene.Models.Serialization
{
    public class MySerializationBinder : SerializationBinder
    {
        /// <summary>
        /// Pairs of type and code, searched linearly in both directions, where the first matching
        /// entry wins. The code is what ends up in stored data, so changing or reusing a code makes
        /// streams written earlier fail to resolve or resolve to a different type.
        /// </summary>
        private readonly IList<KeyValuePair<Type, string>> ModelTypes;
        /// <summary>
        /// FindTypeByName consults this list only after ModelTypes is searched, so a code listed
        /// both here and in ModelTypes binds to the registered type.
        /// </summary>
        private readonly IList<string> _discardModelTypeNames;

        public MySerializationBinder()
        {
            var items = new List<KeyValuePair<Type, string>>();
            // The system types get codes starting with an underscore, which keeps them apart from
            // the model codes below, all of which start with a letter.
            items.Add(new KeyValuePair<Type, string>(typeof(object), "_01"));
            items.Add(new KeyValuePair<Type, string>(typeof(string), "_02"));
            items.Add(new KeyValuePair<Type, string>(typeof(Color), "_03"));

            // Codes are grouped by prefix, and gaps between them are harmless: lookups compare the
            // whole string, so codes only need to be unique.
            items.Add(new KeyValuePair<Type, string>(typeof(ChannelItemSetting), "s02"));
            items.Add(new KeyValuePair<Type, string>(typeof(ChannelSetting), "s03"));
            items.Add(new KeyValuePair<Type, string>(typeof(SystemSetting), "s04"));

            items.Add(new KeyValuePair<Type, string>(typeof(Assay), "a01"));
            items.Add(new KeyValuePair<Type, string>(typeof(AnalysisSetting), "a02"));
            items.Add(new KeyValuePair<Type, string>(typeof(AnalysisResult), "a03"));
            items.Add(new KeyValuePair<Type, string>(typeof(CtAnalysisSetting), "a04"));
            items.Add(new KeyValuePair<Type, string>(typeof(Calibration), "a05"));
            items.Add(new KeyValuePair<Type, string>(typeof(CaliBackground), "a06"));
            items.Add(new KeyValuePair<Type, string>(typeof(CaliFlrProportion), "a07"));
            items.Add(new KeyValuePair<Type, string>(typeof(CaliGain), "a08"));
            items.Add(new KeyValuePair<Type, string>(typeof(Detector), "a09"));
            items.Add(new KeyValuePair<Type, string>(typeof(DetectorTask), "a10"));
            items.Add(new KeyValuePair<Type, string>(typeof(DetectorCollection), "a13"));
            items.Add(new KeyValuePair<Type, string>(typeof(DetectorTaskCollection), "a14"));
            items.Add(new KeyValuePair<Type, string>(typeof(DyeReferenceGain), "a15"));
            items.Add(new KeyValuePair<Type, string>(typeof(Experiment), "a16"));
            items.Add(new KeyValuePair<Type, string>(typeof(ExperimentProperty), "a17"));
            items.Add(new KeyValuePair<Type, string>(typeof(Dye), "a18"));
            items.Add(new KeyValuePair<Type, string>(typeof(DyeCollection), "a19"));
            items.Add(new KeyValuePair<Type, string>(typeof(MeasuredReferenceGain), "a20"));
            items.Add(new KeyValuePair<Type, string>(typeof(Plate), "a21"));
            items.Add(new KeyValuePair<Type, string>(typeof(PlateType), "a22"));
            items.Add(new KeyValuePair<Type, string>(typeof(RunStep), "a23"));
            items.Add(new KeyValuePair<Type, string>(typeof(RunStepCollection), "a24"));
            items.Add(new KeyValuePair<Type, string>(typeof(RunStage), "a25"));
            items.Add(new KeyValuePair<Type, string>(typeof(RunStageCollection), "a26"));
            items.Add(new KeyValuePair<Type, string>(typeof(RunProgram), "a27"));
            items.Add(new KeyValuePair<Type, string>(typeof(RawFlrData), "a28"));
            items.Add(new KeyValuePair<Type, string>(typeof(RawFlrDataCollection), "a29"));
            items.Add(new KeyValuePair<Type, string>(typeof(RunInfo), "a30"));
            items.Add(new KeyValuePair<Type, string>(typeof(RunTemp), "a31"));
            items.Add(new KeyValuePair<Type, string>(typeof(RunTempCollection), "a32"));
            items.Add(new KeyValuePair<Type, string>(typeof(Sample), "a33"));
            items.Add(new KeyValuePair<Type, string>(typeof(SampleCollection), "a34"));
            items.Add(new KeyValuePair<Type, string>(typeof(StringProperties), "a35"));

            items.Add(new KeyValuePair<Type, string>(typeof(CtAssayAnalysisSetting), "a36"));
            items.Add(new KeyValuePair<Type, string>(typeof(CtAssayAnalysisSettingCollection), "a37"));
            items.Add(new KeyValuePair<Type, string>(typeof(StandardCurveResult), "a38"));
            items.Add(new KeyValuePair<Type, string>(typeof(StandardCurveResultCollection), "a39"));
            items.Add(new KeyValuePair<Type, string>(typeof(Well), "a40"));
            items.Add(new KeyValuePair<Type, string>(typeof(WellCollection), "a41"));

            items.Add(new KeyValuePair<Type, string>(typeof(WellBaselineSetting), "a42"));
            items.Add(new KeyValuePair<Type, string>(typeof(WellBaselineSettingCollection), "a43"));

            items.Add(new KeyValuePair<Type, string>(typeof(CtWcResult), "a44"));
            items.Add(new KeyValuePair<Type, string>(typeof(CtWcResultCollection), "a45"));

            items.Add(new KeyValuePair<Type, string>(typeof(ChannelGain), "a46"));
            items.Add(new KeyValuePair<Type, string>(typeof(ChannelGainCollection), "a47"));

            items.Add(new KeyValuePair<Type, string>(typeof(CaliCrosstalk), "a48"));
            items.Add(new KeyValuePair<Type, string>(typeof(DyeCoe), "a49"));
            items.Add(new KeyValuePair<Type, string>(typeof(DyeCoeCollection), "a50"));
            items.Add(new KeyValuePair<Type, string>(typeof(RenderSetting), "a51"));

            items.Add(new KeyValuePair<Type, string>(typeof(ScanMethod), "a55"));

            items.Add(new KeyValuePair<Type, string>(typeof(PMTInfo), "a56"));
            items.Add(new KeyValuePair<Type, string>(typeof(PMTInfoCollection), "a57"));

            items.Add(new KeyValuePair<Type, string>(typeof(AnalysisData), "a61"));
            items.Add(new KeyValuePair<Type, string>(typeof(AnalysisInfo), "a62"));
            items.Add(new KeyValuePair<Type, string>(typeof(FittedCurve), "a63"));
            items.Add(new KeyValuePair<Type, string>(typeof(MeltResult), "a64"));

            items.Add(new KeyValuePair<Type, string>(typeof(MeltAnalysisSetting), "a65"));
            items.Add(new KeyValuePair<Type, string>(typeof(MeltWcResult), "a66"));
            items.Add(new KeyValuePair<Type, string>(typeof(MeltWcResultCollection), "a67"));

            items.Add(new KeyValuePair<Type, string>(typeof(ExperReportItem), "a68"));
            items.Add(new KeyValuePair<Type, string>(typeof(ExperReportItemCollection), "a69"));
            items.Add(new KeyValuePair<Type, string>(typeof(AssayCollection), "a70"));
            items.Add(new KeyValuePair<Type, string>(typeof(ColumnDef), "a71"));
            items.Add(new KeyValuePair<Type, string>(typeof(ColumnDefCollection), "a72"));
            items.Add(new KeyValuePair<Type, string>(typeof(ColumnSetting), "a73"));

            items.Add(new KeyValuePair<Type, string>(typeof(SnpAnalysisSetting), "a74"));
            items.Add(new KeyValuePair<Type, string>(typeof(SnpDetectorAnalysisSetting), "a75"));
            items.Add(new KeyValuePair<Type, string>(typeof(SnpDetectorAnalysisSettingCollection), "a76"));
            items.Add(new KeyValuePair<Type, string>(typeof(SnpResult), "a77"));
            items.Add(new KeyValuePair<Type, string>(typeof(SnpWdResult), "a78"));
            items.Add(new KeyValuePair<Type, string>(typeof(SnpWdResultCollection), "a79"));
            items.Add(new KeyValuePair<Type, string>(typeof(CtScResult), "a80"));
            items.Add(new KeyValuePair<Type, string>(typeof(CtScResultCollection), "a81"));

            items.Add(new KeyValuePair<Type, string>(typeof(RqResult), "a82"));
            items.Add(new KeyValuePair<Type, string>(typeof(RqSdResult), "a83"));
            items.Add(new KeyValuePair<Type, string>(typeof(RqSdResultCollection), "a84"));

            items.Add(new KeyValuePair<Type, string>(typeof(RqAnalysisSetting), "a85"));
            items.Add(new KeyValuePair<Type, string>(typeof(ViewState), "a86"));

            items.Add(new KeyValuePair<Type, string>(typeof(AqReportAssayCollection), "a87"));
            items.Add(new KeyValuePair<Type, string>(typeof(AqReportAssayItem), "a88"));
            items.Add(new KeyValuePair<Type, string>(typeof(ExperReportInfo), "a89"));

            items.Add(new KeyValuePair<Type, string>(typeof(ReportPrintSetting), "a90"));

            items.Add(new KeyValuePair<Type, string>(typeof(MeltPeakInfo), "a91"));
            items.Add(new KeyValuePair<Type, string>(typeof(MeltAssayResult), "a92"));
            items.Add(new KeyValuePair<Type, string>(typeof(MeltAssayResultCollection), "a93"));

            items.Add(new KeyValuePair<Type, string>(typeof(AssayTask), "a94"));
            items.Add(new KeyValuePair<Type, string>(typeof(AssayTaskCollection), "a95"));

            items.Add(new KeyValuePair<Type, string>(typeof(StandardCurveSetting), "a96"));
            items.Add(new KeyValuePair<Type, string>(typeof(ImportedStdCurveSetting), "a97"));
            // These four are spelled with the DiscardModels qualifier, so codes a98 to aa2 bind to
            // the types in that namespace, while aa6 to ab2 register the types with the same
            // simple names that the unqualified spelling resolves to.
            items.Add(new KeyValuePair<Type, string>(typeof(DiscardModels.ImportedStdCurveCollection), "a98"));
            items.Add(new KeyValuePair<Type, string>(typeof(DiscardModels.ImportedStdCurveItem), "a99"));
            items.Add(new KeyValuePair<Type, string>(typeof(DiscardModels.ImportedStdCurveUsedCollection), "aa1"));
            items.Add(new KeyValuePair<Type, string>(typeof(DiscardModels.ImportedStdCurveUsedItem), "aa2"));

            items.Add(new KeyValuePair<Type, string>(typeof(QcRule), "aa3"));
            items.Add(new KeyValuePair<Type, string>(typeof(QcRuleCollection), "aa4"));
            items.Add(new KeyValuePair<Type, string>(typeof(QcSetting), "aa5"));

            items.Add(new KeyValuePair<Type, string>(typeof(ImportedStdCurveItem), "aa6"));
            items.Add(new KeyValuePair<Type, string>(typeof(ImportedStdCurveCollection), "aa7"));
            items.Add(new KeyValuePair<Type, string>(typeof(ImportedStdCurveAssay), "aa8"));
            items.Add(new KeyValuePair<Type, string>(typeof(ImportedStdCurveAssayCollection), "aa9"));
            items.Add(new KeyValuePair<Type, string>(typeof(ImportedStdCurveUsedAssay), "ab1"));
            items.Add(new KeyValuePair<Type, string>(typeof(ImportedStdCurveUsedAssayCollection), "ab2"));


            items.Add(new KeyValuePair<Type, string>(typeof(GeneStudyInfo), "ab3"));
            items.Add(new KeyValuePair<Type, string>(typeof(StudyExperiment), "ab4"));
            items.Add(new KeyValuePair<Type, string>(typeof(StudyExperimentCollection), "ab5"));
            items.Add(new KeyValuePair<Type, string>(typeof(MeltAssayAnalysisSetting), "ab6"));
            items.Add(new KeyValuePair<Type, string>(typeof(MeltAssayAnalysisSettingCollection), "ab7"));

            items.Add(new KeyValuePair<Type, string>(typeof(NegativeJudgementSetting), "ab8"));

            items.Add(new KeyValuePair<Type, string>(typeof(AnalysisSetting2), "ab9"));

            items.Add(new KeyValuePair<Type, string>(typeof(RuntimeInfo), "ac1"));
            items.Add(new KeyValuePair<Type, string>(typeof(CoverState), "ac2"));

            items.Add(new KeyValuePair<Type, string>(typeof(TempSensor), "ac3"));

            items.Add(new KeyValuePair<Type, string>(typeof(HRMAnalysisSetting), "ad1"));
            items.Add(new KeyValuePair<Type, string>(typeof(HRMAssayAnalysisSettingCollection), "ad2"));
            items.Add(new KeyValuePair<Type, string>(typeof(HRMAssayAnalysisSetting), "ad3"));
            items.Add(new KeyValuePair<Type, string>(typeof(HRMAssayResult), "ad4"));
            items.Add(new KeyValuePair<Type, string>(typeof(HRMAssayResultCollection), "ad5"));
            items.Add(new KeyValuePair<Type, string>(typeof(HRMResult), "ad6"));
            items.Add(new KeyValuePair<Type, string>(typeof(HRMWcResult), "ad7"));
            items.Add(new KeyValuePair<Type, string>(typeof(HRMWcResultCollection), "ad8"));


            items.Add(new KeyValuePair<Type, string>(typeof(ScanedIntensitiesInfo), "ae1"));
            items.Add(new KeyValuePair<Type, string>(typeof(ScanedIntensitiesInfoCollection), "ae2"));

            items.Add(new KeyValuePair<Type, string>(typeof(GainSetting), "ae3"));

            items.Add(new KeyValuePair<Type, string>(typeof(WellDiffAdjust), "aw1"));
            items.Add(new KeyValuePair<Type, string>(typeof(WellDiffAdjustCollection), "aw2"));

            // Kept as the IList field, so RegistryType appends to this same list later.
            ModelTypes = items;

            // Codes listed here resolve to DiscardModel instead of throwing, so streams that still
            // contain them can be read.
            _discardModelTypeNames = new List<string>()
            {
                "a58"
            };
        }

        /// <summary>
        /// The type must implement ISerializable, and neither the type nor the name may already be
        /// registered, or an exception is thrown before anything is added. Only ModelTypes is
        /// checked, not the discard list. The new pair goes at the end, so it is found only after
        /// every earlier entry.
        /// </summary>
        public void RegistryType(Type type, string name)
        {
            if (!typeof(ISerializable).IsAssignableFrom(type))
                throw new Exception(String.Format("类型（{0}）没有实现ISerializable接口。", type));

            foreach (var item in ModelTypes)
            {
                if (item.Key == type)
                    throw new Exception(String.Format("类型（{0}）已存在。", type));

                if (item.Value == name)
                    throw new Exception(String.Format("类型名称（{0}）已存在。", name));
            }

            ModelTypes.Add(new KeyValuePair<Type, string>(type, name));
        }

        /// <summary>
        /// Reverses BindToName: the name "bf.a03" from assembly "PCR" loses its prefix and code
        /// "a03" resolves to AnalysisResult. Only mscorlib names starting with System.Double, which
        /// includes the double arrays in AnalysisData, pass straight to Type.GetType. Any other
        /// assembly name except "PCR", and any type name without the "bf." prefix, throws.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            // 对于泛型类型，如：List<A> ，则调用过程为：
            // BindToType(mscorlib, System.Collections.Generic.List`1[[<typeName>]])
            // BindToType(<assemblyName>, <typeName>)
            if (assemblyName.StartsWith("mscorlib") && typeName.StartsWith("System.Double"))
            {
                return Type.GetType(typeName);
            }

            if (assemblyName != "PCR")
                throw new Exception("invalid assemblyName : " + assemblyName);

            if (!typeName.StartsWith("bf."))
                throw new Exception("invalid type : " + typeName);

            // Substring(3) removes exactly the three characters of the "bf." prefix checked above.
            return FindTypeByName(typeName.Substring(3));
        }

        /// <summary>
        /// Every type gets the fixed assembly name "PCR". FindNameByType throws for an unregistered
        /// type, so serializing such a type fails here instead of writing a name that could not be
        /// read back.
        /// </summary>
        public override void BindToName(Type serializedType, out string assemblyName, out string typeName)
        {
            assemblyName = "PCR";
            typeName = "bf." + FindNameByType(serializedType);
        }

        /// <summary>
        /// Registered pairs take precedence over the discard list. An unknown code throws instead
        /// of returning null, which stops deserialization at the first unknown type.
        /// </summary>
        public Type FindTypeByName(string name)
        {
            foreach (var item in ModelTypes)
            {
                if (item.Value == name)
                {
                    return item.Key;
                }
            }

            if (_discardModelTypeNames.Contains(name))
                return typeof(DiscardModel);

            throw new Exception(string.Format("类型名称（{0}）没有注册。", name));
        }

        /// <summary>
        /// Types are compared with ==, so a derived type does not match its registered base type
        /// and needs its own entry.
        /// </summary>
        public string FindNameByType(Type type)
        {
            foreach (var item in ModelTypes)
            {
                if (item.Key == type)
                    return item.Value;
            }

            throw new Exception(String.Format("类型（{0}）没有注册。", type));
        }

        /// <summary>
        /// Lets callers test registration without catching the exception that FindNameByType
        /// throws.
        /// </summary>
        public bool ContainType(Type type)
        {
            return ModelTypes.Any(x => x.Key == type);
        }

        /// <summary>
        /// Compares each entry i with every later entry j and throws on the first repeated type or
        /// code. Conditional("DEBUG") removes calls to this method from builds compiled without the
        /// DEBUG symbol.
        /// </summary>
        [Conditional("DEBUG")]
        private void CheckModelTypes()
        {
            for (int i = 0; i < ModelTypes.Count; i++)
            {
                var item = ModelTypes[i];
                for (int j = i + 1; j < ModelTypes.Count; j++)
                {
                    var item1 = ModelTypes[j];
                    if (item1.Key == item.Key)
                        throw new Exception(String.Format("类型（{0}）已存在。", item.Key));

                    if (item1.Value == item.Value)
                        throw new Exception(String.Format("类型名称（{0}）已存在。", item.Value));
                }

                if (!item.Key.FullName.StartsWith("System") && !(item.Key is ISerializable))
                    throw new Exception(String.Format("类型（{0}）没有实现ISerializable接口。", item.Key));
            }
        }
    }
}
