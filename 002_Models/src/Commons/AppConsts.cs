namespace PellaRa.LineGene.Commons
{
    public static class AppConsts
    {
        /// <summary>
        /// Optical channels of the instrument (built-in dyes use channels 1 to 5, indexes 0 to 4).
        /// </summary>
        public const int ChannelCount = 5;

        /// <summary>
        /// Fewest scan points in a stage that allow it to be analysed.
        /// </summary>
        public const int MinSamplingPointCount = 3;
    }
}
