/*
 * Records the wells that matched a QC rule for an assay; Wells is created empty on first read,
 * even after being set to null.
 */
using System.Collections.Generic;

namespace PellaRa.LineGene.Models
{
    public class QcRuleResult
    {
        public string RuleId { get; set; }
        public Assay Assay { get; set; }
        List<int> _wells;
        public List<int> Wells {
            get{
                if (_wells == null) _wells = new List<int>();
                return _wells;
            }
            set { _wells = value; }
        }
    }
}
