/*
 * Wraps the QcRuleCollection used for quality control and adds freezing. Freeze and Unfreeze set
 * the flag here and on the current collection, and the Rules setter throws while the setting is
 * frozen. Rules is created on first read, DeepClone copies the collection deeply, and
 * serialization stores only Rules under schema 1.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    [Serializable]
    public class QcSetting : ICesModel<QcSetting>, ISerializable
    {
        const int schema = 1;

        #region Freezable

        public void Freeze()
        {
            this.IsFrozen = true;
            // Rules is read through its getter, which creates an empty collection first if none is
            // assigned. Because the setter is blocked while frozen, the frozen collection stays
            // the one in use.
            this.Rules.Freeze();
        }
        public void Unfreeze()
        {
            this.IsFrozen = false;
            this.Rules.Unfreeze();
        }
        public bool IsFrozen { get; private set; }
        /// <summary>
        /// 检查冻结状态，如果已经冻结则抛出异常
        /// 所有修改该对象的属性或方法都应该在开头调用
        /// </summary>
        /// <exception cref="Exception">When IsFrozen is true.</exception>
        protected virtual void CheckFrozenState()
        {
            // Throws a plain Exception, and its message says "Collection" even though it is raised
            // for the setting.
            if (IsFrozen) throw new Exception("Collection has been frozen.");
        }
        #endregion

        #region Custom Values

        QcRuleCollection _rules;
        /// <summary>
        /// 各内控反应的规则
        /// </summary>
        public QcRuleCollection Rules
        {
            get {
                if (_rules == null) _rules = new QcRuleCollection();
                return _rules; 
            }
            set
            {
                CheckFrozenState();
                _rules = value;
            }
        }

        #endregion

        #region Constructors and Clone methods
        public QcSetting()
        {
        }

        #region CesClone ICesModel members

        public bool AreEqual(QcSetting other)
        {
            // Both sides are read through the getter, so neither passes null to the helper.
            return CesModelHelper.AreEqual(this.Rules, other.Rules);
        }
        
        public QcSetting DeepClone()
        {
            // IsFrozen is not copied, so a clone of a frozen setting starts unfrozen.
            return new QcSetting()
                  {
                      Rules = CesModelHelper.DeepClone(this.Rules)
                  };
        }
        #endregion
        #endregion

        #region Seriazation
        protected QcSetting(SerializationInfo info, StreamingContext context)
        {
            int version = info.GetInt32("schema");
            //read data from serialized object
            Rules = info.GetValue<QcRuleCollection>("Rules");
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            //store data in serialization object
            info.AddValue("schema", schema);
            // Written through the getter, so an empty collection is stored when none was assigned.
            info.AddValue("Rules", Rules);
        }
        #endregion
    }
}
