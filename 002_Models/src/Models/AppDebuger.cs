/*
 * Holds one process-wide debug output sink. When none has been assigned, it falls back to a sink
 * whose two Out overloads discard every message.
 */
namespace PellaRa.LineGene.Models
{
    public static class AppDebuger
    {
        private class DefaultModelDebuger : IAppDebuger
        {
            public void Out(string message)
            {
            }

            public void Out(string format, params object[] args)
            {
            }
        }

        static IAppDebuger _debug;
        public static IAppDebuger Debug
        {
            get
            {
                // Assigning null only makes the next read create a fresh discarding sink.
                if (_debug == null)
                    _debug = new DefaultModelDebuger();
                return _debug;
            }
            set
            {
                _debug = value;
            }
        }
    }
}
