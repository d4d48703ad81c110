/*
 * Round-trips a Sample through NCore's XmlSerializer and a FolderPersister rooted at args[0].
 * UriFormatter writes Uri values as one href value. The same XML is stored under two keys in
 * "samples", one the Guid and one "example". The names are listed, both copies are read back and
 * printed, then "example" is removed and the names are listed again.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using NCore;
using NCore.Persisters;
using NCore.Serializers;

namespace NCoreExample
{
    public class Sample
    {
        public Guid Id;
        public string Name;
        public int Count;
        public Part[] Parts;
        public Uri Home;
    }

    public class Part
    {
        public string Title;
        public double Weight;
    }

    /// <summary>
    /// Writes a Uri as one "href" attribute.
    /// </summary>
    public class UriFormatter : NObjectFormatter
    {
        public override object Parse(IDictionary<string, string> values)
        {
            // A missing "href" key throws KeyNotFoundException.
            return new Uri(values["href"]);
        }

        public override IDictionary<string, string> Format(object value)
        {
            return new Dictionary<string, string> { { "href", value.ToString() } };
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            var serializer = new XmlSerializer();
            // Registered before Serialize, so Home is written through UriFormatter.
            serializer.RegisterFormatter(typeof(Uri), new UriFormatter());

            var sample = new Sample
            {
                Id = Guid.NewGuid(),
                Name = "Example",
                Count = 42,
                Parts = new[] { new Part { Title = "First", Weight = 1.5 }, new Part { Title = "Second", Weight = 2 } },
                Home = new Uri("http://example.com/home")
            };

            string xml = serializer.Serialize<Sample>(sample);
            Console.WriteLine(xml);

            var persister = new FolderPersister(args[0]);
            persister.Set("samples", sample.Id, xml);
            persister.Set("samples", "example", xml);
            // The pattern "." matches any name with at least one character.
            Print("Stored", persister.Enumerate("samples", new Regex(".")));

            // Both keys hold the same XML, so both Show calls print the same values.
            Show(serializer.Deserialize<Sample>(persister.Get("samples", sample.Id)));
            Show(serializer.Deserialize<Sample>(persister.Get("samples", "example")));

            persister.Remove("samples", "example");
            Print("After removing example", persister.Enumerate("samples", new Regex(".")));
        }

        private static void Print(string title, string[] names)
        {
            Console.WriteLine(title + ":");
            foreach (string name in names)
                Console.WriteLine("  " + name);
        }

        private static void Show(Sample sample)
        {
            Console.WriteLine("Id={0} Name={1} Count={2} Home={3}", sample.Id, sample.Name, sample.Count, sample.Home);
            // A Sample with null Parts throws here.
            foreach (Part part in sample.Parts)
                Console.WriteLine("  Part {0} {1}", part.Title, part.Weight);
        }
    }
}
