/*
 * Tracks a run's progress: not run, running or completed.
 */
namespace PellaRa.LineGene.Models
{
    public enum RunStatus { NotRun = 0, Running = 1, Completed = 2 }
}
