namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	using System.Runtime.InteropServices;

	/// <summary>
	/// Destination of WkbListPort, filled in place.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public class PORTLIST
	{
		public WKBBOXLIST wkbbxl = new WKBBOXLIST { awkbsr = new WKBSERIAL[WKBBOXLIST.MaxBoxes] };
	}
}
