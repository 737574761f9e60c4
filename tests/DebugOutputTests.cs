/*
 * Swaps the static debug sink for a recorder and checks that plain and formatted messages reach it
 * in order. It then checks that assigning null installs some other non-null sink that drops
 * output.
 */
using System.Collections.Generic;
using PellaRa.LineGene.Models;
using Xunit;

namespace PellaRa.LineGene.Models.Tests
{
    /// <summary>
    /// AppDebuger.Debug is static: only this class touches it, and it puts the old value back.
    /// </summary>
    public class DebugOutputTests
    {
        /// <summary>
        /// Keeps each message as final text, running the params overload through string.Format so
        /// the test compares what a reader would see.
        /// </summary>
        class Recorder : IAppDebuger
        {
            public readonly List<string> Lines = new List<string>();

            public void Out(string message)
            {
                Lines.Add(message);
            }

            public void Out(string format, params object[] args)
            {
                Lines.Add(string.Format(format, args));
            }
        }

        [Fact]
        public void M18_DebugOutputGoesToTheRecorderElseNowhere()
        {
            var old = AppDebuger.Debug;
            try
            {
                var recorder = new Recorder();
                AppDebuger.Debug = recorder;
                AppDebuger.Debug.Out("start");
                AppDebuger.Debug.Out("cycle {0} of {1}", 3, 40);
                Assert.Equal(new[] { "start", "cycle 3 of 40" }, recorder.Lines);

                // The sink is expected to be non-null after a null assignment, so callers can call
                // Out without checking; the count staying at 2 shows the recorder is detached.
                AppDebuger.Debug = null;
                Assert.NotNull(AppDebuger.Debug);
                Assert.NotSame(recorder, AppDebuger.Debug);
                AppDebuger.Debug.Out("dropped {0}", 1);
                Assert.Equal(2, recorder.Lines.Count);
            }
            finally
            {
                AppDebuger.Debug = old;
            }
        }
    }
}
