/*
 * Names which kind of token is meant: none, access or refresh.
 */
namespace Draderel.Fernwartung.DataType
{
	internal enum TokenType
	{
		None,
		Access,
		Refresh
	}
}
