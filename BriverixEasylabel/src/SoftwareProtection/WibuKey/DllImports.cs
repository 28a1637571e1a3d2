/*
 * Declares one abstract method per WibuKey runtime function, plus two static checks of the process
 * pointer size. Sessions and entries go in and out as HWKBSYSTEM and HWKBENTRY objects, while
 * buffers, strings and serials go as raw IntPtr values that the caller fills or reads.
 */
namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	using System;

	/// <summary>
	/// The WibuKey runtime's functions, bound by Dll32 or Dll64 to the runtime library that matches
	/// the process bitness. Handles cross as plain integers.
	/// </summary>
	internal abstract class DllImports
	{
		public static bool Is32Bit
		{
			// IntPtr.Size is 4 in a 32-bit process and 8 in a 64-bit one; for any other size, both
			// properties are false.
			get { return IntPtr.Size == 4; }
		}

		public static bool Is64Bit
		{
			get { return IntPtr.Size == 8; }
		}

		public abstract int GetVersion3(HWKBSYSTEM hwkbsys);
		public abstract int QueryInfo2(HWKBSYSTEM hwkbsys, uint flCtrl, IntPtr pvDest, uint cbDest);
		/// <summary>
		/// Open2 and Access2 return wrapper objects rather than status codes; a handle field of 0
		/// means no entry or session was opened.
		/// </summary>
		public abstract HWKBENTRY Open2(HWKBSYSTEM hwkbsys, uint flCtrl, IntPtr pszPort, int lFirmCode, int lUserCode, IntPtr pvCtrl);
		public abstract int Close2(HWKBENTRY hwkbe);
		/// <summary>
		/// Takes no handle, unlike most calls here, so it reports the runtime's last error rather
		/// than one tied to a session or entry.
		/// </summary>
		public abstract int GetLastError();
		public abstract int Crypt2(HWKBENTRY hwkbe, uint flCtrl, IntPtr pvDest, IntPtr pvCtrl, uint cbSrc, IntPtr pcbDest);
		public abstract int ListPort2(HWKBSYSTEM hwkbsys, uint flCtrl, IntPtr pszPort, IntPtr pvDest, uint cbDest);
		public abstract int EnumPorts2(HWKBSYSTEM hwkbsys, uint flCtrl, IntPtr pszDest, uint cbDest);
		/// <summary>
		/// EnumServers2, GetRemoteContext2, SetRemoteUpdate2 and ShowControlPanel take no session
		/// handle, so they need no prior Access2.
		/// </summary>
		public abstract int EnumServers2(uint flCtrl, IntPtr pszDest, uint cbDest);
		public abstract int QueryEntry2(HWKBENTRY hwkbe, uint flCtrl, IntPtr pvDest, uint cbDest);
		public abstract HWKBSYSTEM Access2(uint flCtrl, IntPtr pvCtrl);
		public abstract int Release2(HWKBSYSTEM hwkbsys);
		public abstract int QuerySystem2(HWKBSYSTEM hwkbsys, uint flCtrl, IntPtr pvDest, uint cbDest);
		public abstract int QueryPort2(HWKBSYSTEM hwkbsys, uint flCtrl, IntPtr pszPort, IntPtr pvDest, uint cbDest);
		/// <summary>
		/// ListBox2 and Program2 name a box by a port string plus a pointer to its serial.
		/// </summary>
		public abstract int ListBox2(HWKBSYSTEM hwkbsys, uint flCtrl, IntPtr pszPort, IntPtr pwkbsr, IntPtr pvDest, uint cbDest);
		public abstract int Program2(HWKBSYSTEM hwkbsys, uint flCtrl, IntPtr pszPort, IntPtr pwkbsr, IntPtr pvPgmData);
		public abstract int GetRemoteContext2(IntPtr pwkxRtc, IntPtr pwkxStatus);
		public abstract int SetRemoteUpdate2(IntPtr pwkxRtu, IntPtr pwkxStatus);
		public abstract int ShowControlPanel(uint flPages, int iStartPage);
		public abstract int QueryNetServer(HWKBSYSTEM hwkbsys, uint msClass, IntPtr pvDest, uint cbDest);
		public abstract int QueryNetUser(HWKBSYSTEM hwkbsys, uint msClass, ushort idCluster, uint iUser, IntPtr pvDest, uint cbDest);
		public abstract int QueryNetCluster(HWKBSYSTEM hwkbsys, uint msClass, uint iCluster, IntPtr pvDest, uint cbDest);
	}
}
