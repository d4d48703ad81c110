using System.ComponentModel;
using System.Windows.Forms;

namespace ROrganizer.Forms
{
	partial class FolderManagerForm
	{
		private IContainer components;
		private ListBox lbFolders;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.lbFolders = new System.Windows.Forms.ListBox();
			var btnAdd = new System.Windows.Forms.Button();
			var btnRemove = new System.Windows.Forms.Button();
			var btnOK = new System.Windows.Forms.Button();
			var btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			this.lbFolders.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lbFolders.Location = new System.Drawing.Point(8, 8);
			this.lbFolders.Name = "lbFolders";
			this.lbFolders.Size = new System.Drawing.Size(360, 200);
			btnAdd.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			btnAdd.Location = new System.Drawing.Point(376, 8);
			btnAdd.Size = new System.Drawing.Size(88, 25);
			btnAdd.Text = "Add...";
			btnAdd.Click += this.OnAdd;
			btnRemove.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			btnRemove.Location = new System.Drawing.Point(376, 40);
			btnRemove.Size = new System.Drawing.Size(88, 25);
			btnRemove.Text = "Remove";
			btnRemove.Click += this.OnRemove;
			btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			btnOK.Location = new System.Drawing.Point(280, 216);
			btnOK.Size = new System.Drawing.Size(88, 25);
			btnOK.Text = "OK";
			btnOK.Click += this.OnOK;
			btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			btnCancel.Location = new System.Drawing.Point(376, 216);
			btnCancel.Size = new System.Drawing.Size(88, 25);
			btnCancel.Text = "Cancel";
			this.AcceptButton = btnOK;
			this.CancelButton = btnCancel;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(472, 249);
			this.Controls.AddRange(new System.Windows.Forms.Control[] { this.lbFolders, btnAdd, btnRemove, btnOK, btnCancel });
			this.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FolderManagerForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Folders";
			this.ResumeLayout(false);
		}
	}
}
