/*
 * Reads and writes models of type T as JSON through JsonUtils. Loading first treats the stream as
 * a zip archive and deserializes its entries through a temporary file. If that fails, it rewinds
 * and parses the whole stream as JSON text, and a failure in either path becomes a
 * ModelDeserializeException. Saving to an existing path writes a temporary file first and moves
 * the old file aside only after the new content is written.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.IO.Compression;
using System.Xml.Serialization;
using PellaRa.LineGene.Commons;

namespace PellaRa.LineGene.Models
{
    public class ModelSerializer2<T> where T : class
    {
        public readonly string ModelFlag;

        public ModelSerializer2(string flag)
        {
            ModelFlag = flag;
        }

        public T Load(string path)
        {
            using (FileStream fs = File.OpenRead(path))
                return Load(fs);
        }

        public T Load(Stream stream)
        {
            ValidateModelFlag(stream);
            try
            {
                try
                {
                    T result;
                    result = default(T);
                    // Every entry is extracted to the same fixed file in the temp folder,
                    // overwriting it each time, so with several entries the result comes from the
                    // last one.
                    String tempPath = Path.GetTempPath();
                    String zipPath = Path.Combine(tempPath, "temp.abfqtemp");
                    using (ZipArchive archive = new ZipArchive(stream, ZipArchiveMode.Read))
                    {
                        foreach (ZipArchiveEntry entry in archive.Entries)
                        {
                            entry.ExtractToFile(zipPath, true);
                            using (FileStream fStream = File.OpenRead(zipPath))
                            {
                                using (StreamReader reader = new StreamReader(fStream))
                                {
                                    result = JsonUtils.DeserializeObject<T>(reader.ReadToEnd());
                                }
                            }
                        }
                    }
                    File.Delete(zipPath);
                    return result;
                }
                catch (Exception ex)
                {
                    // This fallback handles plain JSON. It needs a seekable stream, and disposing
                    // the reader closes the stream.
                    stream.Seek(0, SeekOrigin.Begin);
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        return JsonUtils.DeserializeObject<T>(reader.ReadToEnd());
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ModelDeserializeException(ModelDeserializeException.ErrContent, ModelFlag, ex);
            }
        }

        void ValidateModelFlag(Stream stream)
        {
        }

        public void Save(string path, T model)
        {
            path = Path.GetFullPath(path);
            string dir = Path.GetDirectoryName(path);
            if (!Directory.Exists(dir))
                Directory.CreateDirectory(dir);

            string tempPath = path;
            // Opening the existing file for read and write throws if another process holds it, so
            // a locked target fails before anything is written.
            if (File.Exists(path))
            {
                // ºÏ≤È£¨ «∑Ò±ª’º”√£¨»Áπ˚±ª’º”√£¨≤¢Œﬁ∑®»°µ√øÿ÷∆»®£¨‘Ú÷Æƒ¨»œª·Ã· æŒﬁ‘∫∑≥£
                using (new FileStream(path, FileMode.Open, FileAccess.ReadWrite)) { }
                tempPath = path + ".temp";
                File.Delete(tempPath);
            }
            try
            {
                JsonUtils.WriteJsonToFile<T>(model, tempPath);

                // When no file existed, the JSON was written straight to path and nothing needs
                // moving.
                if (tempPath == path) return;
                // The steps run in order: old file to .bak, new file into place, then .bak
                // deleted. If the second move fails, the original remains as .bak.
                string bakPath = path + ".bak";
                // ‘≠¿¥µƒŒƒº˛£¨ø…ƒ‹±ª“∆≥˝
                if (File.Exists(path))
                {
                    File.Delete(bakPath);
                    File.Move(path, bakPath);
                }

                // Ã◊Ω”–¬µƒŒƒº˛
                File.Move(tempPath, path);
                // …æ≥˝±∏∑›
                File.Delete(bakPath);
            }
            finally
            {
                // »∑±£¡Ÿ ±–¬µƒŒƒº˛“ª∂®±ª…æ≥˝
                if (tempPath != path) File.Delete(tempPath);
            }
        }

        /// <summary>
        /// Writes the JSON as UTF-8 bytes with no zip wrapper and closes the stream, so the caller
        /// cannot use it afterwards.
        /// </summary>
        public void Save(Stream stream, T model)
        {
            string str = JsonUtils.SerializeObject<T>(model);
            byte[] byData = System.Text.Encoding.UTF8.GetBytes(str);
            stream.Write(byData, 0, byData.Count());
            stream.Flush();
            stream.Close();
        }
    }
}
