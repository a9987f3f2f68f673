/*
 * Empties the licence table and expects it to read as inactive with the full check failing. After
 * inserting an encrypted active multishop row, both flags read true; a full check of the stored
 * key then returns false, after which both flags read false while the e-mail still decrypts.
 */
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Licence;
using Draderel.Tests.Database;
using Xunit;

namespace Draderel.Tests.Licence
{
	[Collection("SqlServer")]
	public class LicTests
	{
		public LicTests(SqlServerFixture server)
		{
		}

		[Fact]
		public void LicenceIsRefusedWithoutRowAndWhenTheServerRefuses()
		{
			DatabaseConnector.DoWith(licence =>
			{
				licence.Truncate<ULicence>().Execute();
				Assert.False(Lic.IsActive(licence));
				Assert.False(Lic.CheckFullLicence(licence, "ABCD-1234"));

				licence.Insert(new ULicence { LicenceKey = Crypter.Encrypt("ABCD-1234"), EMail = Crypter.Encrypt("a@b.example"), Active = Crypter.Encrypt("Y"), Multishop = Crypter.Encrypt("Y") });
				Assert.True(Lic.IsActive(licence));
				Assert.True(Lic.IsMultishop(licence));

				Assert.False(Lic.CheckFullLicence(licence, Lic.GetLicence(licence)));
				Assert.False(Lic.IsActive(licence));
				Assert.False(Lic.IsMultishop(licence));
				Assert.Equal("a@b.example", Lic.GetEMail(licence));
			}, new LicenceLogin());
		}
	}
}
