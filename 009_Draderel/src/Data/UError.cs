using Draderel.Common.Database;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Data
{
	// The add-on's messages in the Wawi log (tLog): 010's TLog writes them as "unicorn 2 (<shop name>): <text>".
	internal static class UError
	{
		// Deletes the messages of the shop whose Wawi shop id is given (the Wawi shop is named "unicorn 2: <shop name>").
		public static void DeleteAllEntries(DatabaseConnector wawi, int shopId)
		{
			var tShop = wawi.Select<TShop>().Where(TShop.Columns.ID, shopId).ExecuteFirst();
			if (tShop == null)
				return;
			var name = tShop.Name.StartsWith("unicorn 2: ") ? tShop.Name.Substring("unicorn 2: ".Length) : tShop.Name;
			wawi.ExecuteWithParameters("DELETE FROM tLog WHERE cText LIKE @p0", "unicorn 2 (" + name.Replace("[", "[[]").Replace("%", "[%]").Replace("_", "[_]") + "): %");
		}
	}
}
