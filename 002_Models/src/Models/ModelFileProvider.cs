/*
 * File wrappers that load and save a serializable model at a fixed path through ModelSerializer,
 * tagged with a model flag. GenericModelFile handles the model alone. GenericModelFile2 also reads
 * and writes a StringProperties set stored with it and stamps a save time on each save. After a
 * load or save, both give the model its path through IWithFileName, and a
 * ModelDeserializeException during a load is rethrown as a ModelFileLoadException that names the
 * path. BaseModelFile holds the shared path and flag.
 */
using System;
using System.Runtime.Serialization;
using System.IO;
using System.IO.Compression;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models
{
    public class GenericModelFile<T>: BaseModelFile, IModelFile<T> where T: class, ISerializable
    {
        public GenericModelFile(string filePath, string modelFlag) : base(filePath, modelFlag)
        {
        }

        public virtual T Load()
        {
            try
            {
                ModelSerializer<T> serializer = new ModelSerializer<T>(ModelFlag);
                // Only ModelDeserializeException is wrapped; other exception types pass through
                // unchanged.
                T model = serializer.Load(FilePath);
                
                // set filename
                SetFileName(model as IWithFileName);

                return model;
            }
            catch (ModelDeserializeException e)
            {
                throw new ModelFileLoadException(FilePath, e);
            }
        }

        public virtual void Save(T data)
        {
            ModelSerializer<T> serializer = new ModelSerializer<T>(ModelFlag);
            // SetFileName runs only after Save returns, so a save that throws leaves the model's
            // FileName as it was.
            serializer.Save(FilePath, data);

            // set filename
            SetFileName(data as IWithFileName);
        }
    }

    public class GenericModelFile2<T>: BaseModelFile, IModelFile2<T> where T: class, ISerializable
    {
        public GenericModelFile2(string filePath, string modelFlag) : base(filePath, modelFlag)
        {
        }

        public ModelFile2Data<T> Load()
        {
            try
            {
                ModelSerializer<T> serializer = new ModelSerializer<T>(ModelFlag);
                StringProperties properties = null;
                T model = serializer.Load(FilePath, out properties);
                
                // set filename
                SetFileName(model as IWithFileName);

                return new ModelFile2Data<T>(model, properties);
            }
            catch (ModelDeserializeException e)
            {
                throw new ModelFileLoadException(FilePath, e);
            }
        }

        public void Save(T data)
        {
            Save(data, null);
        }

        /// <summary>
        /// 保存实验数据文件
        /// </summary>
        /// <param name="data"></param>
        /// <param name="properties">保存的额外属性</param>
        public void Save(T data, StringProperties properties)
        {
            // A null set is replaced by a new one; a set passed in by the caller is modified in
            // place. SaveTime is overwritten with the local time on every save, and the slashes in
            // the format follow the current culture's date separator.
            if (properties == null) properties = new StringProperties();
            properties["SaveTime"] = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");

            ModelSerializer<T> serializer = new ModelSerializer<T>(ModelFlag);
            serializer.Save(FilePath, data, properties);

            // set filename
            SetFileName(data as IWithFileName);
        }
    }

    /// <summary>
    /// 模型文件
    /// </summary>
    public class BaseModelFile
    {
        protected readonly string ModelFlag;
        /// <summary>
        /// 模型文件文件路径
        /// </summary>
        public string FilePath { get; private set; }

        protected BaseModelFile(string filePath, string modelFlag)
        {
            this.FilePath = filePath;
            this.ModelFlag = modelFlag;
        }

        /// <summary>
        /// 判断文件是否存在
        /// </summary>
        /// <returns></returns>
        public bool Exists()
        {
            return File.Exists(FilePath);
        }

        /// <summary>
        /// Models that do not implement IWithFileName arrive as null and are skipped.
        /// </summary>
        protected void SetFileName(IWithFileName data)
        {
            if (data != null)
            {
                data.FileName = FilePath;
            }
        }
    }

    public class ModelFileLoadException : Exception
    {
        /// <summary>
        /// The message comes from I18nHelper with the path filled in, and the original exception is
        /// kept as InnerException.
        /// </summary>
        public ModelFileLoadException(string filePath, Exception innerException):base(I18nHelper.GetMessage("FailedToLoadModelFileA", filePath), innerException)
        {
        }
    }
}
