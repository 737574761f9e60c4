/*
 * Pairs a loaded model with the string properties stored in the same file, as returned by
 * GenericModelFile2.Load.
 */
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    public class ModelFile2Data<T> where T : class, ISerializable
    {
        public T Model { get; protected set; }
        public StringProperties Properties { get; protected set; }

        public ModelFile2Data(T model, StringProperties properties)
        {
            this.Model = model;
            this.Properties = properties;
        }
    }
}
