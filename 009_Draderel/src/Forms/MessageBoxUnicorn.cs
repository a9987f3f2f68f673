/*
 * A family of message dialogs built on one base form: a label for the text, a body panel that
 * subclasses extend, and a bottom button bar filled through AddButton. Each static Show builds a
 * box, formats the text when arguments are given, and shows it. The plain and alert boxes go
 * through Run, which may open them without waiting. The variants that return a choice or an input
 * always wait. The autoclose variant counts down on its default button and answers itself when
 * time runs out.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Draderel.Forms.Templates;

namespace Draderel.Forms
{
	public class MessageBoxUnicorn : FormPopupTemplate
	{
		/// <summary>
		/// A maximum width of 700 with height 0 makes the auto-sized label wrap long text at 700
		/// pixels and grow in height.
		/// </summary>
		protected readonly Label lblText = new Label { AutoSize = true, MaximumSize = new Size(700, 0), Padding = new Padding(12) };
		/// <summary>
		/// It is protected internal so that MessageBoxUnicornAutocloseWithButtons, a separate
		/// class, can put its own button into the bar.
		/// </summary>
		protected internal readonly FlowLayoutPanel pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(6) };
		protected readonly TableLayoutPanel pnlBody = new TableLayoutPanel { Dock = DockStyle.Fill, AutoSize = true, ColumnCount = 1 };

		public MessageBoxUnicorn(string caption, string text)
		{
			Text = string.IsNullOrEmpty(caption) ? "unicorn 2" : caption;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			StartPosition = FormStartPosition.CenterScreen;
			MinimumSize = new Size(320, 0);
			lblText.Text = text;
			pnlBody.Controls.Add(lblText);
			// The body is added before the button bar, so with reverse-order docking the bar takes
			// the bottom and the body fills the rest.
			Controls.Add(pnlBody);
			Controls.Add(pnlButtons);
		}

		protected internal Button AddButton(string text, DialogResult result)
		{
			var button = new Button { Text = text, DialogResult = result, AutoSize = true, MinimumSize = new Size(90, 26) };
			// The bar flows right to left, so the first button added sits rightmost.
			pnlButtons.Controls.Add(button);
			// OK answers Enter and Cancel answers Escape; any other result binds neither key.
			if (result == DialogResult.OK)
			{
				AcceptButton = button;
			}
			else if (result == DialogResult.Cancel)
			{
				CancelButton = button;
			}
			return button;
		}

		internal static string Format(string text, object[] args)
		{
			// With no arguments the text comes back unformatted, so braces in it stay as they are.
			// With arguments, "Artikel {0}" and 42 give "Artikel 42".
			return args == null || args.Length == 0 ? text : string.Format(text ?? string.Empty, args);
		}

		// Modal boxes stay on top and wait for the answer; the others open beside the window when a message loop runs.
		internal static DialogResult Run(Form box, bool forceModal)
		{
			if (!forceModal && Application.MessageLoop)
			{
				// The caller gets None at once and cannot learn which button was pressed.
				box.Show();
				return DialogResult.None;
			}
			// When the box is modal only because no message loop runs, TopMost stays false.
			box.TopMost = forceModal;
			using (box)
			{
				return box.ShowDialog();
			}
		}

		public static void Show(string text, params object[] args)
		{
			Show(true, text, args);
		}

		public static void Show(bool forceModal, string text, params object[] args)
		{
			var box = new MessageBoxUnicorn(null, Format(text, args));
			box.AddButton("OK", DialogResult.OK);
			Run(box, forceModal);
		}
	}

	public class MessageBoxUnicornWithAlert : MessageBoxUnicorn
	{
		public MessageBoxUnicornWithAlert(string text) : base("unicorn 2 - Achtung", text)
		{
			lblText.ForeColor = Color.DarkRed;
			AddButton("OK", DialogResult.OK);
		}

		public new static void Show(string text, params object[] args)
		{
			Show(true, text, args);
		}

		public new static void Show(bool forceModal, string text, params object[] args)
		{
			// The constructor already adds the OK button, so nothing is added here.
			Run(new MessageBoxUnicornWithAlert(Format(text, args)), forceModal);
		}
	}

	public class MessageBoxUnicornWithButtons : MessageBoxUnicorn
	{
		public MessageBoxUnicornWithButtons(string btnOK, string btnCancel, string caption, string msg) : base(caption, msg)
		{
			AddButton(btnCancel, DialogResult.Cancel);
			AddButton(btnOK, DialogResult.OK);
		}

		public static DialogResult Show(bool forceModal, string btnOK, string btnCancel, string caption, string msg, params object[] args)
		{
			var box = new MessageBoxUnicornWithButtons(btnOK, btnCancel, caption, Format(msg, args));
			// Unlike Run, this always waits for an answer; forceModal only decides whether the box
			// stays on top.
			box.TopMost = forceModal;
			using (box)
			{
				return box.ShowDialog();
			}
		}

		public static DialogResult Show(string btnOK, string btnCancel, string caption, string msg, params object[] args)
		{
			return Show(true, btnOK, btnCancel, caption, msg, args);
		}

		// form, method and id name the place asking, so the answer can be found in the log.
		public static DialogResult Show(string form, string method, string id, bool forceModal, string btnOK, string btnCancel, string caption, string msg, params object[] args)
		{
			var result = Show(forceModal, btnOK, btnCancel, caption, msg, args);
			// With form F, method M, id 7, caption "Delete?" and an OK labelled "Yes", this logs
			// "F.M (7): Delete? -> Yes". Any result other than OK, including closing the window,
			// logs the cancel label.
			Common.Logging.Log.Info($"{form}.{method} ({id}): {caption} -> {(result == DialogResult.OK ? btnOK : btnCancel)}");
			return result;
		}

		public static DialogResult Show(string form, string method, string id, string topic, bool forceModal, string btnOK, string btnCancel, string caption, string msg, params object[] args)
		{
			// The topic joins the method after a space, so method M and topic T are logged as "M
			// T".
			return Show(form, method + " " + topic, id, forceModal, btnOK, btnCancel, caption, msg, args);
		}
	}

	public class MessageBoxUnicornWithInput : MessageBoxUnicorn
	{
		private readonly TextBox txtInput = new TextBox { Width = 360 };

		public MessageBoxUnicornWithInput(string input, string caption, string msg, bool cancelable) : base(caption, msg)
		{
			txtInput.Text = input;
			// The input box goes below the text in the single-column body.
			pnlBody.Controls.Add(txtInput);
			if (cancelable)
			{
				AddButton("Abbrechen", DialogResult.Cancel);
			}
			AddButton("OK", DialogResult.OK);
		}

		// Returns the entered text, or an empty string when the box is cancelled.
		public static string Show(bool forceModal, string input, string caption, string msg, bool cancelable = true)
		{
			using (var box = new MessageBoxUnicornWithInput(input, caption, msg, cancelable) { TopMost = forceModal })
			{
				// An OK with an empty text box gives the same empty string as a cancel.
				return box.ShowDialog() == DialogResult.OK ? box.txtInput.Text : string.Empty;
			}
		}
	}

	public class MessageBoxUnicornAutoclose : MessageBoxUnicorn
	{
		private readonly Timer timer = new Timer();
		private int secondsLeft;
		private readonly Button btnDefault;
		private readonly string defaultText;

		// After the given seconds the box closes itself with the result of its first button.
		public MessageBoxUnicornAutoclose(int seconds, string caption, string msg, Button defaultButton = null) : base(caption, msg)
		{
			secondsLeft = seconds;
			// A passed button is used as it is and not added to the bar, so the caller must place
			// it. Without one, an OK button is added.
			btnDefault = defaultButton ?? AddButton("OK", DialogResult.OK);
			defaultText = btnDefault.Text;
			timer.Interval = 1000;
			// With 3 seconds the button first reads "OK (3)". The first tick shows "OK (2)", the
			// second "OK (1)", and the third reaches 0, stops the timer and answers. A start value
			// of 1 or less answers on the first tick.
			timer.Tick += (s, e) =>
			{
				if (--secondsLeft <= 0)
				{
					timer.Stop();
					// Setting DialogResult on a modal form closes it with that result.
					DialogResult = btnDefault.DialogResult;
					return;
				}
				btnDefault.Text = $"{defaultText} ({secondsLeft})";
			};
			// The countdown starts only once the box is visible, so build time does not eat into
			// it.
			Shown += (s, e) =>
			{
				btnDefault.Text = $"{defaultText} ({secondsLeft})";
				timer.Start();
			};
			// Closing before the timeout also ends the timer, so no tick reaches the closed form.
			FormClosed += (s, e) => timer.Dispose();
		}

		public static void Show(int seconds, bool forceModal, string text)
		{
			using (var box = new MessageBoxUnicornAutoclose(seconds, null, text) { TopMost = forceModal })
			{
				box.ShowDialog();
			}
		}
	}

	public static class MessageBoxUnicornAutocloseWithButtons
	{
		public static DialogResult Show(int seconds, bool forceModal, string btnOK, string btnCancel, string msg)
		{
			var ok = new Button { Text = btnOK, DialogResult = DialogResult.OK, AutoSize = true, MinimumSize = new Size(90, 26) };
			using (var box = new MessageBoxUnicornAutoclose(seconds, null, msg, ok) { TopMost = forceModal })
			{
				// Cancel is added first and so sits rightmost, with OK to its left. When time runs
				// out the answer is OK.
				box.AddButton(btnCancel, DialogResult.Cancel);
				box.pnlButtons.Controls.Add(ok);
				box.AcceptButton = ok;
				return box.ShowDialog();
			}
		}
	}

	public class MessageBoxUnicornScrollable : MessageBoxUnicorn
	{
		public MessageBoxUnicornScrollable(bool onlyOk, Size minimum, Size size, bool wordWrap, string text) : base(null, string.Empty)
		{
			// The label is taken out so that only the scrollable text box fills the body.
			pnlBody.Controls.Remove(lblText);
			AutoSize = false;
			FormBorderStyle = FormBorderStyle.Sizable;
			MinimumSize = minimum;
			Size = size;
			pnlBody.Controls.Add(new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = wordWrap, Dock = DockStyle.Fill, Text = text });
			// A single 100 percent row lets the text box take the full height of the body.
			pnlBody.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
			if (!onlyOk)
			{
				AddButton("Abbrechen", DialogResult.Cancel);
			}
			AddButton("OK", DialogResult.OK);
		}

		public static DialogResult Show(bool forceModal, bool onlyOk, int height, int width, bool wordWrap, string text)
		{
			// The given size doubles as the minimum, so the window can grow but not shrink.
			// Heights come before widths in the arguments: 400, 600 gives a 600 by 400 window.
			return Show(forceModal, onlyOk, height, width, height, width, wordWrap, text);
		}

		public static DialogResult Show(bool forceModal, bool onlyOk, int height, int width, int minHeight, int minWidth, bool wordWrap, string text)
		{
			using (var box = new MessageBoxUnicornScrollable(onlyOk, new Size(minWidth, minHeight), new Size(width, height), wordWrap, text) { TopMost = forceModal })
			{
				return box.ShowDialog();
			}
		}
	}
}
