namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	using System;

	/// <summary>
	/// A failed WibuKey call. The error code is the library's last error, read at construction.
	/// </summary>
	public class WibuKeyException : Exception
	{
		public WKBERRORTYPE ErrCode;
		public string sErrorText;
		public HWKBENTRY hwkbe;
		public HWKBSYSTEM hwkbsys;

		public WibuKeyException(HWKBENTRY entry, HWKBSYSTEM system, API api)
			: this(entry, system, (api ?? new API()).WkbGetError())
		{
		}

		private WibuKeyException(HWKBENTRY entry, HWKBSYSTEM system, WKBERRORTYPE error)
			: base("WIBUKEY error " + (int)error + ": " + error)
		{
			hwkbe = entry;
			hwkbsys = system;
			ErrCode = error;
			sErrorText = error.ToString();
		}
	}
}
