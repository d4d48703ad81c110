/*
 * Entry point: enables visual styles and runs MainForm on an STA thread. MainIcon is the blank
 * 16x16 icon every form assigns to itself.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ROrganizer.Forms;

namespace ROrganizer
{
	internal static class Program
	{
		// A blank placeholder.
		internal static readonly Icon MainIcon = Icon.FromHandle(new Bitmap(16, 16).GetHicon());

		[STAThread]
		private static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new MainForm());
		}
	}
}
