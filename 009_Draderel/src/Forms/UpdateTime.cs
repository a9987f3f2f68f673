namespace Draderel.Forms
{
	// The user's answer in the update notification: update now, remind later, or nothing chosen.
	public enum UpdateTime
	{
		None,
		Now,
		Later5M,
		Later30M,
		Later1H,
		Later2H
	}
}
