namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	/// <summary>
	/// Helpers built on the API wrapper.
	/// </summary>
	public class WibuKeyHelperFunctions
	{
		private API wk = new API();

		/// <summary>
		/// Opens a session without the scanning dialog: to the local WibuBox server when server is
		/// null, else to the named network server.
		/// </summary>
		public HWKBSYSTEM AccessSilent(string server)
		{
			WKBACCESS access = new WKBACCESS();
			access.flCtrl = 2u;
			access.pszServerName = server;
			return wk.WkbAccess(server == null ? 0u : 0x800000u, access);
		}
	}
}
