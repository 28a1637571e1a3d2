namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	using System;
	using System.Runtime.InteropServices;

	/// <summary>
	/// The 32-bit WibuKey runtime library, WkWin32.dll.
	/// </summary>
	internal class Dll32 : DllImports
	{
		/// <summary>
		/// The library is loaded by name through the normal DLL search path when an import below is
		/// first called, not when this class is built. A missing library shows up then as
		/// DllNotFoundException. Loading it into a 64-bit process fails with
		/// BadImageFormatException.
		/// </summary>
		private const string Library = "WkWin32.dll";

		/// <summary>
		/// No CallingConvention is given, so the platform default applies, which is StdCall on
		/// 32-bit Windows. Every signature must match the export's argument widths exactly, or the
		/// native stack is left unbalanced.
		/// </summary>
		[DllImport(Library, EntryPoint = "WkbGetVersion3")]
		private static extern int WkbGetVersion3(int hwkbsys);
		public override int GetVersion3(HWKBSYSTEM hwkbsys)
		{
			return WkbGetVersion3(hwkbsys.handle);
		}

		[DllImport(Library, EntryPoint = "WkbQueryInfo2")]
		private static extern int WkbQueryInfo2(int hwkbsys, uint flCtrl, IntPtr pvDest, uint cbDest);
		public override int QueryInfo2(HWKBSYSTEM hwkbsys, uint flCtrl, IntPtr pvDest, uint cbDest)
		{
			return WkbQueryInfo2(hwkbsys.handle, flCtrl, pvDest, cbDest);
		}

		/// <summary>
		/// Nothing is checked here. Any failure value passes through the cast unchanged, and its
		/// cause is read with GetLastError.
		/// </summary>
		[DllImport(Library, EntryPoint = "WkbOpen2")]
		private static extern int WkbOpen2(int hwkbsys, uint flCtrl, IntPtr pszPort, int lFirmCode, int lUserCode, IntPtr pvCtrl);
		public override HWKBENTRY Open2(HWKBSYSTEM hwkbsys, uint flCtrl, IntPtr pszPort, int lFirmCode, int lUserCode, IntPtr pvCtrl)
		{
			return (HWKBENTRY) WkbOpen2(hwkbsys.handle, flCtrl, pszPort, lFirmCode, lUserCode, pvCtrl);
		}

		[DllImport(Library, EntryPoint = "WkbClose2")]
		private static extern int WkbClose2(int hwkbe);
		public override int Close2(HWKBENTRY hwkbe)
		{
			return WkbClose2(hwkbe.handle);
		}

		/// <summary>
		/// The runtime keeps its own error code. No import here sets SetLastError, so
		/// Marshal.GetLastWin32Error does not report these failures.
		/// </summary>
		[DllImport(Library, EntryPoint = "WkbGetLastError")]
		private static extern int WkbGetLastError();
		public override int GetLastError()
		{
			return WkbGetLastError();
		}

		/// <summary>
		/// pvDest, pvCtrl and pcbDest go through as raw pointers, so nothing is pinned or copied.
		/// The caller must keep that memory valid and fixed until the call returns.
		/// </summary>
		[DllImport(Library, EntryPoint = "WkbCrypt2")]
		private static extern int WkbCrypt2(int hwkbe, uint flCtrl, IntPtr pvDest, IntPtr pvCtrl, uint cbSrc, IntPtr pcbDest);
		public override int Crypt2(HWKBENTRY hwkbe, uint flCtrl, IntPtr pvDest, IntPtr pvCtrl, uint cbSrc, IntPtr pcbDest)
		{
			return WkbCrypt2(hwkbe.handle, flCtrl, pvDest, pvCtrl, cbSrc, pcbDest);
		}

		[DllImport(Library, EntryPoint = "WkbListPort2")]
		private static extern int WkbListPort2(int hwkbsys, uint flCtrl, IntPtr pszPort, IntPtr pvDest, uint cbDest);
		public override int ListPort2(HWKBSYSTEM hwkbsys, uint flCtrl, IntPtr pszPort, IntPtr pvDest, uint cbDest)
		{
			return WkbListPort2(hwkbsys.handle, flCtrl, pszPort, pvDest, cbDest);
		}

		[DllImport(Library, EntryPoint = "WkbEnumPorts2")]
		private static extern int WkbEnumPorts2(int hwkbsys, uint flCtrl, IntPtr pszDest, uint cbDest);
		public override int EnumPorts2(HWKBSYSTEM hwkbsys, uint flCtrl, IntPtr pszDest, uint cbDest)
		{
			return WkbEnumPorts2(hwkbsys.handle, flCtrl, pszDest, cbDest);
		}

		/// <summary>
		/// This call takes no system handle, so it does not depend on a prior Access2.
		/// </summary>
		[DllImport(Library, EntryPoint = "WkbEnumServers2")]
		private static extern int WkbEnumServers2(uint flCtrl, IntPtr pszDest, uint cbDest);
		public override int EnumServers2(uint flCtrl, IntPtr pszDest, uint cbDest)
		{
			return WkbEnumServers2(flCtrl, pszDest, cbDest);
		}

		[DllImport(Library, EntryPoint = "WkbQueryEntry2")]
		private static extern int WkbQueryEntry2(int hwkbe, uint flCtrl, IntPtr pvDest, uint cbDest);
		public override int QueryEntry2(HWKBENTRY hwkbe, uint flCtrl, IntPtr pvDest, uint cbDest)
		{
			return WkbQueryEntry2(hwkbe.handle, flCtrl, pvDest, cbDest);
		}

		/// <summary>
		/// The system handle returned here is what every hwkbsys argument in this class takes, and
		/// it goes back through Release2.
		/// </summary>
		[DllImport(Library, EntryPoint = "WkbAccess2")]
		private static extern int WkbAccess2(uint flCtrl, IntPtr pvCtrl);
		public override HWKBSYSTEM Access2(uint flCtrl, IntPtr pvCtrl)
		{
			return (HWKBSYSTEM) WkbAccess2(flCtrl, pvCtrl);
		}

		[DllImport(Library, EntryPoint = "WkbRelease2")]
		private static extern int WkbRelease2(int hwkbsys);
		public override int Release2(HWKBSYSTEM hwkbsys)
		{
			return WkbRelease2(hwkbsys.handle);
		}

		[DllImport(Library, EntryPoint = "WkbQuerySystem2")]
		private static extern int WkbQuerySystem2(int hwkbsys, uint flCtrl, IntPtr pvDest, uint cbDest);
		public override int QuerySystem2(HWKBSYSTEM hwkbsys, uint flCtrl, IntPtr pvDest, uint cbDest)
		{
			return WkbQuerySystem2(hwkbsys.handle, flCtrl, pvDest, cbDest);
		}

		[DllImport(Library, EntryPoint = "WkbQueryPort2")]
		private static extern int WkbQueryPort2(int hwkbsys, uint flCtrl, IntPtr pszPort, IntPtr pvDest, uint cbDest);
		public override int QueryPort2(HWKBSYSTEM hwkbsys, uint flCtrl, IntPtr pszPort, IntPtr pvDest, uint cbDest)
		{
			return WkbQueryPort2(hwkbsys.handle, flCtrl, pszPort, pvDest, cbDest);
		}

		[DllImport(Library, EntryPoint = "WkbListBox2")]
		private static extern int WkbListBox2(int hwkbsys, uint flCtrl, IntPtr pszPort, IntPtr pwkbsr, IntPtr pvDest, uint cbDest);
		public override int ListBox2(HWKBSYSTEM hwkbsys, uint flCtrl, IntPtr pszPort, IntPtr pwkbsr, IntPtr pvDest, uint cbDest)
		{
			return WkbListBox2(hwkbsys.handle, flCtrl, pszPort, pwkbsr, pvDest, cbDest);
		}

		[DllImport(Library, EntryPoint = "WkbProgram2")]
		private static extern int WkbProgram2(int hwkbsys, uint flCtrl, IntPtr pszPort, IntPtr pwkbsr, IntPtr pvPgmData);
		public override int Program2(HWKBSYSTEM hwkbsys, uint flCtrl, IntPtr pszPort, IntPtr pwkbsr, IntPtr pvPgmData)
		{
			return WkbProgram2(hwkbsys.handle, flCtrl, pszPort, pwkbsr, pvPgmData);
		}

		/// <summary>
		/// These two take no handle at all, only caller-owned structure pointers.
		/// </summary>
		[DllImport(Library, EntryPoint = "WkxGetRemoteContext2")]
		private static extern int WkxGetRemoteContext2(IntPtr pwkxRtc, IntPtr pwkxStatus);
		public override int GetRemoteContext2(IntPtr pwkxRtc, IntPtr pwkxStatus)
		{
			return WkxGetRemoteContext2(pwkxRtc, pwkxStatus);
		}

		[DllImport(Library, EntryPoint = "WkxSetRemoteUpdate2")]
		private static extern int WkxSetRemoteUpdate2(IntPtr pwkxRtu, IntPtr pwkxStatus);
		public override int SetRemoteUpdate2(IntPtr pwkxRtu, IntPtr pwkxStatus)
		{
			return WkxSetRemoteUpdate2(pwkxRtu, pwkxStatus);
		}

		[DllImport(Library, EntryPoint = "WkbShowControlPanel")]
		private static extern int WkbShowControlPanel(uint flPages, int iStartPage);
		public override int ShowControlPanel(uint flPages, int iStartPage)
		{
			return WkbShowControlPanel(flPages, iStartPage);
		}

		[DllImport(Library, EntryPoint = "WkbQueryNetServer")]
		private static extern int WkbQueryNetServer(int hwkbsys, uint msClass, IntPtr pvDest, uint cbDest);
		public override int QueryNetServer(HWKBSYSTEM hwkbsys, uint msClass, IntPtr pvDest, uint cbDest)
		{
			return WkbQueryNetServer(hwkbsys.handle, msClass, pvDest, cbDest);
		}

		/// <summary>
		/// idCluster is ushort and the counts are uint. Changing any width shifts every argument
		/// after it in the native call.
		/// </summary>
		[DllImport(Library, EntryPoint = "WkbQueryNetUser")]
		private static extern int WkbQueryNetUser(int hwkbsys, uint msClass, ushort idCluster, uint iUser, IntPtr pvDest, uint cbDest);
		public override int QueryNetUser(HWKBSYSTEM hwkbsys, uint msClass, ushort idCluster, uint iUser, IntPtr pvDest, uint cbDest)
		{
			return WkbQueryNetUser(hwkbsys.handle, msClass, idCluster, iUser, pvDest, cbDest);
		}

		[DllImport(Library, EntryPoint = "WkbQueryNetCluster")]
		private static extern int WkbQueryNetCluster(int hwkbsys, uint msClass, uint iCluster, IntPtr pvDest, uint cbDest);
		public override int QueryNetCluster(HWKBSYSTEM hwkbsys, uint msClass, uint iCluster, IntPtr pvDest, uint cbDest)
		{
			return WkbQueryNetCluster(hwkbsys.handle, msClass, iCluster, pvDest, cbDest);
		}
	}
}
