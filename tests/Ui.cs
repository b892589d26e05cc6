using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace PhotoS.Tests
{
	/// <summary>
	/// Drives the windows as a user would: private designer fields, and modal dialogs answered
	/// from a timer while their message loop runs.
	/// </summary>
	public abstract class Ui : IDisposable
	{
		protected static T Field<T>(object owner, string name)
		{
			return (T) owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
		}

		protected static T Open<T>() where T : Form
		{
			foreach (Form form in Application.OpenForms)
				if (form is T)
					return (T) form;
			return null;
		}

		protected static int Count<T>() where T : Form
		{
			int count = 0;
			foreach (Form form in Application.OpenForms)
				if (form is T)
					count++;
			return count;
		}

		//the timers still waiting for a dialog, stopped when the test ends
		private static readonly System.Collections.Generic.List<Timer> answering = new System.Collections.Generic.List<Timer>();

		/// <summary>
		/// The next modal dialog that opens is handed to answer, then accepted with its OK button.
		/// </summary>
		protected static void AnswerNextDialog(Action<Form> answer)
		{
			Timer timer = new Timer();
			answering.Add(timer);
			timer.Interval = 100;
			timer.Tick += (sender, e) => {
				Form dialog = Application.OpenForms[Application.OpenForms.Count - 1];
				if (!dialog.Modal)
					return;
				timer.Stop();
				answer(dialog);
				dialog.AcceptButton.PerformClick();
			};
			timer.Start();
		}

		/// <summary>
		/// A dark filled rectangle on white.
		/// </summary>
		protected static Bitmap Photo(int width, int height, Rectangle dark)
		{
			Bitmap image = new Bitmap(width, height);
			using (Graphics graphics = Graphics.FromImage(image))
			{
				graphics.Clear(Color.White);
				graphics.FillRectangle(Brushes.Black, dark);
			}
			return image;
		}

		public void Dispose()
		{
			foreach (Timer timer in answering)
				timer.Dispose();
			answering.Clear();
			for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
				Application.OpenForms[i].Dispose();
		}
	}
}
