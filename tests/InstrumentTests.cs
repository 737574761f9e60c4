/*
 * Checks the text form of TCP and serial instrument addresses, and the capability flags
 * InstrumentFeature reports for three constructor combinations.
 */
using PellaRa.LineGene.Models;
using Xunit;

namespace PellaRa.LineGene.Models.Tests
{
    public class InstrumentTests
    {
        [Fact]
        public void M16_AddressesNameTheirTransport()
        {
            Assert.Equal("tcp:127.0.0.1", InstrumentAddress.CreateTcpAddress("LocalHost").ToString());
            Assert.Equal("tcp:127.0.0.2", InstrumentAddress.CreateTcpAddress("127.0.0.2").ToString());
            Assert.Equal("serial:COM3", InstrumentAddress.CreateSerialAddress("COM3").ToString());
        }

        [Fact]
        public void M16_FeaturesTellTheMachineKind()
        {
            // The Pt16 case is fast and captures continuously but has no cover control and is not
            // the 2014 type; the second Pt96 case is the reverse on all four.
            var fast = new InstrumentFeature(4, PlateType.Pt96, 5);
            Assert.True(fast.IsFastMachine() && fast.IsContinueCaptureMachine() && fast.IsOpenOrCloseCoverEnabled());

            var tubes = new InstrumentFeature(1, PlateType.Pt16, 4);
            Assert.True(tubes.IsFastMachine() && tubes.IsContinueCaptureMachine());
            Assert.False(tubes.IsOpenOrCloseCoverEnabled() || tubes.Is2014MachineType());

            var plate = new InstrumentFeature(2, PlateType.Pt96, 4);
            Assert.True(plate.IsOpenOrCloseCoverEnabled() && plate.Is2014MachineType());
            Assert.False(plate.IsFastMachine() || plate.IsContinueCaptureMachine());
        }
    }
}
