/*
 * Main window listing every stored IMDb entry, sorted by title. Toolbar buttons and double-clicks
 * go through Open, which runs a dialog inside ExecuteAndWatch and reloads the list when that
 * dialog returns true. Each row keeps its entry in Tag, so a double-click can hand the selected
 * entries to the details dialog.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ROrganizer.Client;
using ROrganizer.Forms.Core;

namespace ROrganizer.Forms
{
	internal partial class MainForm : Form
	{
		public MainForm()
		{
			InitializeComponent();
			Icon = Program.MainIcon;
			Reload();
		}

		private void Reload()
		{
			lvTitles.Items.Clear();
			// The list is rebuilt from scratch each time. Rating shows tenths with one decimal, so
			// 83 becomes 8.3.
			foreach (var entry in new ImdbRepository().All().OrderBy(x => x.Info.Title))
			{
				var info = entry.Info;
				lvTitles.Items.Add(new ListViewItem(new[] {
					info.Title,
					info.Rating.HasValue ? (info.Rating.Value / 10m).ToString("0.0") : string.Empty,
					info.Published.HasValue ? info.Published.Value.ToShortDateString() : string.Empty,
					string.Join(", ", info.Genres)
				}) { Tag = entry });
			}
		}

		private void Open(Func<IWin32Window, bool> dialog)
		{
			// The dialog gets this form as its owner.
			this.ExecuteAndWatch<IWin32Window>(owner => { if (dialog(owner)) Reload(); }, this);
		}

		private void OnLibraryManager(object sender, EventArgs e)
		{
			Open(ViewManager.ShowLibraryManager);
		}

		private void OnUpdate(object sender, EventArgs e)
		{
			Open(ViewManager.ShowUpdate);
		}

		private void OnProposals(object sender, EventArgs e)
		{
			Open(ViewManager.ShowProposalManager);
		}

		private void OnAbout(object sender, EventArgs e)
		{
			Open(ViewManager.ShowAbout);
		}

		private void OnDoubleClick(object sender, MouseEventArgs e)
		{
			var entries = lvTitles.SelectedItems.Cast<ListViewItem>().Select(x => (ImdbEntry)x.Tag).ToArray();
			// A double-click with no selected row opens nothing.
			if (entries.Length > 0)
				Open(owner => ViewManager.ShowItemDetails(owner, entries));
		}
	}
}
