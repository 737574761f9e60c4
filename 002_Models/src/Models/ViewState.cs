/*
 * Holds a set of string view settings, created lazily, with versioned serialization. The Settings
 * getter creates the property set on first read. AreEqual and DeepClone work on the backing field
 * directly, so they see null when Settings has never been read.
 */
using System;
using PellaRa.LineGene.Commons;
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models;

[Serializable]
public class ViewState : ICesModel<ViewState>, ISerializable
{
    private StringProperties _settings;
    private const int schema = 1;

    public StringProperties Settings
    {
        get
        {
            if (_settings == null)
                _settings = new StringProperties();
            return _settings;
        }
    }

    public ViewState()
    {
    }

    #region ICesModel<ViewState> Members

    public bool AreEqual(ViewState other)
    {
        if (other == null)
            return false;
        if (!CesModelHelper.AreEqual(this._settings, other._settings, null)) return false;
        return true;
    }

    public ViewState DeepClone()
    {
        ViewState clone = (ViewState)this.MemberwiseClone();
        clone._settings = CesModelHelper.DeepClone(this._settings);
        return clone;
    }    
    #endregion

    #region ISerializable Members

    protected ViewState(SerializationInfo info, StreamingContext context)
    {
        int version = info.GetInt32("schema");

        _settings = info.GetValue<StringProperties>("Settings");
    }

    public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("schema", schema);

        // Writing through Settings rather than _settings means a state whose Settings was never
        // read is saved as an empty property set instead of null.
        info.AddValue("Settings", Settings);

    }
    #endregion
}
