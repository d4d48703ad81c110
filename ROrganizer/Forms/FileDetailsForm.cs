/*
 * Shows a file's path, size, resolution, runtime, hash and link, and lets the user replace the
 * link. The constructor uses the stored hash entry or computes one. OnOK reduces the typed link to
 * its first run of digits and, if that is new, runs SetLink through ExecuteAndWatch to save the
 * entry and the queried title.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ROrganizer.Client;
using ROrganizer.Forms.Core;
using ROrganizer.Models;

namespace ROrganizer.Forms
{
	internal partial class FileDetailsForm : Form
	{
		private readonly HashEntry hash;

		public FileDetailsForm(string path)
		{
			InitializeComponent();
			Icon = Program.MainIcon;

			// The repository's entry is used when present; the file is hashed only when Get
			// returns null.
			hash = new HashRepository().Get(path) ?? new HashFacility().ComputeHash(path);
			// A null result from AnalyzeFile shows resolution and runtime as unknown.
			var meta = new MetaFacility().AnalyzeFile(path);
			tbInfo.Lines = new[] {
				"Path: " + path,
				"Size: " + Formatter.FormatSize(FileEnumerator.GetFileSize(path)),
				"Resolution: " + (meta != null ? Formatter.FormatResolution(new Resolution(meta.Info.Width, meta.Info.Height)) : "unknown"),
				"Runtime: " + (meta != null ? Formatter.FormatRuntime(meta.Info.Runtime) : "unknown"),
				"Hash: " + hash.Info.Hash,
				"Link: " + hash.Info.Link
			};
			tbLink.Text = hash.Info.Link;
		}

		private void OnOK(object sender, EventArgs e)
		{
			// The number of the title id: "tt0133093" and a title's address give "0133093".
			var link = Regex.Match(tbLink.Text, @"\d+").Value;
			// No digits, or the link already stored, gives Cancel and saves nothing.
			if (link.Length == 0 || link == hash.Info.Link)
				DialogResult = DialogResult.Cancel;
			else
				this.ExecuteAndWatch<string>(SetLink, link);
		}

		private void SetLink(string link)
		{
			// IsChanged is set before saving, and the title query uses the entry with the new
			// link.
			hash.Info.Link = link;
			hash.IsChanged = true;
			new HashRepository().SaveOrUpdate(hash);
			new ImdbRepository().SaveOrUpdate(new ImdbGateway().Query(hash));
		}
	}
}
