/*
 * Lists changed hash entries that have a matching IMDb entry, lets the user choose which to
 * commit, and commits the chosen ones through an AsyncWorker. The constructor fills the list by
 * calling Refresh. Commit gets credentials once and hands the worker an array of the chosen
 * changes. For each change, the callback commits it through the gateway; a successful commit is
 * saved to the local repository and removed from the list. After each item, the callback updates
 * Progress and raises Changed.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using ROrganizer.Client;
using ROrganizer.Controllers.Core;

namespace ROrganizer.Controllers
{
    internal class CommitFormController
    {
        private readonly FastObservableCollection<Change> changes;        
        private readonly AsyncWorker worker;

        private HashCredentials credentials;

        public CommitFormController(Action<Exception> exceptioner = null)
        {
            changes = new FastObservableCollection<Change>();
            worker = new AsyncWorker(OnChanged, null, exceptioner);

            Refresh();
        }

        public Int32 Progress { get; private set; }

        public event EventHandler Changed;

        private void OnChanged()
        {
            if (Changed != null)
                Changed(this, EventArgs.Empty);
        }
        
        public FastObservableCollection<Change> Changes
        {
            get { return changes; }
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

        public Boolean CanCommit()
        {
            if (worker.IsWorking == true)
                return false;

            return changes.Any(x => x.Chosen);
        }

        public void Commit(IWin32Window owner)
        {
            // Credentials are cached after the first prompt; if the prompt yields null, nothing is
            // committed and the next call prompts again.
            if (credentials == null)
                credentials = ViewManager.ShowCredentials(owner, true);

            if (credentials != null)
            {
                var selected = changes.Where(change => change.Chosen);

                if (selected.Any() == true)
                    worker.Execute<Change[]>(OnCommitCallback, selected.ToArray());
            }
        }

        /// <summary>
        /// The parameter shadows the field; the loop walks this array copy, so removing items from
        /// the shared collection does not disturb iteration.
        /// </summary>
        private void OnCommitCallback(Change[] changes)
        {
            var repository = new HashRepository();
            var gateway = new HashGateway();
            var counter = 0;

            foreach (var change in changes)
            {                
                if (gateway.Commit(credentials, change.Entry) == true)
                {
                    repository.SaveOrUpdate(new[] { change.Entry });
                    this.changes.Remove(change);
                }

                // Integer percentage of processed items, failures included: with 3 changes it goes
                // 33, 66, 100.
                Progress = (100 * ++counter) / changes.Length;
                OnChanged();
            }
        }

        private void Refresh()
        {
            var hrepository = new HashRepository();
            var irepository = new ImdbRepository();

            // Only entries flagged IsChanged are taken, and the inner join on File drops any hash
            // entry without an IMDb entry.
            var query = from hentry in hrepository.All().Where(x => x.IsChanged)
                        join ientry in irepository.All() on hentry.File equals ientry.File
                        select new Change {
                            Title = ientry.Info.Title,
                            Hash = hentry.Info.Hash,
                            Chosen = true,
                            Entry = hentry
                        };

            changes.Clear();
            changes.AddRange(query);
        }

        [DebuggerDisplay("{Title}")]
        public class Change
        {
            public String Title { get; set; }
            public String Hash { get; set; }
            public Boolean Chosen { get; set; }

            public HashEntry Entry { get; set; }
        }
    }
}
