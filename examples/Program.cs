/*
 * Takes exactly two paths, an input JSON file and an output file, and returns 2 on wrong usage and
 * 0 after printing. The output file is written first and then opened for type detection and loaded
 * again. Every printed value therefore comes from the saved file and not from the in-memory
 * conversion.
 */
using System;
using System.IO;
using System.Linq;
using PellaRa.LineGene.Models;
using Json = PellaRa.LineGene.Models.JsonModel;

namespace ModelsExample
{
    /// <summary>
    /// Loads a JSON experiment, converts it to the domain Experiment, saves that as an experiment file with an extra
    /// property, detects the written file's type, loads it back and prints it.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            // Any other argument count prints usage and exits with code 2 before any file is
            // touched.
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: ModelsExample <experiment.json> <output.pcrbfq>");
                return 2;
            }

            Json.Experiment json = ModelFileHelper.CreateModelFile3<Json.Experiment>(args[0]).Load();
            Experiment converted = json.Convert();
            var properties = new StringProperties { ["Operator"] = "example" };
            ModelFileHelper.CreateModelFile2<Experiment>(args[1]).Save(converted, properties);

            Type fileType;
            // The using block closes the stream before Load opens the file again.
            using (var stream = File.OpenRead(args[1]))
            {
                fileType = ModelFileHelper.DetectModelType(stream);
            }
            var data = ModelFileHelper.CreateModelFile2<Experiment>(args[1]).Load();
            Experiment e = data.Model;

            // The null-conditional prints an empty type name when detection returns null.
            Console.WriteLine("File type: " + fileType?.FullName);
            Console.WriteLine("Name: " + e.Experiment_Property.Name);
            Console.WriteLine("Type: " + e.Experiment_Property.ExperimentType);
            var plateType = e.Plate.PlateType;
            Console.WriteLine($"Plate: {plateType.WellCount} wells ({plateType.ColumnCount} x {plateType.RowCount})");
            Console.WriteLine("Used wells:");
            foreach (var well in e.Plate.Wells.Where(w => w.IsUsed()))
            {
                // A well whose SampleId has no match in the sample collection prints an empty name
                // through sample?.SampleName.
                var sample = e.Sample_Collection.FirstOrDefault(s => s.SampleId == well.SampleId);
                var assays = well.Tasks.SelectMany(t => t.AssayTasks)
                    .Select(t => $"{t.Assay.Detector.Name}/{t.Assay.Name} {t.Assay.Dye.Name} {t.TaskType}");
                Console.WriteLine($"  {well.Name}: {well.SampleId} \"{sample?.SampleName}\": {string.Join(", ", assays)}");
            }
            Console.WriteLine("Used channels: " + string.Join(", ", e.GetPlateUsedChannels()));
            Console.WriteLine("Raw data cycles: " + e.RawData.Count);
            Console.WriteLine("Operator: " + data.Properties["Operator"]);
            Console.WriteLine("SaveTime: " + data.Properties["SaveTime"]);
            return 0;
        }
    }
}
