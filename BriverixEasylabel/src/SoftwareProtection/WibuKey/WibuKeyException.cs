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

		public WibuKeyException(HWKBENTRY entry, HWKBSYSTEM system, API api)
			: this((api ?? new API()).WkbGetError())
		{
		}

		private WibuKeyException(WKBERRORTYPE error)
			: base("WIBUKEY error " + (int)error + ": " + error)
		{
			ErrCode = error;
			sErrorText = error.ToString();
		}
	}
}
