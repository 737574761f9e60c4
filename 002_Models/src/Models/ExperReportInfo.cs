/*
 * Holds an experiment's report print configuration in three parallel parts: detection values, melt
 * curve and custom 1. Each part has an item collection and a ReportPrintSetting. The item
 * collections are created on first access through their properties, while AreEqual, DeepClone and
 * part of GetObjectData work on the raw fields. Serialization writes schema 5, and the constructor
 * reads older payloads that use another key name or lack the later parts.
 */
using System;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class ExperReportInfo : ICesModel<ExperReportInfo>, ISerializable
    {
        /// <summary>
        /// These stay null until their getter runs. AreEqual and DeepClone pass the raw fields, so
        /// they can see null where no getter has been called.
        /// </summary>
        ExperReportItemCollection _items;
        ExperReportItemCollection _meltItems;
        ExperReportItemCollection _custom1Items;

        const int schema = 5;

        /// <summary>
        /// 检测值项目的打印配置，获取可编辑的检测值
        /// </summary>
        public ExperReportItemCollection Items
        {
            get
            {
                if (_items == null) _items = new ExperReportItemCollection();
                return _items;
            }
        }
        /// <summary>
        /// 溶解曲线项目的打印配置
        /// </summary>
        public ExperReportItemCollection MeltItems
        {
            get
            {
                if (_meltItems == null) _meltItems = new ExperReportItemCollection();
                return _meltItems;
            }
        }
        /// <summary>
        /// 自定义1项目的打印配置
        /// </summary>
        public ExperReportItemCollection Custom1Items
        {
            get
            {
                if (_custom1Items == null) _custom1Items = new ExperReportItemCollection();
                return _custom1Items;
            }
        }
        /// <summary>
        /// 报告打印设置
        /// </summary>
        public ReportPrintSetting Setting { get; set; }
        /// <summary>
        /// 溶解曲线设置
        /// </summary>
        public ReportPrintSetting MeltSetting { get; set; }
        /// <summary>
        /// 自定义1设置
        /// </summary>
        public ReportPrintSetting Custom1Setting { get; set; }

        #region constructors
        public ExperReportInfo()
        {
        }
        #endregion

        #region CesClone ICesModel members

        /// <summary>
        /// Returns at the first part that differs. other must not be null.
        /// </summary>
        public bool AreEqual(ExperReportInfo other)
        {
            if (!CesModelHelper.AreEqual(_items, other._items)) return false;
            if (!CesModelHelper.AreEqual(_meltItems, other._meltItems)) return false;
            if (!CesModelHelper.AreEqual(_custom1Items, other._custom1Items)) return false;
            if (!CesModelHelper.AreEqual(Setting, other.Setting)) return false;
            if (!CesModelHelper.AreEqual(MeltSetting, other.MeltSetting)) return false;
            if (!CesModelHelper.AreEqual(Custom1Setting, other.Custom1Setting)) return false;
            return true;
        }

        public ExperReportInfo DeepClone()
        {
            // MemberwiseClone copies only references, so each collection and setting is then
            // replaced by a deep copy, giving the clone no shared state.
            ExperReportInfo dst = (ExperReportInfo)this.MemberwiseClone();

            dst._items = CesModelHelper.DeepClone(_items);
            dst._meltItems = CesModelHelper.DeepClone(_meltItems);
            dst.Setting = CesModelHelper.DeepClone(Setting);
            dst.MeltSetting = CesModelHelper.DeepClone(MeltSetting);
            dst.Custom1Setting = CesModelHelper.DeepClone(Custom1Setting);
            dst._custom1Items = CesModelHelper.DeepClone(_custom1Items);            
            return dst;
        }

        #endregion

        #region Seriazation
        protected ExperReportInfo(SerializationInfo info, StreamingContext context)
        {
            int version = info.GetInt32("schema");

            // Schema 1 stored the detection items under "SampleDetectors".
            if (version == 1)
                _items = info.GetValue<ExperReportItemCollection>("SampleDetectors");
            else
                _items = info.GetValue<ExperReportItemCollection>("Items");

            Setting = info.GetValue<ReportPrintSetting>("Setting");

            // MeltSetting exists from schema 3, MeltItems from 4, and both custom 1 parts from 5.
            // Missing parts stay null, and the collections are created by their getters on first
            // use.
            if (version >= 3)
                MeltSetting = info.GetValue<ReportPrintSetting>("MeltSetting");

            if (version >= 4)
                _meltItems = info.GetValue<ExperReportItemCollection>("MeltItems");

            if (version >= 5)
            {
                _custom1Items = info.GetValue<ExperReportItemCollection>("Custom1Items");
                Custom1Setting = info.GetValue<ReportPrintSetting>("Custom1Setting");
            }
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("schema", schema);
            // Items is written from the raw field and can be null. MeltItems and Custom1Items go
            // through their getters, so a collection, possibly empty, is written for them.
            info.AddValue("Items", _items);
            info.AddValue("Setting", Setting);
            info.AddValue("MeltSetting", MeltSetting);
            info.AddValue("MeltItems", MeltItems);
            info.AddValue("Custom1Items", Custom1Items);
            info.AddValue("Custom1Setting", Custom1Setting);
        }
        #endregion 
    }
}
