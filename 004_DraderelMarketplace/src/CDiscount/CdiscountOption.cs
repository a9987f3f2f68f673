namespace Draderel.Marketplace.Cdiscount
{
	/// <summary>
	/// Stored per article (UArtikel option Cdiscount): the last submitted offer and product packages.
	/// </summary>
	public class CdiscountOption
	{
		public string PackageId { get; set; }
		public string ProductPackageId { get; set; }

		public override string ToString() => $"PackageId={PackageId}, ProductPackageId={ProductPackageId}";
	}
}
