/*
 * Supplies the login for the DRADEREL database. User, password and instance are kept encrypted in
 * the registry location of an instance folder and decrypted on each read. Pooling and Mars read
 * settings unless overridden in memory, while pool sizes and timeouts are fixed or default values.
 */
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;

namespace Draderel.Common.Database.Unicorn
{
	public class UnicornLogin : SettingsBase, ILogin
	{
		public const string DatabaseName = "DRADEREL";

		private readonly RegistryAccess reg;

		private bool? pooling;
		private bool? mars;
		private int? connectionTimeout;
		private int? commandTimeout;

		public UnicornLogin() : this(UnicornInstance.InstanceName, false) { }
		public UnicornLogin(string instancefolder) : this(instancefolder, false) { }
		public UnicornLogin(bool writeAccess) : this(UnicornInstance.InstanceName, writeAccess) { }
		/// <summary>
		/// The other constructors delegate here, using the current instance name and read-only
		/// access unless told otherwise.
		/// </summary>
		public UnicornLogin(string instancefolder, bool writeAccess) => reg = RegistryAccess.Get(instancefolder, writeAccess);

		public string User {
			// A missing registry value is decrypted from an empty string instead of failing on
			// null.
			get => Crypter.Decrypt(reg["UserName"] ?? string.Empty);
			set => reg["UserName"] = Crypter.Encrypt(value);
		}

		public string Password {
			get => Crypter.Decrypt(reg["UserPassword"] ?? string.Empty);
			set => reg["UserPassword"] = Crypter.Encrypt(value);
		}

		public string Instance {
			get => Crypter.Decrypt(reg["Instance"] ?? string.Empty);
			set => reg["Instance"] = Crypter.Encrypt(value);
		}

		public string Database => DatabaseName;

		public bool Pooling {
			// A set value holds only for this object and is never written back; unset, the stored
			// setting is read, with true as default.
			get => pooling ?? GetBoolSetting("Pooling", true);
			set => pooling = value;
		}

		public bool Mars {
			get => mars ?? GetBoolSetting("Mars", true);
			set => mars = value;
		}

		public int MinPoolSize => 5;

		public int MaxPoolSize => 100;

		public int ConnectionTimeout {
			// Unset timeouts default to 60 for the connection and 9999 for commands.
			get => connectionTimeout ?? 60;
			set => connectionTimeout = value;
		}

		public int CommandTimeout {
			get => commandTimeout ?? 9999;
			set => commandTimeout = value;
		}

		/// <summary>
		/// The parts are joined without a separator.
		/// </summary>
		public string ConnectionIdentifier => Instance + Database + User;
	}
}
