/*
 * Tests NCore's XmlSerializer and FolderPersister. The serializer tests round-trip a Sample graph,
 * with Uri handled by a registered UriFormatter, as well as enums, nullables, structs, null nested
 * objects, null arrays and blank input; registering a second formatter for the same type must
 * throw. The persister test stores strings in a category under both names and Guids, then lists
 * and removes them.
 */
using System;
using System.Text.RegularExpressions;
using NCore.Persisters;
using NCore.Serializers;
using NCoreExample;
using Xunit;

namespace BackEnd.Tests
{
    public class NCoreTests
    {
        public struct Spot
        {
            public int X;
        }

        /// <summary>
        /// Each field is a different kind of value; None and Empty are left null to see what is
        /// read back.
        /// </summary>
        public class Kinds
        {
            public DayOfWeek Day;
            public int? None;
            public int? Some;
            public Spot Spot;
            public Part Empty;
        }

        /// <summary>
        /// Uri needs its own formatter. Each test builds a new serializer because registering the
        /// same type twice throws.
        /// </summary>
        private static XmlSerializer NewSerializer()
        {
            var serializer = new XmlSerializer();
            serializer.RegisterFormatter(typeof(Uri), new UriFormatter());
            return serializer;
        }

        [Fact]
        public void SerializerRoundTripsAnObjectGraph()
        {
            var sample = new Sample { Id = Guid.NewGuid(), Name = "n", Count = 7, Home = new Uri("http://example.com/"), Parts = new[] { new Part { Title = "a", Weight = 1 }, new Part { Title = "b", Weight = 2 } } };
            var serializer = NewSerializer();

            var back = serializer.Deserialize<Sample>(serializer.Serialize<Sample>(sample));

            Assert.Equal(sample.Id, back.Id);
            Assert.Equal("n", back.Name);
            Assert.Equal(7, back.Count);
            Assert.Equal(sample.Home, back.Home);
            Assert.Equal(new[] { "a", "b" }, Array.ConvertAll(back.Parts, p => p.Title));
            Assert.Equal(2, back.Parts[1].Weight);
        }

        [Fact]
        public void EnumsNullablesStructsAndNullObjectsRoundTrip()
        {
            var serializer = NewSerializer();
            var back = serializer.Deserialize<Kinds>(serializer.Serialize<Kinds>(new Kinds { Day = DayOfWeek.Friday, Some = 3, Spot = new Spot { X = 5 } }));
            // Empty was null on write, but reading back must not give null: the check reads
            // Empty.Title and expects it to be null.
            Assert.Equal(new object[] { DayOfWeek.Friday, null, 3, 5, null }, new object[] { back.Day, back.None, back.Some, back.Spot.X, back.Empty.Title });
        }

        [Fact]
        public void NullArrayReadsBackEmpty()
        {
            var serializer = NewSerializer();
            var back = serializer.Deserialize<Sample>(serializer.Serialize<Sample>(new Sample { Home = new Uri("http://example.com/") }));
            // Parts is never set, yet it reads back as an empty array rather than null.
            Assert.Empty(back.Parts);
        }

        [Theory]
        [InlineData(null)]
        [InlineData(" ")]
        public void BlankInputGivesTheDefault(string data)
        {
            var serializer = NewSerializer();
            Assert.Equal(string.Empty, serializer.Deserialize(typeof(string), data));
            Assert.Empty((Part[])serializer.Deserialize(typeof(Part[]), data));
            Assert.Null(serializer.Deserialize<Sample>(data).Name);
        }

        [Fact]
        public void SecondFormatterForOneTypeThrows()
        {
            Assert.Throws<ArgumentException>(() => NewSerializer().RegisterFormatter(typeof(Uri), new UriFormatter()));
            // Registering UriFormatter for Guid also throws ArgumentException.
            Assert.Throws<ArgumentException>(() => NewSerializer().RegisterFormatter(typeof(Guid), new UriFormatter()));
        }

        [Fact]
        public void PersisterStoresByNameAndId()
        {
            var persister = new FolderPersister(Stand.NewFolder());
            var id = Guid.NewGuid();
            persister.Set("c", id, "by id");
            persister.Set("c", "plain", "by name");

            Assert.Equal("by id", persister.Get("c", id));
            Assert.Equal("by name", persister.Get("c", "plain"));
            // The plain Enumerate lists only the Guid-keyed entry, as the Guid's string; a
            // category never written gives an empty list.
            Assert.Equal(new[] { id.ToString() }, persister.Enumerate("c"));
            Assert.Empty(persister.Enumerate("new"));
            // The pattern "plain|-" matches both names: "plain" directly, and the Guid string
            // through its hyphens. That gives 2 entries.
            Assert.Equal(2, persister.Enumerate("c", new Regex("plain|-")).Length);

            persister.Remove("c", id);
            persister.Remove("c", "plain");
            Assert.Null(persister.Get("c", id));
            // "." matches any name, so an empty result shows both removals took effect.
            Assert.Empty(persister.Enumerate("c", new Regex(".")));
        }
    }
}
