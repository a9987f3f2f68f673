/*
 * Describes how to connect to the LICENCE database as user sa. The password is kept encrypted
 * under the "SaPassword" value of the registry store for the instance folder. The instance name is
 * read from and written to a UnicornLogin opened for the same folder and write flag, and every
 * other setting is a constant.
 */
using Draderel.Common.Database.Unicorn;

namespace Draderel.Common.Database.Licence
{
	public class LicenceLogin : ILogin
	{
		public LicenceLogin() : this(UnicornInstance.InstanceName) { }
		
		public LicenceLogin(string instancefolder) : this(instancefolder, false) {}
		
		public LicenceLogin(bool writeAccess) : this(UnicornInstance.InstanceName, writeAccess) {}
		
		public LicenceLogin(string instancefolder, bool writeAccess)
		{
			reg = RegistryAccess.Get(instancefolder, writeAccess);
			unicornLogin = new UnicornLogin(instancefolder, writeAccess);
		}

		public const string UserName = "sa";

		public string User { get { return UserName; } }

		public string Password
		{
			// A missing registry value is replaced by an empty string, so Decrypt is never handed
			// null.
			get { return Crypter.Decrypt(reg["SaPassword"] ?? string.Empty); }
			set { reg["SaPassword"] = Crypter.Encrypt(value); }
		}


		public const string DatabaseName = "LICENCE";

		public string Database { get { return DatabaseName; } }

		public string Instance { get { return unicornLogin.Instance; } set { unicornLogin.Instance = value; } }

		public bool Pooling { get { return false; } }

        public bool Mars { get { return false; } }

        public int MinPoolSize { get { return 5; } }

        public int MaxPoolSize { get { return 100; } }

        public int ConnectionTimeout { get { return 60; } }

        public int CommandTimeout { get { return 9999; } }

		/// <summary>
		/// Plain concatenation with no separator, so instance "X" yields "XLICENCEsa".
		/// </summary>
		public string ConnectionIdentifier { get { return Instance + Database + User; } }

		private readonly RegistryAccess reg;

		private readonly UnicornLogin unicornLogin;
	}
}
