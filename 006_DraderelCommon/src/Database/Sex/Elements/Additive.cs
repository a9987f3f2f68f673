/*
 * Public static arrays of lowercase name endings that count towards male, one array per ending
 * length from one to six letters. The fields are plain mutable arrays, so a change to any of them
 * is seen by every caller in the process.
 */
namespace Draderel.Common.Database.Sex.Elements
{
	/// <summary>
	/// Name endings that count towards male, by length (f1 = last letter ... f6 = last six letters).
	/// </summary>
	public class Additive
	{
		/// <summary>
		/// Holds every lowercase Latin letter except a, e, i, q and y.
		/// </summary>
		public static string[] f1 = new string[] { "b", "c", "d", "f", "g", "h", "j", "k", "l", "m", "n", "o", "p", "r", "s", "t", "u", "v", "w", "x", "z" };
		public static string[] f2 = new string[] { "an", "as", "ch", "ck", "ff", "ik", "io", "ko", "lf", "ll", "nd", "ns", "nz", "on", "os", "ph", "rd", "rt", "to", "us" };
		public static string[] f3 = new string[] { "ael", "and", "ard", "bin", "ert", "fan", "ias", "ich", "iel", "ius", "mar", "min", "old", "olf", "ran", "ron", "ter", "tin", "vin", "win" };
		public static string[] f4 = new string[] { "bert", "hard", "helm", "mund", "rich", "bald", "frid", "wald", "gang", "lias" };
		public static string[] f5 = new string[] { "fried", "stian", "thias", "ander", "dreas" };
		public static string[] f6 = new string[] { "helmut", "dinand", "topher", "tobias", "istoph" };
	}
}
