/*
 * Kinds of licence problem: unknown, missing, invalid, expired or not allowed.
 */
namespace Draderel.Common.Exceptions
{
	public enum LicenceError
	{
		Unknown, NoLicence, Invalid, Expired, NotAllowed
	}
}
