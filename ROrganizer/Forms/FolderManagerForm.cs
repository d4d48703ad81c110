/*
 * Edits the folder list held in the shared ApplicationSettings instance. Add and Remove change the
 * settings and the list box together, and only OK writes the settings with Persist.
 */
using System;
using System.Windows.Forms;
using ROrganizer.Client;

namespace ROrganizer.Forms
{
	internal partial class FolderManagerForm : Form
	{
		private readonly ApplicationSettings settings;

		public FolderManagerForm()
		{
			InitializeComponent();
			Icon = Program.MainIcon;

			settings = ApplicationSettings.GetInstance();
			lbFolders.Items.AddRange(settings.GetFolders());
		}

		private void OnAdd(object sender, EventArgs e)
		{
			using (var dialog = new FolderBrowserDialog())
			{
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					settings.AddFolder(dialog.SelectedPath);
					lbFolders.Items.Add(dialog.SelectedPath);
				}
			}
		}

		private void OnRemove(object sender, EventArgs e)
		{
			if (lbFolders.SelectedItem == null)
				return;

			// The settings are changed first, by the same path string the list box shows.
			settings.RemoveFolder((string)lbFolders.SelectedItem);
			lbFolders.Items.Remove(lbFolders.SelectedItem);
		}

		private void OnOK(object sender, EventArgs e)
		{
			ApplicationSettings.Persist(settings);
		}
	}
}
