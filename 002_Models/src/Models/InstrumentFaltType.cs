namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// None is 0. The fault members carry letter prefixes A to G in declaration order.
    /// </summary>
    public enum InstrumentFaltType
    {
        None,
        A_TempCtrl,
        B_CoverOpen,
        C_EvirmentTemp,
        D_EvirmentTempSensor,
        E_CoverTempCtrl,
        F_RadiatorTempCtrl,
        G_ModuleNotLocked
    }
}
