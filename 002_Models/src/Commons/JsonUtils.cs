/*
 * Thin wrappers over Newtonsoft.Json's JsonConvert with default settings; WriteJsonToFile
 * serializes the model and overwrites any file already at path.
 */
using System.IO;
using Newtonsoft.Json;

namespace PellaRa.LineGene.Commons
{
    public static class JsonUtils
    {
        public static T DeserializeObject<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static string SerializeObject<T>(T model)
        {
            return JsonConvert.SerializeObject(model);
        }

        public static void WriteJsonToFile<T>(T model, string path)
        {
            File.WriteAllText(path, SerializeObject(model));
        }
    }
}
