/*
 * Kinds of web API failure: authentication, communication, a missing parameter or nothing found.
 */
namespace Draderel.Common.Exceptions.Web
{
	public enum ApiError
	{
		Unknown, Authentication, Communication, MissingParameter, NotFound
	}
}
