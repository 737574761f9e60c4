/*
 * Empty serializable class with only a parameterless constructor and no state.
 */
using System;

namespace PellaRa.LineGene.Models.Serialization {
    [Serializable]
    class DiscardModel
    {

        public DiscardModel()
        {

        }
        
    }
}
