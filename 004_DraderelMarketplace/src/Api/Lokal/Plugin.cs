using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Draderel.Marketplace.Api.Lokal
{
	// Contract of a local API plugin: an assembly in the plugin folder that exports an IPlugin (MEF).
	public interface IPlugin
	{
		string Name { get; }

		string Author { get; }

		string Version { get; }

		void SetAccess(Access access);

		// The values the plugin needs, each with the kind of input the settings grid shows for it.
		Access GetAccessFlags();

		bool CheckLicence();
	}

	public enum GUIType
	{
		textbox,
		checkbox,
		dropdown
	}

	public class Var
	{
		public GUIType Type { get; set; }

		public List<string> DropdownValues { get; set; } = new List<string>();
	}

	public class Access
	{
		public string LicenceKey { get; set; }

		public Dictionary<string, Var> Variables { get; set; } = new Dictionary<string, Var>();
	}

	// Filled by MEF composition with the plugins an assembly exports.
	public class Plugin
	{
		[ImportMany]
		public IEnumerable<IPlugin> Plugins { get; set; }
	}
}
