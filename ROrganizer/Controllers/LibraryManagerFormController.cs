/*
 * Builds the list of files in the configured folders and filters it by link state. Refresh passes
 * the folder list to a background worker. The worker hashes any file not yet in the hash
 * repository, reads its metadata, and replaces Entries with one Clear and one AddRange. When the
 * folder, commit or file-details dialog reports a change, Reload raises Changed and then
 * refreshes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BrightIdeasSoftware;
using ROrganizer.Client;
using ROrganizer.Controllers.Core;
using ROrganizer.Models;

namespace ROrganizer.Controllers
{
	internal class LibraryManagerFormController : IModelFilter
	{
		private readonly FastObservableCollection<Entry> entries;
		private readonly AsyncWorker worker;

		public LibraryManagerFormController()
		{
			entries = new FastObservableCollection<Entry>();
			// The worker gets no stopped or exceptioner callback, so an exception during a refresh
			// is dropped.
			worker = new AsyncWorker(() => { }, null, null);

			// Posted to the form's message loop, so the filling starts after the form has subscribed.
			var context = SynchronizationContext.Current;
			if (context != null)
				context.Post(x => Refresh(), null);
			else
				Refresh();
		}

		public event EventHandler Changed;

		public FastObservableCollection<Entry> Entries
		{
			get { return entries; }
		}

		public bool HideLinkedFiles { get; set; }

		public bool IsChanged { get; private set; }

		public bool Filter(object modelObject)
		{
			// Keeps every entry unless HideLinkedFiles is set; then it keeps only unlinked ones.
			return HideLinkedFiles == false || ((Entry)modelObject).IsLinked == false;
		}

		public bool CanCommitChanges()
		{
			return new HashRepository().All().Any(x => x.IsChanged);
		}

		public void ManageFolders(IWin32Window owner)
		{
			if (ViewManager.ShowFolderManager(owner))
				Reload();
		}

		public void CommitChanges(IWin32Window owner)
		{
			if (ViewManager.ShowCommit(owner))
				Reload();
		}

		public void ShowDetails(IWin32Window owner, Entry entry)
		{
			if (ViewManager.ShowFileDetails(owner, entry.File))
				Reload();
		}

		private void Reload()
		{
			// Once set, IsChanged stays true for the rest of this controller's life.
			IsChanged = true;
			if (Changed != null)
				Changed(this, EventArgs.Empty);

			Refresh();
		}

		private void Refresh()
		{
			// The folder list is read at call time, on the caller's thread, before the worker
			// starts.
			worker.Execute<string[]>(OnRefreshCallback, ApplicationSettings.GetInstance().GetFolders());
		}

		/// <summary>
		/// Runs on the worker: a file without a stored hash is hashed and its hash saved.
		/// </summary>
		private void OnRefreshCallback(string[] folders)
		{
			var repository = new HashRepository();
			var hasher = new HashFacility();
			var analyzer = new MetaFacility();
			var result = new List<Entry>();

			foreach (var file in FileEnumerator.EnumerateFiles(folders))
			{
				var hash = repository.Get(file);
				if (hash == null)
				{
					hash = hasher.ComputeHash(file);
					repository.SaveOrUpdate(hash);
				}

				var meta = analyzer.AnalyzeFile(file);
				result.Add(new Entry {
					File = file,
					Name = Path.GetFileNameWithoutExtension(file),
					Type = Path.GetExtension(file).TrimStart('.'),
					Size = FileEnumerator.GetFileSize(file),
					Path = Path.GetDirectoryName(file),
					Resolution = meta != null ? new Resolution(meta.Info.Width, meta.Info.Height) : null,
					Runtime = meta != null ? meta.Info.Runtime : 0,
					IsLinked = hash.IsLinked()
				});
			}

			// This runs on the worker thread, so the collection's Reset and Add events are raised
			// there too.
			entries.Clear();
			entries.AddRange(result);
		}

		public class Entry
		{
			public string File { get; set; }
			public string Name { get; set; }
			public string Type { get; set; }
			public long Size { get; set; }
			public string Path { get; set; }
			public Resolution Resolution { get; set; }
			public int Runtime { get; set; }
			public bool IsLinked { get; set; }
		}
	}
}
