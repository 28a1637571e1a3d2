namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	/// <summary>
	/// Handle of an entry opened by WkbOpen. A handle of 0 is no entry.
	/// </summary>
	public class HWKBENTRY
	{
		public int handle;

		public HWKBENTRY(int value)
		{
			handle = value;
		}

		public static explicit operator HWKBENTRY(int value)
		{
			return new HWKBENTRY(value);
		}
	}
}
