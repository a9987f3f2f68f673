/*
 * Supplies connection settings for the sa login on the master database, with pooling and MARS
 * turned off and fixed pool sizes and timeouts. The base class keeps password and instance in
 * plain properties, while the registry-backed subclass reads and writes them as registry values,
 * encrypting on write and decrypting on read.
 */
namespace Draderel.Common.Database.Unicorn
{
    public class MasterLogin : ILogin
    {
        public string User => "sa";
        public virtual string Password { get; set; }
        public virtual string Instance { get; set; }
        public string Database { get; set; }
        public bool Pooling => false;
        public bool Mars => false;
        public int MinPoolSize => 5;
        public int MaxPoolSize => 100;
        public int ConnectionTimeout => 60;
        public int CommandTimeout => 9999;

        /// <summary>
        /// The parts are joined without separators, so instance SRV1 gives "SRV1mastersa".
        /// </summary>
        public string ConnectionIdentifier => this.Instance + this.Database + this.User;

        public MasterLogin()
        {
            this.Database = "master";
        }
    }

    public class RegistryMasterLogin : MasterLogin
    {
        private readonly RegistryAccess reg;

        public RegistryMasterLogin() : this(UnicornInstance.InstanceName, false) { }
        public RegistryMasterLogin(string instancefolder) : this(instancefolder, false) { }
        public RegistryMasterLogin(bool writeAccess) : this(UnicornInstance.InstanceName, writeAccess) { }

        /// <summary>
        /// The other constructors default to UnicornInstance.InstanceName and to read-only access.
        /// </summary>
        public RegistryMasterLogin(string instancefolder, bool writeAccess)
        {
            this.reg = RegistryAccess.Get(instancefolder, writeAccess);
        }

        /// <summary>
        /// A missing registry value is read as an empty string before it is decrypted.
        /// </summary>
        public override string Password { get => Crypter.Decrypt(this.reg["SaPassword"] ?? string.Empty); set => this.reg["SaPassword"] = Crypter.Encrypt(value); }
        public override string Instance { get => Crypter.Decrypt(this.reg["Instance"] ?? string.Empty); set => this.reg["Instance"] = Crypter.Encrypt(value); }
    }
}
