/*
 * Runs the chosen update steps in order on a background worker and reports progress through
 * Changed. Each step gathers its items, then Run applies an action to each one. Run sets IsChanged
 * when an action reports a change and recomputes Progress as a percentage. Changed fires on the
 * worker thread, after every item and when the worker starts and ends.
 */
using System;
using System.Linq;
using ROrganizer.Client;
using ROrganizer.Controllers.Core;

namespace ROrganizer.Controllers
{
	internal class UpdateFormController
	{
		private readonly AsyncWorker worker;

		public UpdateFormController(Action<Exception> exceptioner = null)
		{
			worker = new AsyncWorker(OnChanged, null, exceptioner);
		}

		public Int32 Progress { get; private set; }

		public Boolean IsChanged { get; private set; }

		public event EventHandler Changed;

		private void OnChanged()
		{
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}

		public Boolean IsWorking
		{
			get { return worker.IsWorking; }
		}

		public Boolean CanCancel()
		{
			return worker.CanStop;
		}

		public void Cancel()
		{
			worker.Stop();
		}

		// The steps run in this order: hash, links, missing titles, all titles.
		public void Start(bool[] steps)
		{
			worker.Execute<bool[]>(OnUpdateCallback, steps);
		}

		private void OnUpdateCallback(bool[] steps)
		{
			// steps needs at least four elements, one per action; a shorter array throws on the
			// worker, and the exception goes to exceptioner.
			Action[] actions = { HashFiles, QueryLinks, DownloadTitles, RefreshTitles };

			for (var i = 0; i < actions.Length; i++)
				if (steps[i])
					actions[i]();
		}

		public void HashFiles()
		{
			var repository = new HashRepository();
			var facility = new HashFacility();
			// Only files with no stored hash are hashed; Except also drops duplicate paths.
			var files = FileEnumerator.EnumerateFiles(ApplicationSettings.GetInstance().GetFolders())
				.Except(repository.All().Select(x => x.File))
				.ToArray();

			Run(files, file => { repository.SaveOrUpdate(facility.ComputeHash(file)); return true; });
		}

		// Entries with a local change keep their link until it is committed.
		public void QueryLinks()
		{
			var repository = new HashRepository();
			var gateway = new HashGateway();

			Run(repository.All().Where(x => !x.IsChanged).ToArray(), entry =>
			{
				// A null reply leaves the entry unsaved and does not count as a change.
				if (gateway.Query(entry) == null)
					return false;

				repository.SaveOrUpdate(entry);
				return true;
			});
		}

		public void DownloadTitles()
		{
			// Maps each file to its stored title id; ToDictionary throws if one file appears
			// twice. A linked entry is then downloaded when it has no title or its link differs
			// from that id.
			var titles = new ImdbRepository().All().ToDictionary(x => x.File, x => x.Info.Id);
			Download(x => !titles.ContainsKey(x.File) || titles[x.File] != x.Info.Link);
		}

		public void RefreshTitles()
		{
			Download(x => true);
		}

		private void Download(Func<HashEntry, bool> filter)
		{
			var repository = new ImdbRepository();
			var gateway = new ImdbGateway();

			Run(new HashRepository().All().Where(x => x.IsLinked() && filter(x)).ToArray(), entry =>
			{
				repository.SaveOrUpdate(gateway.Query(entry));
				return true;
			});
		}

		// Progress counts every item of the step, changed or not.
		private void Run<T>(T[] items, Func<T, bool> action)
		{
			for (var i = 0; i < items.Length; i++)
			{
				if (action(items[i]))
					IsChanged = true;

				// Integer division: 3 items give 33, 66, then 100, and the last item always gives
				// 100. An empty array skips the loop, so it never divides by zero.
				Progress = (100 * (i + 1)) / items.Length;
				OnChanged();
			}
		}
	}
}
