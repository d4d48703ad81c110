using System;
using System.Threading;
using System.Windows.Forms;

namespace ROrganizer.Forms.Core
{
	internal static class FormExtensions
	{
		public static bool SynchronizeInvocation<T>(this Control control, Action<object, T> handler, object sender, T e)
		{
			if (control.InvokeRequired == false)
				return true;

			control.BeginInvoke(handler, sender, e);
			return false;
		}

		public static void ExecuteAndWatch<T>(this Control control, Action<T> action, T argument)
		{
			control.ExecuteAndWatch<Action<T>, T>((x, y) => x(y), action, argument);
		}

		public static void ExecuteAndWatch<T1, T2>(this Control control, Action<T1, T2> action, T1 first, T2 second)
		{
			// Under Mono a blocking service call can complete through the current context, which
			// this thread can't serve while it waits; so the action runs with none.
			var context = SynchronizationContext.Current;
			SynchronizationContext.SetSynchronizationContext(null);

			try
			{
				action(first, second);
			}
			catch (Exception e)
			{
				MessageBox.Show(control, e.Message, control.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				SynchronizationContext.SetSynchronizationContext(context);
			}
		}
	}
}
