using System.IO;
using PellaRa.LineGene.Models;
using Xunit;

namespace PellaRa.LineGene.Models.Tests
{
    public class ModelFileTests
    {
        [Fact]
        public void QcSettingSavesAndLoads()
        {
            var setting = new QcSetting();
            string path = Path.GetTempFileName();
            ModelFileHelper.CreateModelFile<QcSetting>(path).Save(setting);
            var loaded = ModelFileHelper.CreateModelFile<QcSetting>(path).Load();
            Assert.True(setting.AreEqual(loaded));
        }
    }
}
