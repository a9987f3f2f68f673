/*
 * Read-only connection settings: login, target database and instance, pooling and timeout values,
 * and an identifier, all exposed for a caller that opens connections.
 */
namespace Draderel.Common.Database
{
	public interface ILogin
	{
		string User { get; }
		string Password { get; }
		string Database { get; }
		string Instance { get; }
		bool Pooling { get; }
		bool Mars { get; }
		int MinPoolSize { get; }
		int MaxPoolSize { get; }
		int ConnectionTimeout { get; }
		int CommandTimeout { get; }
		string ConnectionIdentifier { get; }
	}
}
