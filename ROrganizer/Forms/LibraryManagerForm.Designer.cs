using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BrightIdeasSoftware;
using ROrganizer.Controllers;

namespace ROrganizer.Forms 
{
	partial class LibraryManagerForm 
	{
		private IContainer components;
		private ObjectListView olvFiles;
		private OLVColumn chName;
		private OLVColumn chSize;
		private OLVColumn chPath;
		private CheckBox cbHideLinkedFiles;
		private ToolStripButton tsbCommitChanges;
		private ToolStripMenuItem tsmiGroupByType;
		private ToolStripMenuItem tsmiGroupByFolder;
		private ToolStripMenuItem tsmiGroupByQuality;
		private ToolStripMenuItem tsmiGroupBySize;
		private OLVColumn chResolution;
		private OLVColumn chRuntime;
		private OLVColumn chType;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) 
		{
			if (disposing && (components != null))
				components.Dispose();

			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() 
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ROrganizer.Forms.LibraryManagerForm));
			this.tsbCommitChanges = new System.Windows.Forms.ToolStripButton();
			this.tsmiGroupByType = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiGroupByFolder = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiGroupByQuality = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiGroupBySize = new System.Windows.Forms.ToolStripMenuItem();
			this.chType = new BrightIdeasSoftware.OLVColumn();
			this.olvFiles = new BrightIdeasSoftware.ObjectListView();
			this.chName = new BrightIdeasSoftware.OLVColumn();
			this.chSize = new BrightIdeasSoftware.OLVColumn();
			this.chPath = new BrightIdeasSoftware.OLVColumn();
			this.chResolution = new BrightIdeasSoftware.OLVColumn();
			this.chRuntime = new BrightIdeasSoftware.OLVColumn();
			this.cbHideLinkedFiles = new System.Windows.Forms.CheckBox();
			var tsMain = new System.Windows.Forms.ToolStrip();
			var tsbFolders = new System.Windows.Forms.ToolStripButton();
			var tsddpView = new System.Windows.Forms.ToolStripDropDownButton();
			tsMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.olvFiles)).BeginInit();
			this.SuspendLayout();
			// 
			// tsMain
			// 
			tsMain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
												| System.Windows.Forms.AnchorStyles.Right));
			tsMain.AutoSize = false;
			tsMain.Dock = System.Windows.Forms.DockStyle.None;
			tsMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			tsbFolders,
			tsbCommitChanges,
			tsddpView});
			tsMain.Location = new System.Drawing.Point(0, 0);
			tsMain.Name = "tsMain";
			tsMain.Size = new System.Drawing.Size(717, 29);
			tsMain.TabIndex = 0;
			tsMain.Text = "toolStrip1";
			// 
			// tsbFolders
			// 
			tsbFolders.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			tsbFolders.Image = ((System.Drawing.Image)(resources.GetObject("tsbFolders.Image")));
			tsbFolders.ImageTransparentColor = System.Drawing.Color.Magenta;
			tsbFolders.Margin = new System.Windows.Forms.Padding(7, 2, 0, 2);
			tsbFolders.Name = "tsbFolders";
			tsbFolders.Size = new System.Drawing.Size(102, 25);
			tsbFolders.Text = "Manage folders...";
			tsbFolders.Click += OnManageFolders;
			// 
			// tsbCommitChanges
			// 
			this.tsbCommitChanges.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tsbCommitChanges.Image = ((System.Drawing.Image)(resources.GetObject("tsbCommitChanges.Image")));
			this.tsbCommitChanges.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsbCommitChanges.Margin = new System.Windows.Forms.Padding(4, 2, 0, 2);
			this.tsbCommitChanges.Name = "tsbCommitChanges";
			this.tsbCommitChanges.Size = new System.Drawing.Size(111, 25);
			this.tsbCommitChanges.Text = "Commit changes...";
			this.tsbCommitChanges.Click += this.OnCommitChanges;
			// 
			// tsddpView
			// 
			tsddpView.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			tsddpView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tsmiGroupByType,
			this.tsmiGroupByFolder,
			this.tsmiGroupByQuality,
			this.tsmiGroupBySize});
			tsddpView.Image = ((System.Drawing.Image)(resources.GetObject("tsddpView.Image")));
			tsddpView.ImageTransparentColor = System.Drawing.Color.Magenta;
			tsddpView.Margin = new System.Windows.Forms.Padding(4, 2, 0, 2);
			tsddpView.Name = "tsddpView";
			tsddpView.Size = new System.Drawing.Size(45, 25);
			tsddpView.Text = "View";
			// 
			// tsmiGroupByType
			// 
			this.tsmiGroupByType.CheckOnClick = true;
			this.tsmiGroupByType.Name = "tsmiGroupByType";
			this.tsmiGroupByType.Size = new System.Drawing.Size(162, 22);
			this.tsmiGroupByType.Text = "Group by type";
			// 
			// tsmiGroupByFolder
			// 
			this.tsmiGroupByFolder.CheckOnClick = true;
			this.tsmiGroupByFolder.Name = "tsmiGroupByFolder";
			this.tsmiGroupByFolder.Size = new System.Drawing.Size(162, 22);
			this.tsmiGroupByFolder.Text = "Group by folder";
			// 
			// tsmiGroupByQuality
			// 
			this.tsmiGroupByQuality.CheckOnClick = true;
			this.tsmiGroupByQuality.Name = "tsmiGroupByQuality";
			this.tsmiGroupByQuality.Size = new System.Drawing.Size(162, 22);
			this.tsmiGroupByQuality.Text = "Group by quality";
			// 
			// tsmiGroupBySize
			// 
			this.tsmiGroupBySize.CheckOnClick = true;
			this.tsmiGroupBySize.Name = "tsmiGroupBySize";
			this.tsmiGroupBySize.Size = new System.Drawing.Size(162, 22);
			this.tsmiGroupBySize.Text = "Group by size";
			// 
			// chType
			// 
			this.chType.AspectName = "Type";
			this.chType.Text = "Type";
			this.chType.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.chType.Width = 55;
			// 
			// olvFiles
			// 
			this.olvFiles.AllColumns.Add(this.chName);
			this.olvFiles.AllColumns.Add(this.chType);
			this.olvFiles.AllColumns.Add(this.chSize);
			this.olvFiles.AllColumns.Add(this.chPath);
			this.olvFiles.AllColumns.Add(this.chResolution);
			this.olvFiles.AllColumns.Add(this.chRuntime);
			this.olvFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
												| System.Windows.Forms.AnchorStyles.Left)
												| System.Windows.Forms.AnchorStyles.Right)));
			this.olvFiles.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.olvFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chName,
			this.chType,
			this.chSize,
			this.chResolution,
			this.chRuntime});
			this.olvFiles.FullRowSelect = true;
			this.olvFiles.Location = new System.Drawing.Point(8, 32);
			this.olvFiles.Name = "olvFiles";
			this.olvFiles.ShowGroups = false;
			this.olvFiles.Size = new System.Drawing.Size(700, 350);
			this.olvFiles.TabIndex = 1;
			this.olvFiles.UseCompatibleStateImageBehavior = false;
			this.olvFiles.View = System.Windows.Forms.View.Details;
			this.olvFiles.MouseDoubleClick += OnDoubleClick;
			// 
			// chName
			// 
			this.chName.AspectName = "Name";
			this.chName.FillsFreeSpace = true;
			this.chName.Text = "Name";
			this.chName.Width = 250;
			// 
			// chSize
			// 
			this.chSize.AspectName = "Size";
			this.chSize.Text = "Size";
			this.chSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chSize.Width = 80;
			// 
			// chPath
			// 
			this.chPath.AspectName = "Path";
			this.chPath.DisplayIndex = 3;
			this.chPath.FillsFreeSpace = true;
			this.chPath.IsVisible = false;
			this.chPath.Text = "Path";
			// 
			// chResolution
			// 
			this.chResolution.AspectName = "Resolution";
			this.chResolution.Text = "Resolution";
			this.chResolution.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.chResolution.Width = 80;
			// 
			// chRuntime
			// 
			this.chRuntime.AspectName = "Runtime";
			this.chRuntime.Text = "Runtime";
			this.chRuntime.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// cbHideLinkedFiles
			// 
			this.cbHideLinkedFiles.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.cbHideLinkedFiles.AutoSize = true;
			this.cbHideLinkedFiles.Location = new System.Drawing.Point(8, 391);
			this.cbHideLinkedFiles.Name = "cbHideLinkedFiles";
			this.cbHideLinkedFiles.Size = new System.Drawing.Size(110, 19);
			this.cbHideLinkedFiles.TabIndex = 2;
			this.cbHideLinkedFiles.Text = "Hide linked files";
			this.cbHideLinkedFiles.UseVisualStyleBackColor = true;
			this.cbHideLinkedFiles.CheckedChanged += this.OnHideLinkedFilesChanged;
			// 
			// LibraryManagerForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(716, 418);
			this.Controls.Add(this.cbHideLinkedFiles);
			this.Controls.Add(this.olvFiles);
			this.Controls.Add(tsMain);
			this.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LibraryManagerForm";
			this.Padding = new System.Windows.Forms.Padding(5);
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Library manager";
			tsMain.ResumeLayout(false);
			tsMain.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.olvFiles)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
