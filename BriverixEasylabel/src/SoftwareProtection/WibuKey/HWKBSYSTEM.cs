namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	/// <summary>
	/// Handle of a session to the WibuBox server, as returned by WkbAccess. A handle of 0 is no
	/// session.
	/// </summary>
	public class HWKBSYSTEM
	{
		public int handle;

		public HWKBSYSTEM(int value)
		{
			handle = value;
		}

		public static explicit operator HWKBSYSTEM(int value)
		{
			return new HWKBSYSTEM(value);
		}
	}
}
