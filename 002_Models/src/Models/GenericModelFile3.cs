/*
 * Binds a file path and model flag from BaseModelFile to ModelSerializer2 to load and save one
 * model of type T. After each operation it passes the model to SetFileName as IWithFileName.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization;
using globalLocal = global::LineGene.Localization;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models
{
    public class GenericModelFile3<T> : BaseModelFile, IModelFile<T>
        where T : class, ISerializable
    {
        public GenericModelFile3(string filePath, string modelFlag)
            : base(filePath, modelFlag)
        {
        }

        /// <summary>
        /// ”√”⁄¡˜≥Ã
        /// </summary>
        public virtual T Load()
        {
            try
            {
                ModelSerializer2<T> serializer = new ModelSerializer2<T>(ModelFlag);
                T model = serializer.Load(FilePath);
                this.SetFileName(model as IWithFileName);
                return model;
            }
            catch (ModelDeserializeException ex)
            {
                // Only deserialization failures are wrapped with the file path. Errors from
                // opening the file arise outside ModelSerializer2's catch and reach the caller
                // unwrapped.
                throw new ModelFileLoadException(this.FilePath, ex);
            }
        }

        public virtual void Save(T data)
        {
            ModelSerializer2<T> serializer = new ModelSerializer2<T>(ModelFlag);
            serializer.Save(FilePath, data);
            this.SetFileName(data as IWithFileName);
        }

    }
}
