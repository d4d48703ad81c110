/*
 * Opens the application's dialogs modally over a given owner window. Every method builds its form
 * inside a using block, waits on ShowDialog and disposes the form when it closes. Ten of the
 * eleven methods report only whether the dialog closed with OK. ShowCredentials instead returns
 * what the user entered, or null.
 */
using System.Windows.Forms;

using ROrganizer.Client;
using ROrganizer.Forms;

namespace ROrganizer {
	internal static class ViewManager {
		public static HashCredentials ShowCredentials(IWin32Window owner, bool allowCreateAccount = true) {
			using (var cf = new CredentialsForm(allowCreateAccount)) {
				// GetCredentials is called while the form is still inside the using block, so the
				// values are read before the form is disposed.
				if (cf.ShowDialog(owner) == DialogResult.OK)
					return cf.GetCredentials();
				// Null covers every result other than OK, such as closing the window or pressing
				// Cancel, so callers must check for it.
				return null;
			}
		}

        public static bool ShowCreateUser(IWin32Window owner) {
            using (var cf = new CreateUserForm()) {
                return cf.ShowDialog(owner) == DialogResult.OK;
            }
        }

		public static bool ShowUpdate(IWin32Window owner) {
			using (var uf = new UpdateForm(true, true, true, true)) {
				return uf.ShowDialog(owner) == DialogResult.OK;
			}
		}

		public static bool ShowCommit(IWin32Window owner) {
			using (var cf = new CommitForm()) {
				return cf.ShowDialog(owner) == DialogResult.OK;
			}
		}

		public static bool ShowProposalManager(IWin32Window owner) {
			using (var pf = new ProposalManagerForm()) {
				return pf.ShowDialog(owner) == DialogResult.OK;
			}
		}

		public static bool ShowLibraryManager(IWin32Window owner) {
			using (var lf = new LibraryManagerForm()) {
				return lf.ShowDialog(owner) == DialogResult.OK;
			}
		}

		public static bool ShowFolderManager(IWin32Window owner) {
			using (var ff = new FolderManagerForm()) {
				return ff.ShowDialog(owner) == DialogResult.OK;
			}
		}

		/// <summary>
		/// The array goes to the form as it is passed in, with no copy or null check made here.
		/// </summary>
		public static bool ShowItemDetails(IWin32Window owner, ImdbEntry[] entries) {
			using (var idf = new ItemDetailsForm(entries)) {
				return idf.ShowDialog(owner) == DialogResult.OK;
			}
		}

		public static bool ShowFileDetails(IWin32Window owner, string path) {
			using (var fdf = new FileDetailsForm(path)) {
				return fdf.ShowDialog(owner) == DialogResult.OK;
			}
		}

        public static bool ShowAbout(IWin32Window owner) {
            using (var af = new AboutForm()) {
                return af.ShowDialog(owner) == DialogResult.OK;
            }
        }

        public static bool ShowFeedback(IWin32Window owner) {
            using (var ff = new FeedbackForm()) {
                return ff.ShowDialog(owner) == DialogResult.OK;
            }
        }
	}
}
