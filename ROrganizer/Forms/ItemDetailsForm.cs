/*
 * Lists the details of one or more IMDb entries in a read-only box, with eight lines per entry and
 * the last one blank as a separator.
 */
using System.Linq;
using System.Windows.Forms;
using ROrganizer.Client;

namespace ROrganizer.Forms
{
	internal partial class ItemDetailsForm : Form
	{
		public ItemDetailsForm(ImdbEntry[] entries)
		{
			InitializeComponent();
			Icon = Program.MainIcon;

			// Rating is kept in tenths: 75 shows as "7.5/10". A missing rating or date leaves only
			// its label.
			tbDetails.Lines = entries.Select(x => x.Info).SelectMany(x => new[] {
				x.Title,
				"Rating: " + (x.Rating.HasValue ? (x.Rating.Value / 10m).ToString("0.0") + "/10" : string.Empty),
				"Published: " + (x.Published.HasValue ? x.Published.Value.ToShortDateString() : string.Empty),
				"Genres: " + string.Join(", ", x.Genres),
				"Keywords: " + string.Join(", ", x.Keywords),
				"Tagline: " + x.Tagline,
				"Plot: " + x.Plot,
				string.Empty
			}).ToArray();
		}
	}
}
