/*
 * Builds the preview by plain text replacement of each variable name in the template code with its
 * stored value, in list order, and shows the result in a browser. A null code or a null list
 * counts as empty. A variable without a name is skipped, and a null value removes the name.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Draderel.Common.Exchange;
using Draderel.Forms.Templates;

namespace Draderel.Forms
{
	// Preview of an article template: every variable replaced by its stored sample value.
	public class FormTemplateVorschau : FormPopupTemplate
	{
		public FormTemplateVorschau(string code, string name, List<TemplateVar> templateVars)
		{
			Text = name;
			ClientSize = new System.Drawing.Size(900, 650);
			var html = code ?? string.Empty;
			foreach (var templateVar in templateVars ?? new List<TemplateVar>())
			{
				if (!string.IsNullOrEmpty(templateVar.Variable))
				{
					// Replacements run one after another, so a value that contains a later
					// variable's name gets replaced again.
					html = html.Replace(templateVar.Variable, templateVar.Wert ?? string.Empty);
				}
			}
			Controls.Add(new WebBrowser { Dock = DockStyle.Fill, DocumentText = html, ScriptErrorsSuppressed = true });
		}
	}
}
