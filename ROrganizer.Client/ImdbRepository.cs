/*
 * Persists ImdbEntry objects as HashEntry elements of one XML document held by ApplicationData,
 * keyed by the File path. Each repository method opens an ApplicationData session for that
 * document, loads it, and hands it to ImdbSerializer. SaveOrUpdate alone writes the changed
 * document back. Reads leave out entries whose file no longer exists on disk.
 */
using System;
using System.Linq;
using System.Xml.Linq;

namespace ROrganizer.Client
{
	public class ImdbRepository
	{
		public ImdbEntry[] All()
		{
			using (ApplicationData.OpenSession(ApplicationData.ImdbRepository))
			{
				var xdocument = ApplicationData.GetDocument(ApplicationData.ImdbRepository);
				var serializer = new ImdbSerializer();
				var items = serializer.Deserialize(xdocument);
				// Entries for missing files are filtered out of the result only; they remain in
				// the stored document.
				return items.Where(x => System.IO.File.Exists(x.File)).ToArray();
			}
		}

		public ImdbEntry Get(string filename)
		{
			using (ApplicationData.OpenSession(ApplicationData.ImdbRepository))
			{
				var xdocument = ApplicationData.GetDocument(ApplicationData.ImdbRepository);
				var serializer = new ImdbSerializer();
				// The name is lowercased before an exact comparison, so only entries stored with a
				// lowercase File are found.
				var entry = serializer.Deserialize(xdocument, filename.ToLower());

				if (entry == null || !System.IO.File.Exists(entry.File)) 
					return null;

				return entry;
			}
		}

		public void SaveOrUpdate(params ImdbEntry[] entries)
		{
			using (ApplicationData.OpenSession(ApplicationData.ImdbRepository))
			{
				var xdocument = ApplicationData.GetDocument(ApplicationData.ImdbRepository);
				var serializer = new ImdbSerializer();
				serializer.Update(xdocument, entries);
				ApplicationData.UpdateDocument(ApplicationData.ImdbRepository, xdocument);
			}
		}
	}

	internal class ImdbSerializer
	{
		public ImdbEntry[] Deserialize(XDocument document)
		{
			// Reads every child of the root in document order.
			var entries = document.Root.Elements().Select(element => Deserialize(element));
			return entries.ToArray();
		}

		public ImdbEntry Deserialize(XDocument document, string file)
		{
			// Yields the first element whose File text equals file exactly, or null when there is
			// none.
			var entries = document.Root.Elements().Where(element => element.Element("File").Value == file).Select(element => Deserialize(element));
			return entries.FirstOrDefault();
		}

		private static ImdbEntry Deserialize(XElement element)
		{
			// InfoTimestamp is converted to UTC on read, while ImdbGateway stamps local time;
			// empty Rating or Published text becomes null, matching how Serialize writes absent
			// values.
			return new ImdbEntry
			{
				File = element.Element("File").Value,
				InfoTimestamp = DateTime.Parse(element.Element("InfoTimestamp").Value).ToUniversalTime(),

				Info = new ImdbInfo
				{
					Id = element.Element("Id").Value,
					Title = element.Element("Title").Value,
					Rating = !string.IsNullOrWhiteSpace(element.Element("Rating").Value) ? short.Parse(element.Element("Rating").Value) : (short?)null,
					Published = !string.IsNullOrWhiteSpace(element.Element("Published").Value) ? DateTime.Parse(element.Element("Published").Value) : (DateTime?)null,
					Tagline = element.Element("Tagline").Value,
					Plot = element.Element("Plot").Value,
					Genres = element.Elements("Genre").Select(x => x.Value).ToArray(),
					Keywords = element.Elements("Keyword").Select(x => x.Value).ToArray()
				}
			};
		}

		public void Update(XDocument document, params ImdbEntry[] entries)
		{
			foreach (var entry in entries)
			{
				// File is compared as is, without lowercasing; when entries holds the same File
				// twice, the later entry replaces the element the earlier one just added.
				var element = document.Root.Elements().FirstOrDefault(x => x.Element("File").Value == entry.File);
				var serialized = Serialize(entry);

				if (element != null) 
					element.ReplaceWith(serialized);
				else 
					document.Root.Add(serialized);
			}
		}

		/// <summary>
		/// Title, tagline and plot go into CDATA, a null Title as empty text; Genres and Keywords
		/// become repeated elements and must not be null.
		/// </summary>
		private static XElement Serialize(ImdbEntry entry)
		{
			// Rating and Published are written with ToString in the current culture and read back
			// with short.Parse and DateTime.Parse, so both sides depend on the same culture.
			return new XElement("HashEntry",
				new XElement("File", new XCData(entry.File)),
				new XElement("InfoTimestamp", entry.InfoTimestamp),

				new XElement("Id", entry.Info.Id),
				new XElement("Title", new XCData(entry.Info.Title ?? string.Empty)),
				new XElement("Rating", !entry.Info.Rating.HasValue ? string.Empty : entry.Info.Rating.Value.ToString()),
				new XElement("Published", !entry.Info.Published.HasValue ? string.Empty : entry.Info.Published.Value.ToString()),
				new XElement("Tagline", new XCData(entry.Info.Tagline)),
				new XElement("Plot", new XCData(entry.Info.Plot)),
				entry.Info.Genres.Select(genre => new XElement("Genre", genre)),
				entry.Info.Keywords.Select(keyword => new XElement("Keyword", keyword))
			);
		}
	}
}
