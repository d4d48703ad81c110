/*
 * Lists the controller's pending changes as checkable items. Each item is tagged with its Change,
 * so checking an item updates Chosen and the button state. The controller's collection and state
 * events are mirrored onto the list, the progress bar and the buttons. Closing unsubscribes,
 * cancels a running commit and sets the result.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Forms;
using ROrganizer.Controllers;
using ROrganizer.Forms.Core;

namespace ROrganizer.Forms
{
	internal partial class CommitForm : Form
	{
		private readonly CommitFormController controller;

		private bool committed;

		public CommitForm()
		{
			this.controller = new CommitFormController(e => OnException(this, e));

			InitializeComponent();
			Icon = Program.MainIcon;

			// Existing changes are listed before subscribing, so later events only add to or
			// remove from them.
			AddItems(controller.Changes);
			controller.Changes.CollectionChanged += OnChanged;
			controller.Changed += OnStateChanged;
			UpdateState();
		}

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			controller.Changes.CollectionChanged -= OnChanged;
			controller.Changed -= OnStateChanged;
			if (controller.CanCancel())
				controller.Cancel();

			// OK tells the caller that at least one change was committed.
			DialogResult = committed ? DialogResult.OK : DialogResult.Cancel;
		}

		private void AddItems(IEnumerable changes)
		{
			foreach (CommitFormController.Change change in changes)
				lvChanges.Items.Add(new ListViewItem(new[] { change.Title, change.Hash }) { Checked = change.Chosen, Tag = change });
		}

		private void UpdateState()
		{
			btnCommit.Enabled = controller.CanCommit();
			btnCancel.Enabled = controller.CanCancel();
			lvChanges.Enabled = !controller.IsWorking;
		}

		// The worker raises the collection's events and Changed on its own thread.
		private void OnChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Off the UI thread, SynchronizeInvocation posts this same handler and returns false,
			// so the body runs once, on the UI thread.
			if (this.SynchronizeInvocation<NotifyCollectionChangedEventArgs>(OnChanged, sender, e))
			{
				if (e.Action == NotifyCollectionChangedAction.Reset)
					lvChanges.Items.Clear();
				if (e.OldItems != null)
				{
					// ToArray takes the matches first, because the item collection can't be
					// changed while it is being enumerated.
					foreach (var item in lvChanges.Items.Cast<ListViewItem>().Where(x => e.OldItems.Contains(x.Tag)).ToArray())
						lvChanges.Items.Remove(item);
					// A removed item counts as committed.
					committed = true;
				}
				if (e.NewItems != null)
					AddItems(e.NewItems);
			}
		}

		private void OnStateChanged(object sender, EventArgs e)
		{
			if (this.SynchronizeInvocation<EventArgs>(OnStateChanged, sender, e))
			{
				pbProgress.Value = controller.Progress;
				UpdateState();
			}
		}

		private void OnException(object sender, Exception e)
		{
			if (this.SynchronizeInvocation<Exception>(OnException, sender, e))
				MessageBox.Show(this, e.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		private void OnItemChecked(object sender, ItemCheckedEventArgs e)
		{
			((CommitFormController.Change)e.Item.Tag).Chosen = e.Item.Checked;
			UpdateState();
		}

		private void OnCommit(object sender, EventArgs e)
		{
			this.ExecuteAndWatch<CommitForm>(controller.Commit, this);
		}

		private void OnCancel(object sender, EventArgs e)
		{
			controller.Cancel();
		}
	}
}
