/*
 * Declares file-backed model stores for serializable classes and a contract for objects that carry
 * a file name. IModelFile loads and saves the object itself. IModelFile2 wraps a loaded object in
 * ModelFile2Data and adds a save overload that also takes StringProperties.
 */
using System.Runtime.Serialization;

namespace PellaRa.LineGene.Models
{
    public interface IModelFile<T> where T : class, ISerializable
    {
        string FilePath { get; }

        bool Exists();

        T Load();

        void Save(T data);
    }

    public interface IModelFile2<T> where T : class, ISerializable
    {
        string FilePath { get; }

        bool Exists();

        ModelFile2Data<T> Load();

        void Save(T data);

        void Save(T data, StringProperties properties);
    }

    public interface IWithFileName
    {
        string FileName { get; set; }
    }
}
