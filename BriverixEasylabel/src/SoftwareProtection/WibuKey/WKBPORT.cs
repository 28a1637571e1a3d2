/*
 * Holds one port address; without layout attributes a C# struct is sequential by default.
 */
namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	public struct WKBPORT
	{
		public uint ulAddress;
	}
}
