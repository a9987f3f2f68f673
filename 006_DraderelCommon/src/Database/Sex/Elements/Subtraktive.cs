namespace Draderel.Common.Database.Sex.Elements
{
	/// <summary>
	/// Name endings that count towards female: p1..p3 are four to six letters long, v1 two and
	/// v2 three letters.
	/// </summary>
	public class Subtraktive
	{
		public static string[] p1 = new string[] { "anne", "anna", "ette", "itte", "line", "rine", "ilde", "rike", "ella", "etta", "ilia", "ynne", "tina", "rina", "lena", "nika", "tine", "rtha", "gard", "lind" };
		public static string[] p2 = new string[] { "trude", "traud", "linde", "hilde", "burga", "ianne", "ielle", "nette", "ricia", "berta", "gunde" };
		public static string[] p3 = new string[] { "traude", "rlotte", "abelle", "rianne", "rtrude", "ilinde", "riette" };
		public static string[] v1 = new string[] { "ia", "ie", "ne", "ta", "na", "la", "ra", "ka", "ja", "ma", "da", "sa", "ga", "va", "za", "in", "th", "id", "ud", "ey", "ly", "ce", "se", "te", "le", "de", "ke", "ge", "re", "ze" };
		public static string[] v2 = new string[] { "rid", "rud", "ine", "ise", "uth", "eth", "ith", "rin", "git", "ild", "ell", "lis", "nis", "ris", "ene", "ele", "eke", "ike" };
	}
}
