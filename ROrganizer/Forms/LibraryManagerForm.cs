/*
 * Shows the controller's entries in an ObjectListView, filtered by the controller itself, and
 * forwards toolbar, checkbox and double-click actions to the controller. The constructor wires
 * everything in order: groups, then filter, then the object list, then event subscriptions.
 * Afterwards, collection events patch the list item by item, while the controller's Changed event
 * triggers a full rebuild.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;
using BrightIdeasSoftware;
using ROrganizer.Controllers;
using ROrganizer.Forms.Core;
using ROrganizer.Models;

namespace ROrganizer.Forms 
{
	internal partial class LibraryManagerForm : Form 
	{
		private readonly LibraryManagerFormController controller;
		private readonly GroupManager<LibraryManagerFormController.Entry, object> grouper;

		public LibraryManagerForm() 
		{
			this.controller = new LibraryManagerFormController();

			InitializeComponent();
			Icon = Program.MainIcon;
			
			grouper = new GroupManager<LibraryManagerFormController.Entry, object>(olvFiles, null);
			// Each View menu item is bound to a column, with a group key, and optionally a cell
			// format and a group title.
			InitializeGroups();

			olvFiles.ModelFilter = controller;
			olvFiles.UseFiltering = true;
			// Setting Checked raises CheckedChanged, which already runs OnHideLinkedFilesChanged
			// before any objects are assigned.
			cbHideLinkedFiles.Checked = true;
			controller.HideLinkedFiles = true;
			// The filter is in place before objects are assigned, so the first build already
			// applies HideLinkedFiles.
			olvFiles.Objects = controller.Entries;
			olvFiles.Sort(chName, SortOrder.Ascending);

			controller.Entries.CollectionChanged += OnChanged;
			controller.Changed += OnStateChanged;
		}

		private void InitializeGroups() 
		{
			grouper.Bind(tsmiGroupByType, chType, null, SortOrder.Ascending);
			grouper.SetKey(chType, x => x.Type);
			
			grouper.Bind(tsmiGroupByFolder, chPath, null, SortOrder.Ascending);
			grouper.SetKey(chPath, x => x.Path);

			grouper.Bind(tsmiGroupByQuality, chResolution, null, SortOrder.Descending);
			grouper.SetKey(chResolution, x => Formatter.GetResolutionGroup(x.Resolution));
			grouper.SetFormat<Resolution>(chResolution, Formatter.FormatResolution);

			grouper.Bind(tsmiGroupBySize, chSize, null, SortOrder.Ascending);
			grouper.SetKey(chSize, x => Formatter.GetSizeGroup(x.Size));
			grouper.SetFormat<long>(chSize, Formatter.FormatSize);
			grouper.SetTitle<long>(chSize, Formatter.FormatSizeGroup);

			grouper.SetTitle<int?>(chResolution, Formatter.FormatResolutionGroup);
			grouper.SetFormat<int>(chRuntime, Formatter.FormatRuntime);
		}

		protected override void OnClosed(EventArgs e) 
		{
			base.OnClosed(e);
			// Reports OK to the caller only when the controller recorded changes, whatever button
			// closed the form.
			DialogResult = controller.IsChanged ? DialogResult.OK : DialogResult.Cancel;
		}

		protected override void OnLoad(EventArgs e) 
		{
			base.OnLoad(e);
			tsbCommitChanges.Enabled = controller.CanCommitChanges();
		}

		private void OnChanged(object sender, NotifyCollectionChangedEventArgs e) 
		{
			if (this.SynchronizeInvocation<NotifyCollectionChangedEventArgs>(OnChanged, sender, e)) 
			{
				// A Reset clears everything; a Replace carries both OldItems and NewItems, so it
				// removes and then adds.
				if (e.Action == NotifyCollectionChangedAction.Reset)
					olvFiles.ClearObjects();
				if (e.OldItems != null)
					olvFiles.RemoveObjects(e.OldItems);
				if (e.NewItems != null)
					olvFiles.AddObjects(e.NewItems);

				tsbCommitChanges.Enabled = controller.CanCommitChanges();
			}
		}

		private void OnStateChanged(object sender, EventArgs e) 
		{
			// Rebuilds the list so the filter is applied again when the controller's state
			// changes; true asks ObjectListView to keep selection and scroll state.
			olvFiles.BuildList(true);
		}

		private void OnManageFolders(object sender, EventArgs e) 
		{
			this.ExecuteAndWatch<LibraryManagerForm>(controller.ManageFolders, this);
		}

		private void OnCommitChanges(object sender, EventArgs e) 
		{
			this.ExecuteAndWatch<LibraryManagerForm>(controller.CommitChanges, this);
		}

		private void OnDoubleClick(object sender, MouseEventArgs e) 
		{
			// A double-click on empty space has no selection, so no details are shown.
			if (olvFiles.SelectedObject == null)
				return;
			this.ExecuteAndWatch<LibraryManagerForm, LibraryManagerFormController.Entry>(controller.ShowDetails, this, (LibraryManagerFormController.Entry) olvFiles.SelectedObject);
		}

		private void OnHideLinkedFilesChanged(object sender, EventArgs e) 
		{
			controller.HideLinkedFiles = cbHideLinkedFiles.Checked;
			olvFiles.BuildList(true);
		}
	}
}
