/*
 * Lists pending link proposals from the hash service and accepts the checked ones. Once shown, it
 * asks for credentials and closes when none are given; otherwise it loads each proposal with its
 * title looked up by ImdbGateway. Accept sends each checked proposal and removes its row. On
 * close, DialogResult is OK if any proposal was accepted, so the caller reloads.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ROrganizer.Client;
using ROrganizer.Forms.Core;

namespace ROrganizer.Forms
{
	internal partial class ProposalManagerForm : Form
	{
		private HashCredentials credentials;
		private bool accepted;

		public ProposalManagerForm()
		{
			InitializeComponent();
			Icon = Program.MainIcon;
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			// Credentials are kept in the field for both LoadProposals and AcceptProposals.
			credentials = ViewManager.ShowCredentials(this, false);

			if (credentials == null)
				Close();
			else
				this.ExecuteAndWatch<HashGateway>(LoadProposals, new HashGateway());
		}

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			DialogResult = accepted ? DialogResult.OK : DialogResult.Cancel;
		}

		private void LoadProposals(HashGateway gateway)
		{
			var imdb = new ImdbGateway();

			foreach (var proposal in gateway.GetProposals(credentials))
				lvProposals.Items.Add(new ListViewItem(new[] { proposal.User, proposal.Link, imdb.Query(proposal).Title, proposal.Added.ToString("g") }) { Tag = proposal });
		}

		private void AcceptProposals(HashGateway gateway)
		{
			// ToArray copies the checked rows first, because removing rows changes CheckedItems
			// during the loop.
			foreach (var item in lvProposals.CheckedItems.Cast<ListViewItem>().ToArray())
			{
				gateway.AcceptProposal(credentials, (HashProposal)item.Tag);
				lvProposals.Items.Remove(item);
				// One accepted proposal is enough to make the dialog return OK.
				accepted = true;
			}
		}

		private void OnAccept(object sender, EventArgs e)
		{
			this.ExecuteAndWatch<HashGateway>(AcceptProposals, new HashGateway());
		}
	}
}
