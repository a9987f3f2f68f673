using System.Linq;
using System.Reflection;
using Draderel.Utils;
using Liquid = global::DotLiquid;

namespace Draderel.Marketplace
{
	/// <summary>
	/// One feed row per object: a Liquid pattern whose {{Property}} placeholders are filled from the
	/// object's public properties, plus the matching header line.
	/// </summary>
	public class DotLiquid
	{
		private readonly Liquid.Template _template;

		public DotLiquid(string pattern, string header)
		{
			_template = Liquid.Template.Parse(pattern);
			Header = header;
			HeaderHash = HashUtils.CalculateMd5Hash(header);
		}

		public string Header { get; }
		public string HeaderHash { get; }

		/// <summary>
		/// Quote values holding the separator, a quote or a line break (quotes doubled).
		/// </summary>
		public bool EscapeStrings { get; set; }

		public string Render(object model)
		{
			var hash = new Liquid.Hash();
			foreach (var property in model.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.GetIndexParameters().Length == 0))
			{
				var value = property.GetValue(model);
				if (EscapeStrings && value is string text && text.IndexOfAny(new[] { ';', '"', '\r', '\n' }) >= 0)
				{
					value = "\"" + text.Replace("\"", "\"\"") + "\"";
				}
				hash[property.Name] = value;
			}
			lock (_template)
			{
				return _template.Render(hash);
			}
		}
	}
}
