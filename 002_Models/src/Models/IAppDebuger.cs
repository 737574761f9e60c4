/*
 * Declares a debug output sink that takes a plain message or a format string with arguments.
 */
namespace PellaRa.LineGene.Models
{
    public interface IAppDebuger
    {
        void Out(string message);
        void Out(string format, params object[] args);
    }
}
