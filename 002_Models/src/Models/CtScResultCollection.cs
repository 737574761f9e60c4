/*
 * Holds CtScResult entries and finds one by sample, task type, detector name and channel index.
 * Standard and Unknown tasks are keyed differently, and cloning and equality go through the
 * CesCollection base helpers.
 */
using System;
using PellaRa.LineGene.Commons;
using System.Linq;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
	[Serializable]
	public class CtScResultCollection: CesCollection<CtScResult>, ICesModel<CtScResultCollection>
	{
		/// <summary>
		/// 仅用于Unknown任务
		/// </summary>
		public CtScResult Find(string sampleId, Assay assay, AssayTaskType taskType = AssayTaskType.Unknown)
		{
			// Only Unknown tasks are matched here. Any other task type throws
			// NotSupportedException, so Standard tasks must use the AssayTask overload.
			if (taskType == AssayTaskType.Unknown)
			{
				return this.FirstOrDefault(x => x.SampleId == sampleId && x.TaskType == taskType && x.DetectorName == assay.Detector.Name && x.ChannelIndex == assay.ChannelIndex);
			}
			else
				throw new NotSupportedException($"CtScResultCollection.Find {taskType}");
		}
		public CtScResult Find(string sampleId, AssayTask aTask)
		{
			if (aTask.TaskType == AssayTaskType.Unknown) return Find(sampleId, aTask.Assay, aTask.TaskType);
			else if(aTask.TaskType == AssayTaskType.Standard)
			{
				// Standard results are keyed by the known concentration formatted with
				// ConcentrationHelper.Format, so the sampleId argument is ignored on this path.
				return this.FirstOrDefault(x => x.SampleId == ConcentrationHelper.Format(aTask.KnownConcentration) && x.TaskType == aTask.TaskType && x.DetectorName == aTask.Detector.Name && x.ChannelIndex == aTask.ChannelIndex);
			}
			// Task types other than Unknown and Standard get null rather than an exception.
			return null;
		}

		#region 构造函数

		public CtScResultCollection() { }

		protected CtScResultCollection(SerializationInfo info, StreamingContext context)
			:base(info,context)
		{
		}

		#endregion

		public CtScResultCollection DeepClone()
		{
			var newObj = new CtScResultCollection();
			InternalClone(newObj);
			return newObj;
		}

		public bool AreEqual(CtScResultCollection other)
		{
			return InternalEquals(other, null);
		}
	}
}
