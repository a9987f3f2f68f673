using System.Collections.Generic;
using System.ComponentModel.Composition;
using Draderel.Common.Interface;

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

	// Filled by MEF composition with the plugins an assembly exports.
	public class Plugin
	{
		[ImportMany]
		public IEnumerable<IPlugin> Plugins { get; set; }
	}
}
