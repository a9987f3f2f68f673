// Stand-in for the outside text-translation library of the configuration program, which cannot be had here.
// Languages lists the UI languages the program's LanguageModel knows (display name -> language key);
// TextTranslator.SelectLanguage switches to one through LanguageModel.Change. Compiled into 009_Draderel.
using System.Collections.Generic;

namespace Draderel
{
	internal static class Languages
	{
		public static Dictionary<string, string> Get() => new Dictionary<string, string> { { "Deutsch", "de" }, { "English", "en" }, { "Français", "fr" }, { "Español", "es" } };
	}

	internal static class TextTranslator
	{
		public static void SelectLanguage(string language) => Data.LanguageModel.Change(language);
	}
}
