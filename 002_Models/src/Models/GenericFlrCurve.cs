/*
 * Base class for fluorescence curves over one experiment's raw data, filtered to the chosen
 * stages. Subclasses set Channel and Well and inherit Count and Points. Both methods support only
 * raw fluorescence input, and Points also supports only raw fluorescence output. Any other target
 * combination throws NotImplementedException. Both methods lock the raw data's SyncObj while
 * querying it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// 该类实现了IFlrCurve接口的大部分代码，并不能直接被使用，而是作为基类被继承。如果该接口调用
    /// 没有在此类实现，则调用被视为无效调用。
    /// </summary>
    public abstract class GenericFlrCurve : IFlrCurve
    {
        /// <summary>
        /// 试验对象。
        /// </summary>
        protected readonly Experiment Experiment;
        /// <summary>
        /// 选择使用的阶段索引。如果为null，则默认使用所有阶段。
        /// </summary>
        protected readonly int[] UsedStages;
        /// <summary>
        /// 使用的输入目标。
        /// </summary>
        protected readonly FlrCurveInOutTarget InTarget;
        /// <summary>
        /// 使用的输出目标。
        /// </summary>
        protected readonly FlrCurveInOutTarget OutTarget;

        public int Channel { get; set; }

        public int Well { get; set; }

        /// <summary>
        /// 荧光曲线。
        /// </summary>
        /// <param name="experiment">试验。结果将从试验支持的荧光数据中获得。</param>
        /// <param name="usedStages">使用的试验阶段。如果为null，则所有阶段视为有效数据。</param>
        /// <param name="inTarget">输入数据使用的目标。</param>
        /// <param name="outTarget">输出数据指向的目标。</param>
        public GenericFlrCurve(Experiment experiment, int[] usedStages, FlrCurveInOutTarget inTarget, FlrCurveInOutTarget outTarget)
        {
            Experiment = experiment;
            UsedStages = usedStages;
            InTarget = inTarget;
            OutTarget = outTarget;
        }

        /// <summary>
        /// Uses one target for both input and output.
        /// </summary>
        public GenericFlrCurve(Experiment experiment, int[] usedStages, FlrCurveInOutTarget inOutTarget)
        {
            Experiment = experiment;
            UsedStages = usedStages;
            InTarget = inOutTarget;
            OutTarget = inOutTarget;
        }

        /// <summary>
        /// Subclasses may override this; the base curve starts at X 0.
        /// </summary>
        public virtual int BeginX { get { return 0; } }

        /// <summary>
        /// 集合中个数。
        /// </summary>
        /// <returns></returns>
        public int Count()
        {
            if (InTarget == FlrCurveInOutTarget.RawFlr)
            {
                lock (Experiment.RawData.SyncObj)
                {
                    // Counts raw records whose StageIndex is in UsedStages, or all records when
                    // UsedStages is null. For example, with stages {1,2}, a record at stage 0 is
                    // not counted.
                    return Experiment.RawData.Where(x => UsedStages == null || UsedStages.Contains(x.StageIndex)).Count();
                }
            }
            else
                throw new NotImplementedException();
        }

        /// <summary>
        /// 集合中全部点的数据。
        /// </summary>
        public System.Collections.Generic.IList<IFlrCurveData> Points()
        {
            if (InTarget == FlrCurveInOutTarget.RawFlr)
            {
                IList<RawFlrData> raws = null;
                lock (Experiment.RawData.SyncObj)
                {
                    // The filtered list is built inside the lock, so the points can be created
                    // after the lock is released without reading RawData again.
                    raws = Experiment.RawData.Where(x => UsedStages == null || UsedStages.Contains(x.StageIndex)).ToList();
                }

                if (OutTarget == FlrCurveInOutTarget.RawFlr)
                {
                    // Channel and Well are read now, so later changes to them do not affect the
                    // returned points. Setting Y on a point writes straight into that record's
                    // Intensities array.
                    return raws.Select(x =>
                        (IFlrCurveData)new FlrCurveData(this.Channel, this.Well, x.Intensities, null)).ToList();
                }
            }
            throw new NotImplementedException();
        }
    }
}
