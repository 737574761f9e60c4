/*
 * Reads and writes a model as an optional ASCII flag followed by a GZip stream. That stream holds
 * the serialized model and, optionally, a second serialized StringProperties object. Load checks
 * the flag before decompressing and wraps any decoding failure in ModelDeserializeException, whose
 * ErrorCode separates a wrong flag (ErrFlag) from broken content (ErrContent). Saving to a path
 * that already exists writes a temporary file first and swaps it in afterwards.
 */
using System;
using System.Text;
using System.IO;
using System.IO.Compression;
using PellaRa.LineGene.Models.Serialization;

namespace PellaRa.LineGene.Models
{
    /// <summary>
    /// Carries the expected flag and which of the two error codes applies, for callers that report
    /// load failures.
    /// </summary>
    public class ModelDeserializeException: Exception
    {
        public static readonly string ErrFlag = "invalid flag";
        public static readonly string ErrContent = "invalid content";

        public readonly string ModelFlag;
        public readonly string ErrorCode;

        public ModelDeserializeException(string errorCode, string modelFlag)
            : this(errorCode, modelFlag, null)
        {
            ErrorCode = errorCode;
            ModelFlag = modelFlag;
        }

        public ModelDeserializeException(string errorCode, string modelFlag, Exception innerException)
            : base("Failed to load file.", innerException)
        {
            ErrorCode = errorCode;
            ModelFlag = modelFlag;
        }

    }

    public class ModelSerializer<T>
        where T : class
    {
        #region constructor

        public readonly string ModelFlag;

        /// <summary>
        /// A null or empty flag disables both writing and checking the header.
        /// </summary>
        public ModelSerializer(string flag)
        {
            ModelFlag = flag;
        }

        #endregion

        #region Load methods

        public T Load(string path)
        {
            using (var stream = File.OpenRead(path))
            {
                return Load(stream);
            }
        }

        public T Load(string path, out StringProperties exProperties)
        {
            using (var stream = File.OpenRead(path))
            {
                return Load(stream, out exProperties);
            }
        }

        public T Load(Stream stream)
        {
            // Runs outside the try, so a flag mismatch reaches the caller with ErrFlag instead of
            // being rewrapped as ErrContent.
            ValidateModelFlag(stream);

            try
            {
                // Disposing the GZipStream also disposes the passed stream, because it is not
                // opened with leaveOpen.
                using (var zip = new GZipStream(stream, CompressionMode.Decompress))
                {
                    var serializer = SerializationHelper.CreateFormatter(typeof(T));

                    return (T)serializer.Deserialize(zip);
                }
            }
            catch (Exception e)
            {
                throw new ModelDeserializeException(ModelDeserializeException.ErrContent, ModelFlag, e);
            }
        }

        public T Load(Stream stream, out StringProperties exProperties)
        {
            ValidateModelFlag(stream);

            try
            {
                using (var zip = new GZipStream(stream, CompressionMode.Decompress))
                {
                    var serializer = SerializationHelper.CreateFormatter(typeof(T));
                    var model = (T)serializer.Deserialize(zip);

                    serializer = SerializationHelper.CreateFormatter(typeof(StringProperties));
                    // Save writes no property block when its exProperties is null
                    var rest = new MemoryStream();
                    // Everything left after the model is buffered. An empty remainder yields null
                    // properties; otherwise a StringProperties object is read from it.
                    zip.CopyTo(rest);
                    rest.Seek(0, SeekOrigin.Begin);
                    exProperties = rest.Length == 0 ? null : (StringProperties)serializer.Deserialize(rest);

                    return model;
                }
            }
            catch (Exception e)
            {
                throw new ModelDeserializeException(ModelDeserializeException.ErrContent, ModelFlag, e);
            }
        }

        private void ValidateModelFlag(Stream stream)
        {
            if (string.IsNullOrEmpty(ModelFlag))
                return;
            // Reads as many bytes as the flag has characters and compares them as ASCII. For
            // example, a 10-character flag consumes the first 10 bytes and leaves the stream at
            // the start of the GZip data.
            var buffer = new byte[ModelFlag.Length];
            stream.Read(buffer, 0, buffer.Length);
            var fileFlag = System.Text.Encoding.ASCII.GetString(buffer);
            if (fileFlag != ModelFlag)
                throw new ModelDeserializeException(ModelDeserializeException.ErrFlag, ModelFlag);
        }

        #endregion

        #region Save methods

        public void Save(string path, T model, StringProperties exProperties = null)
        {
            // A relative path is resolved against the current directory, and the parent folder is
            // created if it is missing.
            path = System.IO.Path.GetFullPath(path);

            string dir = System.IO.Path.GetDirectoryName(path);
            if (!System.IO.Directory.Exists(dir))
                System.IO.Directory.CreateDirectory(dir);

            string targetPath = path;
            if (File.Exists(path))
            {
                // Opening the existing file for read/write first makes the save throw before
                // anything is written if that file cannot be opened that way.
                using (new FileStream(path, FileMode.Open, FileAccess.ReadWrite))
                { }
                // When a file already exists, the data goes to path.temp first, so a failed write
                // leaves the original untouched.
                targetPath = path + ".temp";
                File.Delete(targetPath);
            }

            try
            {
                using (var stream = new FileStream(targetPath, FileMode.Create))
                {
                    this.Save(stream, model, exProperties); 
                }

                if (targetPath == path)
                    return;

                // The old file is moved to path.bak before the temp file takes its name, and the
                // .bak file is deleted once that move succeeds. If the final move fails, the .bak
                // copy remains.
                var bakFile = path + ".bak";
                if (File.Exists(path))
                {
                    File.Delete(bakFile);
                    File.Move(path, bakFile);
                }
                File.Move(targetPath, path);
                File.Delete(bakFile);
            }
            finally
            {
                // Removes a leftover temp file after a failure. After a successful move the temp
                // name no longer exists, and File.Delete does nothing.
                if (targetPath != path)
                    File.Delete(targetPath);
            }
        }

        public void Save(Stream stream, T model, StringProperties exProperties = null)
        {
            if (!string.IsNullOrEmpty(ModelFlag))
            {
                var flag = System.Text.Encoding.ASCII.GetBytes(ModelFlag);
                stream.Write(flag, 0, flag.Length);
            }

            using (var zip = new GZipStream(stream, CompressionMode.Compress))
            {
                var serializer = SerializationHelper.CreateFormatter(typeof(T));
                serializer.Serialize(zip, model);
                // The properties are compressed into the same GZip stream right after the model;
                // this is the remainder that Load reads back.
                if (exProperties != null)
                {
                    serializer = SerializationHelper.CreateFormatter(typeof(StringProperties));
                    serializer.Serialize(zip, exProperties);
                }
            }
        }

        #endregion
    }
}
