/*
 * Runs the first-start wizard on its own STA thread, jumps to the settings page, enters a blank
 * user name with two matching passwords, clicks Next, and expects the wizard to stay on that page
 * with exactly one message box carrying the user-name prompt. A WinForms timer on that thread
 * answers modal dialogs and collects the label text of message boxes into a list that the test
 * reads. Private controls are reached by reflection, and buttons are found by walking the control
 * tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraWizard;
using Draderel.Forms;
using Draderel.Forms.Wizard;
using Xunit;

namespace Draderel.Tests.Gui
{
	/// <summary>
	/// The configuration program's first-start wizard, on the DevExpress stand-in; needs an X display (Xvfb).
	/// </summary>
	[Collection("SqlServer")]
	public class WizardTests
	{
		[Fact]
		public void SettingsPageWithEmptyUserStaysAndSaysSo()
		{
			// The worker thread stores its exception here because xUnit never sees exceptions
			// thrown on other threads; it is rethrown after Join.
			Exception failure = null;
			var thread = new Thread(() =>
			{
				try { Run(); }
				catch (Exception e) { failure = e; }
			});
			// WinForms controls need a single-threaded apartment, and it must be set before Start.
			thread.SetApartmentState(ApartmentState.STA);
			thread.Start();
			// The two-minute limit turns a wizard stuck behind an unanswered dialog into a failed
			// test instead of a hang.
			Assert.True(thread.Join(TimeSpan.FromMinutes(2)), "the wizard did not finish");
			if (failure != null)
				throw new Exception("wizard test failed", failure);
		}

		private static void Run()
		{
			var messages = new List<string>();
			// The program's dialogs are modal: this answers its message boxes with OK, keeping their text, and
			// closes any other dialog (the documentation prompt of the welcome page) with Cancel.
			var closer = new System.Windows.Forms.Timer { Interval = 100 };
			// A Forms timer ticks only while this thread pumps messages, so it fires during
			// DoEvents or inside a modal dialog's own loop.
			closer.Tick += (s, e) =>
			{
				// The list is copied first because closing dialogs changes OpenForms during the
				// loop.
				foreach (var dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
				{
					if (dialog is MessageBoxUnicorn)
						messages.Add(string.Join(" ", Descendants(dialog).OfType<Label>().Select(l => l.Text)));
					dialog.DialogResult = dialog is MessageBoxUnicorn ? DialogResult.OK : DialogResult.Cancel;
				}
			};
			// The timer starts before Show so that any prompt opened while the wizard loads is
			// answered.
			closer.Start();
			using (var wizard = new WizardInitialConfig())
			{
				var control = Field<WizardControl>(wizard, "wizardControl1");
				var settingsPage = Field<WizardPage>(wizard, "wpEinstellungen");
				wizard.Show();
				Application.DoEvents();
				control.SelectedPage = settingsPage;
				Field<TextEdit>(wizard, "txeUser").Text = "   ";
				Field<TextEdit>(wizard, "txePass").Text = "secret";
				Field<TextEdit>(wizard, "txePass2").Text = "secret";
				// Clearing drops messages raised before the click, so Assert.Single counts only
				// what Next produced.
				messages.Clear();
				// Single throws if no button or more than one button has this text.
				var next = Descendants(control).OfType<Button>().Single(b => b.Text == "&Next >");
				next.PerformClick();
				Application.DoEvents();
				// The wizard staying on the same page object shows that the blank name was
				// refused.
				Assert.Same(settingsPage, control.SelectedPage);
				Assert.Contains(Draderel.Data.LanguageModel.GetText("txtEnterUserName"), Assert.Single(messages));
				wizard.Close();
			}
			closer.Stop();
		}

		/// <summary>
		/// GetField returns null for an unknown name, so a wrong name fails at GetValue with a
		/// NullReferenceException.
		/// </summary>
		private static T Field<T>(object form, string name) => (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);

		/// <summary>
		/// Walks depth-first, yielding each child before its own children.
		/// </summary>
		private static IEnumerable<Control> Descendants(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Descendants(c)));
	}
}
