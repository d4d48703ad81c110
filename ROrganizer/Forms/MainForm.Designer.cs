using System.ComponentModel;
using System.Windows.Forms;

namespace ROrganizer.Forms
{
	partial class MainForm
	{
		private IContainer components;
		private ListView lvTitles;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.lvTitles = new System.Windows.Forms.ListView();
			var tsMain = new System.Windows.Forms.ToolStrip();
			var tsbLibrary = new System.Windows.Forms.ToolStripButton("Library manager...", null, this.OnLibraryManager);
			var tsbUpdate = new System.Windows.Forms.ToolStripButton("Update...", null, this.OnUpdate);
			var tsbProposals = new System.Windows.Forms.ToolStripButton("Proposals...", null, this.OnProposals);
			var tsbAbout = new System.Windows.Forms.ToolStripButton("About...", null, this.OnAbout);
			tsMain.SuspendLayout();
			this.SuspendLayout();
			tsMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { tsbLibrary, tsbUpdate, tsbProposals, tsbAbout });
			tsMain.Name = "tsMain";
			this.lvTitles.Columns.Add("Title", 300);
			this.lvTitles.Columns.Add("Rating", 60, System.Windows.Forms.HorizontalAlignment.Center);
			this.lvTitles.Columns.Add("Published", 90, System.Windows.Forms.HorizontalAlignment.Center);
			this.lvTitles.Columns.Add("Genres", 220);
			this.lvTitles.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvTitles.FullRowSelect = true;
			this.lvTitles.Name = "lvTitles";
			this.lvTitles.View = System.Windows.Forms.View.Details;
			this.lvTitles.MouseDoubleClick += this.OnDoubleClick;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(716, 418);
			this.Controls.Add(this.lvTitles);
			this.Controls.Add(tsMain);
			this.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "ROrganizer";
			tsMain.ResumeLayout(false);
			tsMain.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
