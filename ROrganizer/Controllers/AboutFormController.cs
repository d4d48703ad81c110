/*
 * Gives the about form its actions: reporting the assembly version, opening the homepage or
 * support mail in the default handler, and showing the feedback view.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using ROrganizer.Client;

namespace ROrganizer.Controllers
{
	internal class AboutFormController
	{
		public string GetVersion()
		{
			return GetType().Assembly.GetName().Version.ToString(3);
		}

		public void OpenHomepage()
		{
			Process.Start("http://rorganizer.example");
		}

		public void OpenSupport()
		{
			Process.Start("mailto:support@rorganizer.example");
		}

		public void SendFeedback(IWin32Window owner)
		{
			ViewManager.ShowFeedback(owner);
		}
	}
}
