using System.ComponentModel;
using System.Windows.Forms;

namespace ROrganizer.Forms
{
	partial class ItemDetailsForm
	{
		private IContainer components;
		private TextBox tbDetails;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.tbDetails = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			this.tbDetails.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbDetails.Multiline = true;
			this.tbDetails.Name = "tbDetails";
			this.tbDetails.ReadOnly = true;
			this.tbDetails.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(520, 360);
			this.Controls.Add(this.tbDetails);
			this.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.MinimizeBox = false;
			this.Name = "ItemDetailsForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Details";
			this.ResumeLayout(false);
		}
	}
}
