/*
 * Holds per-assay analysis settings as a typed, serializable collection and finds the one that
 * fits a given assay. DeepClone fills a fresh instance through the base collection's
 * InternalClone, AreEqual defers to InternalEquals, and the serialization constructor forwards
 * straight to the base.
 */
using System;
using System.Linq;
using PellaRa.LineGene.Commons;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models;

[Serializable]
public class CtAssayAnalysisSettingCollection : CesCollection<CtAssayAnalysisSetting>, ICesModel<CtAssayAnalysisSettingCollection>, ISerializable
{
    public CtAssayAnalysisSettingCollection() : base()
    {
    }

    protected CtAssayAnalysisSettingCollection(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }

    #region ICloneableEx<CtAssayAnalysisSettingCollection> Members

    public new CtAssayAnalysisSettingCollection DeepClone()
    {
        CtAssayAnalysisSettingCollection clone = new CtAssayAnalysisSettingCollection();
        InternalClone(clone);

        return clone;
    }

    public new bool AreEqual(CtAssayAnalysisSettingCollection other)
    {
        return InternalEquals(other, null);
    }
    #endregion

    /// <summary>
    /// Matches on detector name, tube name and channel index. For Snp experiments several matches
    /// are allowed and the assay name picks one, or null if none fits. For other experiment types
    /// more than one match throws an ApplicationException.
    /// </summary>
    public CtAssayAnalysisSetting Find(Assay assay, ExperimentType experimentType)
    {
        var sames = (this.Where(x => x.DetectorName == assay.Detector.Name && x.TubeName == assay.TubeName && x.ChannelIndex == assay.ChannelIndex)).ToList();
        if (sames.Count == 0)
            return null;
        else if (experimentType == ExperimentType.Snp)
        {
            return sames.FirstOrDefault(x => x.AssayName == assay.Name);
        }
        else
        {
            if (sames.Count > 1)
                throw new ApplicationException("Found target with same detector and channel.");
            return sames.First();
        }
    }

}
