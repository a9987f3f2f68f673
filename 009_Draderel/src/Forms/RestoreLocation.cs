namespace Draderel.Forms
{
	// Where the backup to restore comes from.
	public enum RestoreLocation
	{
		Unbekannt,
		Local,
		FTP
	}
}
