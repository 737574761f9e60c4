/*
 * Derives capability flags from an InstrumentFeature. The first two hold for version 2 or higher,
 * and the last two for a Pt16 plate type or version exactly 4, so version 5 without Pt16 is
 * neither fast nor continue-capture.
 */
using System;

namespace PellaRa.LineGene.Models
{
    public static class InstrumentFeatureHelper
    {
        public static bool IsOpenOrCloseCoverEnabled(this InstrumentFeature feature)
        {
            return feature.Version >= 2;
        }

        public static bool Is2014MachineType(this InstrumentFeature feature)
        {
            return feature.Version >= 2;
        }

        public static bool IsFastMachine(this InstrumentFeature feature)
        {
            return feature.PlateType.AreEqual(PlateType.Pt16) || feature.Version == 4;
        }

        public static bool IsContinueCaptureMachine(this InstrumentFeature feature)
        {
            return feature.PlateType.AreEqual(PlateType.Pt16) || feature.Version == 4;
        }
    }
}
