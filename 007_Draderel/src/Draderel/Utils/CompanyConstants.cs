/*
 * Holds a company's letterhead data as public static strings: the company name, a contact person,
 * postal address, phone and fax numbers, mail and web addresses, tax and register identifiers, and
 * bank details. The fields are not readonly, so any code can reassign them at run time, and every
 * later reader sees the new value.
 */
namespace Draderel.Utils
{
	public static class CompanyConstants
	{
		public static string marcossoftwareCompanyName = "Example Company Ltd";
		public static string marcossoftwareGeschäftsführer = "Jane Doe";
		public static string marcossoftwareStreet = "Example Street";
		public static string marcossoftwareHouseNumber = "1";
		public static string marcossoftwareZipCode = "00000";
		public static string marcossoftwareCity = "Sampletown";
		public static string marcossoftwareCountry = "Deutschland";
		public static string marcossoftwareTelephone = "+49 (0)000 - 000 00 000";
		public static string marcossoftwareFax = "+49 (0)000 - 000 00 001";
		public static string marcossoftwareMail = "info@company.example";
		public static string marcossoftwareWeb = "www.company.example";
		public static string marcossoftwareUstIdNr = "DE000000000";
		public static string marcossoftwareSteuerNr = "000 / 0000 / 0000";
		public static string marcossoftwareHRB = "HRB 00000 AG Sampletown";
		public static string marcossoftwareIBAN = "DE00 0000 0000 0000 0000 00";
		public static string marcossoftwareBIC = "DEUTDEDBKOE";
		public static string marcossoftwareBank = "Deutsche Bank";
	}
}
