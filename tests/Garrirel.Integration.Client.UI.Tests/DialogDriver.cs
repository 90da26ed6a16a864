using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// Runs a caller that opens dialogs on a foreground STA thread and answers each dialog as it
/// appears. Needs an X display (DISPLAY, e.g. Xvfb) under Mono.
/// </summary>
static class DialogDriver
{
	public static T Run<T>(Func<T> caller, Action<Form> answer)
	{
		T result = default(T);
		Exception error = null;
		Thread thread = new Thread(() =>
		{
			List<Form> answered = new List<Form>();
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 200;
			timer.Tick += delegate
			{
				for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
				{
					Form form = Application.OpenForms[i];
					if (!form.Visible || answered.Contains(form))
						continue;
					answered.Add(form);
					try { answer(form); }
					catch (Exception e) { error = e; form.Close(); }
					break;
				}
			};
			timer.Start();
			try { result = caller(); }
			catch (Exception e) { error = error ?? e; }
			finally { timer.Dispose(); }
		});
		thread.SetApartmentState(ApartmentState.STA);
		thread.Start();
		if (!thread.Join(60000))
			throw new TimeoutException("The dialog was not answered.");
		if (error != null)
			throw new Exception("Dialog run failed", error);
		return result;
	}

	public static void Press(Form form, string button)
	{
		((Button)form.Controls[button]).PerformClick();
	}
}
