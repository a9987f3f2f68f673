/*
 * Holds a public static list of first names that Sex.GetSex reports as neutral after its suffix
 * scoring. Each name appears both capitalised and in lower case so that both spellings pass the
 * exact, case-sensitive Contains check.
 */
namespace Draderel.Common.Database.Sex.Elements
{
	public class Neutral
	{
		public static string[] x1 = new string[] { "Alexis", "alexis", "Auguste", "auguste", "Carol", "carol", "Chris", 
		"chris", "Conny", "conny", "Dominique", "dominique", "Eike", "eike", "Folke", "folke", "Gabriele", "gabriele", 
		"Gerrit", "gerrit", "Heilwig", "heilwig", "Jean", "jean", "Kay", "kay", "Kersten", "kersten", "Kim", "kim", 
		"Leslie", "leslie", "Maris", "maris", "Maxime", "maxime", "Nicola", "nicola", "Nikola", "nikola", "Patrice", 
		"patrice", "Sandy", "sandy", "Sascha", "sascha", "Toni", "toni", "Winnie", "winnie" };
	}
}
