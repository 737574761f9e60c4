/*
 * Plain settable data with no logic: stage, step, channel, cycle, temperature, gain, a jagged
 * array of unsigned 16-bit values in Flrs, and the values k, gears and ChannelTemp.
 */
namespace PellaRa.LineGene.Models
{
    public class FluorescenceInfo
    {
        public byte Stage { get; set; }

        public int Step { get; set; }

        public byte Channel { get; set; }

        public int Cycle { get; set; }

        public double Temp { get; set; }

        public byte Gain { get; set; }

        public ushort[][] Flrs { get; set; }

        public int k { get; set; }

        public int gears { get; set; }

        public double ChannelTemp { get; set; }
    }
}
