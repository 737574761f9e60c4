/*
 * Keeps a static registry that maps each persistable model type to a unique text flag written at
 * the start of its files. The static constructor registers the built-in types. CreateModelFile and
 * CreateModelFile2 look up the flag for T and pass it to their file wrapper. DetectModelType works
 * the other way, from a stream's first bytes to the type. Types registered later through Registry
 * join the same dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.IO;
using System.IO.Compression;
using PellaRa.LineGene.Models.Serialization;

namespace PellaRa.LineGene.Models
{
    #region ModelFileHelper

    /// <summary>
    ///Product的序列化工具.
    /// </summary>
    public static class ModelFileHelper
    {
        #region constructor

        /// <summary>
        /// A duplicate or empty flag here would make the type initializer throw, which leaves the
        /// whole class unusable.
        /// </summary>
        static ModelFileHelper()
        {
            _registerTypes = new Dictionary<System.Type, string>();

            Registry(typeof(Experiment), "bf_pcrbfq1");
            Registry(typeof(DetectorCollection), "bf_detect1"); 
            Registry(typeof(CaliFlrProportion), "bf_flrprp1");
            Registry(typeof(CaliBackground), "bf_baselin");
            Registry(typeof(MeasuredReferenceGain), "bf_refgain");
            Registry(typeof(WellDiffAdjustCollection), "bf_wellAdjust");
            Registry(typeof(CaliCrosstalk), "bf_cross01");
            Registry(typeof(DyeCollection), "bf_dye0001");
            Registry(typeof(SystemSetting), "bf_setting");
            Registry(typeof(ColumnSetting), "bf_column1");
            Registry(typeof(ReportPrintSetting), "bf_rptprt1");
            Registry(typeof(QcSetting), "bf_qcset01");
            Registry(typeof(GeneStudyInfo), "bf_study01");
            Registry(typeof(NegativeJudgementSetting), "bf_njset01");
        }       
        #endregion
       
        #region public methods
        
        public static IModelFile<T> CreateModelFile<T>(string filePath)
            where T : class, System.Runtime.Serialization.ISerializable
        {
            // Throws if T was never registered.
            return new GenericModelFile<T>(filePath, GetModelFlag(typeof(T)));
        }
        
        public static IModelFile2<T> CreateModelFile2<T>(string filePath)
            where T : class, System.Runtime.Serialization.ISerializable
        {
            return new GenericModelFile2<T>(filePath, GetModelFlag(typeof(T)));
        }
        
        public static IModelFile<T> CreateModelFile3<T>(string filePath)
            where T : class , System.Runtime.Serialization.ISerializable
        {
            // Passes no flag, so this variant does not depend on the registry.
            return new GenericModelFile3<T>(filePath, null);
        }

        public static void Registry(System.Type type, string modelFlag)
        {
            if (string.IsNullOrEmpty(modelFlag))
                throw new Exception("Model flag can not be empty.");
            // Flags must be unique so that a file header maps to one type. Registering the same
            // type twice also throws, from Dictionary.Add.
            if (_registerTypes.Values.Contains(modelFlag))
                throw new Exception(string.Format("Model flag '{0}' has registered.", modelFlag));

            _registerTypes.Add(type, modelFlag);
        }
        
        public static string GetModelFlag(System.Type type)
        {
            if (!_registerTypes.ContainsKey(type))
                throw new Exception(string.Format("Model's type '{0}' is not registered.", type.ToString()));
            return _registerTypes[type];
        }
        
        public static System.Type GetTypeByModelFlag(string modelFlag)
        {
            // Linear scan over the registry. Returns null when no type uses the flag.
            foreach (System.Type type in _registerTypes.Keys)
                if (_registerTypes[type] == modelFlag)
                    return type;
            return null;
        }

        /// <summary>
        /// 根据文件的标签，判断文件的类型。
        /// </summary>
        /// <param name="stream"></param>
        /// <returns></returns>
        public static System.Type DetectModelType(System.IO.Stream stream)
        {
            // Reads up to 32 bytes, which is longer than every flag registered above. Seekable
            // streams are then rewound so the caller can read the file from the start; a
            // non-seekable stream stays advanced.
            byte[] headerBuffer = new byte[32];
            stream.Read(headerBuffer, 0, 32);
            if(stream.CanSeek) stream.Seek(0, System.IO.SeekOrigin.Begin);
            string header = System.Text.Encoding.ASCII.GetString(headerBuffer);
            foreach (KeyValuePair<Type, string> item in _registerTypes)
            {
                // Matches by prefix: the header needs only to start with a flag. Returns null when
                // no registered flag matches.
                if (header.StartsWith(item.Value))
                    return item.Key;
            }

            return null;
        }

        #endregion

        #region private fields

        static Dictionary<System.Type, string> _registerTypes;
        #endregion
    }
           
    #endregion
}
