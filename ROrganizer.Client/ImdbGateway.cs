/*
 * Fetches a title page by its numeric link and scrapes the title, rating, release date, genres,
 * keywords, tagline and plot from the parsed HTML using HQuery selectors. It then converts them
 * into an ImdbInfo. Both public Query overloads lead into the private Query(string, ...), which
 * opens a new HNetworkSession on the optional channel for each call. A value that fails to parse
 * stays null and the rest of the lookup still completes.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using HWorld;
using HWorld.Networking;

namespace ROrganizer.Client
{
	public class ImdbGateway
	{
		/// <summary>
		/// Keeps the caller's File and stamps the fresh result with local time; the link comes from
		/// entry.Info, so the incoming entry must already carry Info.
		/// </summary>
		public ImdbEntry Query(HashEntry entry, HNetworkChannel channel = null)
		{
			return new ImdbEntry
			{
				File = entry.File,
				InfoTimestamp = DateTime.Now,
				Info = Query(entry.Info.Link, channel)
			};
		}

		public ImdbInfo Query(HashProposal proposal, HNetworkChannel channel = null)
		{
			return Query(proposal.Link, channel);
		}

		/// <summary>
		/// link is the numeric part only: "tt" is prefixed here, and the same value is spliced into
		/// the selectors below and returned as Id.
		/// </summary>
		private ImdbInfo Query(string link, HNetworkChannel channel)
		{
			var session = new HNetworkSession(null, channel);
			string imdbUri = string.Format("http://www.imdb.com/title/tt{0}/", link);

			using (var data = session.Get(imdbUri))
			{
				var document = data.GetDocument();

				// Each single-value selector takes the first matching text and stays null when
				// nothing matches; the two array queries below give empty arrays instead.
				string imdbTitle = 	HQuery.On(document).Execute("head title").SelectMany(x => x.Descendants<HText>()).Select(x => x.Value.Trim()).FirstOrDefault();
				// A star-bar text such as "7.8/10" keeps only the part before the slash, "7.8".
				string imdbRating = 	HQuery.On(document).Execute("div.general div.info div.starbar-meta b").SelectMany(x => x.Descendants<HText>()).Select(x => x.Value.Split('/')[0].Trim()).FirstOrDefault();
				// The release link's parent text is cut to its first three space-separated words,
				// so "12 March 2004 (USA)" becomes "12 March 2004".
				string imdbPublished = 	HQuery.On(document).Execute("div.info div.info-content a[href='/title/tt" + link+"/releaseinfo']").SelectMany(x => x.Owner.Descendants<HText>()).Select(x => string.Join(" ", x.Value.Trim().Split(' ').Take(3))).FirstOrDefault();
				string[] imdbGenres = HQuery.On(document).Execute("div.info div.info-content a[href]").Where(x => x.Attributes["href"].StartsWith("/Sections/Genres/")).SelectMany(x => x.Descendants<HText>()).Select(x => x.Value.Trim()).ToArray();
				string[] imdbKeywords = 	HQuery.On(document).Execute("div.info div.info-content a[href]").Where(x => x.Attributes["href"].StartsWith("/keyword/")).SelectMany(x => x.Descendants<HText>()).Select(x => x.Value.Trim()).ToArray();
				string imdbTagline = 	HQuery.On(document).Execute("div.info div.info-content a[href='/title/tt" + link+"/taglines']").SelectMany(x => x.Owner.Descendants<HText>()).Select(x => x.Value.Trim()).FirstOrDefault();
				string imdbPlot = 	HQuery.On(document).Execute("div.info div.info-content a[href='/title/tt" + link+"/plotsummary']").SelectMany(x => x.Owner.Descendants<HText>()).Select(x => x.Value.Trim()).FirstOrDefault();

				short? pRating = null;
				// Stored as tenths in a short: "7.8" parses invariantly to 7.8, and times 10 gives
				// 78; an unparsable number leaves Rating null.
				try { pRating = !string.IsNullOrWhiteSpace(imdbRating) ? Convert.ToInt16(decimal.Parse(imdbRating, CultureInfo.InvariantCulture) * 10) : (short?)null; } catch (FormatException) { }

				DateTime? pPublished = null;
				// DateTime.Parse uses the current culture; only a FormatException leads to the
				// fallback below.
				try { pPublished = !string.IsNullOrWhiteSpace(imdbPublished) ? DateTime.Parse(imdbPublished) : (DateTime?)null; } 
				catch (FormatException)
				{
					// Fallback for partial dates such as "March 2004": it needs a four-digit year,
					// skips a leading day number and takes the month only if one is named.
					var match = Regex.Match(imdbPublished, @"((?<month>(January|February|March|April|May|June|July|August|September|October|November|December))|(?<year>[0-9]{4})|[0-9]{1,2}|\s)*", RegexOptions.IgnoreCase);
					// The match begins at the first character, so text that opens with an
					// unrecognized word leaves year empty and Published null; "March 2004" gives
					// year 2004 and month March, so 1 March 2004.
					if (match.Groups["year"].Value.Length == 4)
					{
						pPublished = new DateTime(int.Parse(match.Groups["year"].Value), 1, 1);

						// January and an absent month both keep the 1 January start.
						switch (match.Groups["month"].Value.ToLower())
						{
							case "february": pPublished = pPublished.Value.AddMonths(1); break;
							case "march": pPublished = pPublished.Value.AddMonths(2); break;
							case "april": pPublished = pPublished.Value.AddMonths(3); break;
							case "may": pPublished = pPublished.Value.AddMonths(4); break;
							case "june": pPublished = pPublished.Value.AddMonths(5); break;
							case "july": pPublished = pPublished.Value.AddMonths(6); break;
							case "august": pPublished = pPublished.Value.AddMonths(7); break;
							case "september": pPublished = pPublished.Value.AddMonths(8); break;
							case "october": pPublished = pPublished.Value.AddMonths(9); break;
							case "november": pPublished = pPublished.Value.AddMonths(10); break;
							case "december": pPublished = pPublished.Value.AddMonths(11); break;
						}
					}
				}

				// Tagline and Plot fall back to empty text because ImdbSerializer wraps them in
				// CDATA without a null check.
				return new ImdbInfo
				{
					Id = link,
					Title = imdbTitle,
					Rating = pRating,
					Published = pPublished,
					Genres = imdbGenres,
					Keywords = imdbKeywords,
					Tagline = imdbTagline ?? string.Empty,
					Plot = imdbPlot ?? string.Empty
				};
			}
		}
	}

	/// <summary>
	/// Rating holds tenths of a point, so 78 means 7.8; when built by ImdbGateway, Genres and
	/// Keywords come from ToArray and are empty, never null.
	/// </summary>
	public class ImdbInfo
	{
		public string Id { get; set; }
		public string Title { get; set; }
		public short? Rating { get; set; }
		public DateTime? Published { get; set; }
		public string[] Genres { get; set; }
		public string[] Keywords { get; set; }
		public string Tagline { get; set; }
		public string Plot { get; set; }
	}
}
