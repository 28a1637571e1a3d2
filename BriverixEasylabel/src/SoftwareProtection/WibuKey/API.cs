using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	/// <summary>
	/// API functions wrapper class
	/// </summary>
	public class API
	{
		internal DllImports DllCaller;

		public API()
		{
			// Picks the native binding that matches the process bitness. If neither check holds,
			// DllCaller stays null and every call below fails when it reaches DllCaller.
			if(DllImports.Is32Bit)
				DllCaller = new Dll32();
            else if (DllImports.Is64Bit)
                DllCaller = new Dll64();
		}

		#region Native WibuKey API functions

		/// <summary>
		/// This function returns the version number of WIBUKEY API functionality.
		/// </summary>
		/// <param name="hwkbsys">Handle of a session to the Blackbox Server, which has been returned by WkbAccess.</param>
		/// <returns>Version number.</returns>
		public int WkbGetVersion(
			HWKBSYSTEM hwkbsys)
		{
			// A return of 0 means failure. Any nonzero value is the version number.
			int nret = DllCaller.GetVersion3(hwkbsys);
			if(nret == 0)
			{
				throw new WibuKeyException((HWKBENTRY) 0, hwkbsys, this);
			}
			return nret;
		}

		/// <summary>
		/// This function returns mask with functions, which can be called for special CmStick.
		/// </summary>
		/// <param name="hwkbsys">Handle of a session to the Blackbox Server, which has been returned by WkbAccess.</param>
		/// <param name="flCtrl"></param>
		/// <param name="sDest">Destination buffer for delivering pointer to capability string, which
		/// lives as long as the handle <c>hwkbsys</c>.</param>
		public void WkbQueryInfo(
			HWKBSYSTEM hwkbsys,
			uint flCtrl,
			ref string sDest)
		{
            // Starts at IntPtr.Zero so the finally block can always call FreeHGlobal, which does
            // nothing for a zero pointer.
            IntPtr lpDest = IntPtr.Zero;

			try
			{
				// The capability string must fit in 256 bytes including its terminator, because
				// that is the size given to the native call.
				uint cbDest = 256;
                lpDest = Marshal.AllocHGlobal((int)cbDest);

                // Every call in this class sets bit 0x100 in the flags, whatever the caller passed
                // in.
                int nret = DllCaller.QueryInfo2(
					hwkbsys,
					flCtrl | 0x100,
					lpDest,
					cbDest);

                // The buffer is read as ANSI before the result is checked, so sDest is overwritten
                // even when the call fails.
                sDest = Marshal.PtrToStringAnsi(lpDest);
				if(nret == 0)
				{
					throw new WibuKeyException((HWKBENTRY) 0, hwkbsys, this);
				}
			}
			catch
			{
				// Any exception from the try block, including the one thrown just above, is
				// replaced here by a fresh WibuKeyException built from the session handle.
				throw new WibuKeyException((HWKBENTRY) 0, hwkbsys, this);
			}
			finally
			{
				Marshal.FreeHGlobal(lpDest);
			}
		}

		/// <summary>
		/// This function makes a port available for communication with a WibuKey.
		/// This function either interactively by querying a CmStick on a wieldy created serial port
		/// or directly by using the parameter sPort.
		/// </summary>
		/// <param name="hwkbsys">Handle of a session to the Blackbox Server, which has been returned by WkbAccess.</param>
		/// <param name="flCtrl">Flags for control, identificator of open mode.</param>
		/// <param name="sPort">Logical name of the serial port for communication,
		/// e.g. "LPT1:" or "\\\\.\\COM1", prefix "\\\\.\\" is optional.</param>
		/// <param name="lFirmCode">Selects a group of WibuKeys, firm code is part of a WibuKey.
		/// <br/>Allowed range: - -1..2147483647 (0x000..0x7fffffff).</param>
		/// <param name="lUserCode">Selects a subgroup of WibuKeys, user code is part of a WibuCode.
		/// <br/>Allowed range: - -1..2147483647 (0x000..0x7fffffff)</param>
		/// <param name="pvCtrl">Pointer to data for special control</param>
		/// <returns>Pointer to handle of opened port, global handle.</returns>
		public HWKBENTRY WkbOpen(
			HWKBSYSTEM hwkbsys,
			uint flCtrl,
			string sPort,
			int lFirmCode,
			int lUserCode,
			IntPtr pvCtrl)
		{
            // Both locals start empty so the finally block can free the port string even when
            // creation throws.
            IntPtr lpPort = IntPtr.Zero;
            HWKBENTRY hwkbeRet = null;

			try
			{
				// The port name is copied to unmanaged memory. It is released in finally after the
				// native call returns.
				lpPort = Serializer.CreateStringPtr(sPort);

				hwkbeRet = DllCaller.Open2(
					hwkbsys,
					flCtrl | 0x100,
					lpPort,
					lFirmCode,
					lUserCode,
					pvCtrl);

				// A zero handle means the open failed. The exception takes the returned handle so
				// the error can be read from it.
				if(hwkbeRet.handle == 0)
				{
					throw new WibuKeyException(hwkbeRet, hwkbsys, this);
				}

				return hwkbeRet;
			}
			finally
			{
				Marshal.FreeHGlobal(lpPort);
			}
		}
		/// <summary>
		/// This function makes a port available for communication with a WibuKey.
		/// This function either interactively by querying a CmStick on a wieldy created serial port
		/// or directly by using the parameter sPort.
		/// </summary>
		/// <param name="hwkbsys">Handle of a session to the Blackbox Server, which has been returned by WkbAccess.</param>
		/// <param name="flCtrl">Flags for control, identificator of open mode.</param>
		/// <param name="sPort">Logical name of the serial port for communication,
		/// e.g. "LPT1:" or "\\\\.\\COM1", prefix "\\\\.\\" is optional.</param>
		/// <param name="lFirmCode">Selects a group of WibuKeys, firm code is part of a WibuKey.
		/// <br/>Allowed range: - -1..2147483647 (0x000..0x7fffffff).</param>
		/// <param name="lUserCode">Selects a subgroup of WibuKeys, user code is part of a WibuCode.
		/// <br/>Allowed range: - -1..2147483647 (0x000..0x7fffffff)</param>
		/// <param name="pvCtrl">Pointer to data for special control</param>
		/// <returns>Pointer to handle of opened port, global handle.</returns>
		public HWKBENTRY WkbOpen(
			HWKBSYSTEM hwkbsys,
			uint flCtrl,
			string sPort,
			int lFirmCode,
			int lUserCode,
			WKBOPENENTRY pvCtrl)
		{
            IntPtr lpCtrl = IntPtr.Zero;
            HWKBENTRY hwkbeRet = null;

			try
			{
				// The control structure is copied to unmanaged memory only for the length of this
				// call. The handle returned by the open does not keep this memory.
				lpCtrl = Marshal.AllocHGlobal(Marshal.SizeOf(pvCtrl));
				Marshal.StructureToPtr(pvCtrl, lpCtrl, false);

				// This passes flags that already include 0x100. The pointer overload ORs the bit
				// again, which changes nothing.
				hwkbeRet = WkbOpen(
					hwkbsys,
					flCtrl | 0x100,
					sPort,
					lFirmCode,
					lUserCode,
					lpCtrl);

				return hwkbeRet;
			}
			finally
			{
				Marshal.FreeHGlobal(lpCtrl);
			}
		}
		/// <summary>
		/// This function makes a port available for communication with a WibuKey.
		/// This function either interactively by querying a CmStick on a wieldy created serial port
		/// or directly by using the parameter sPort.
		/// </summary>
		/// <param name="hwkbsys">Handle of a session to the Blackbox Server, which has been returned by WkbAccess.</param>
		/// <param name="flCtrl">Flags for control, identificator of open mode.</param>
		/// <param name="sPort">Logical name of the serial port for communication,
		/// e.g. "LPT1:" or "\\\\.\\COM1", prefix "\\\\.\\" is optional.</param>
		/// <param name="lFirmCode">Selects a group of WibuKeys, firm code is part of a WibuKey.
		/// <br/>Allowed range: - -1..2147483647 (0x000..0x7fffffff).</param>
		/// <param name="lUserCode">Selects a subgroup of WibuKeys, user code is part of a WibuCode.
		/// <br/>Allowed range: - -1..2147483647 (0x000..0x7fffffff)</param>
		/// <param name="pvCtrl">Pointer to data for special control</param>
		/// <returns>Pointer to handle of opened port, global handle.</returns>
		public HWKBENTRY WkbOpen(
			HWKBSYSTEM hwkbsys,
			uint flCtrl,
			string sPort,
			int lFirmCode,
			int lUserCode,
			WKBOPENFIND pvCtrl)
		{
            IntPtr lpCtrl = IntPtr.Zero;
            HWKBENTRY hwkbeRet = null;

			try
			{
				lpCtrl = Marshal.AllocHGlobal(Marshal.SizeOf(pvCtrl));
				Marshal.StructureToPtr(pvCtrl, lpCtrl, false);

				hwkbeRet = this.WkbOpen(
					hwkbsys,
					flCtrl | 0x100,
					sPort,
					lFirmCode,
					lUserCode,
					lpCtrl);

				return hwkbeRet;
			}
			finally
			{
				Marshal.FreeHGlobal(lpCtrl);
			}
		}

		/// <summary>
		/// This is a convenience overload with no control data. The native call receives a null
		/// control pointer.
		/// </summary>
		public HWKBENTRY WkbOpen(
			HWKBSYSTEM hwkbsys,
			uint flCtrl,
			string sPort,
			int lFirmCode,
			int lUserCode)
		{
			return WkbOpen(
				hwkbsys,
				flCtrl,
				sPort,
				lFirmCode,
				lUserCode,
				IntPtr.Zero);
		}


		/// <summary>
		/// This function closes a port, which has been opened by WkbOpen.
		/// </summary>
		/// <param name="hwkbe">Handle to a open port, global handle.</param>
		public void WkbClose(
			HWKBENTRY hwkbe)
		{
			int nret = DllCaller.Close2(
				hwkbe);

			if(nret == 0)
			{
				// Failure is reported against the port handle, with a zero session handle.
				throw new WibuKeyException(hwkbe, (HWKBSYSTEM) 0, this);
			}
		}

		/// <summary>
		/// Converts the native last-error value straight to WKBERRORTYPE, with no range check.
		/// </summary>
		public WKBERRORTYPE WkbGetError()
		{
			return (WKBERRORTYPE) DllCaller.GetLastError();
		}

		/// <summary>
		/// This is the raw form: the caller owns both buffers. Every public Crypt overload passes a
		/// null pcbDest.
		/// </summary>
		internal void WkbCrypt(
			HWKBENTRY hwkbe,
			uint flCtrl,
			IntPtr pDest,
			IntPtr pvCtrl,
			uint cbSrc,
			IntPtr pcbDest)
		{
			int nret = DllCaller.Crypt2(
				hwkbe,
				flCtrl | 0x100,
				pDest,
				pvCtrl,
				cbSrc,
				pcbDest);

			if(nret == 0)
			{
				throw new WibuKeyException(hwkbe, (HWKBSYSTEM) 0, this);
			}
		}
		/// <summary>
		/// This function encrypts / decrypts a block of data with the help of a CmStick.
		/// Data in pbDest is overwritten by result.
		/// </summary>
		/// <param name="hwkbe">Handle of a open port, which has been returned by WkbOpen.</param>
		/// <param name="flCtrl">Flags for control, identificator of mode.</param>
		/// <param name="pbDest">Pointer to data to be encrypted/decrypted / Pointer to encrypted/decrypted data.</param>
		/// <param name="pvCtrl">Pointer to data for special control.</param>
		/// <exception cref="WibuKeyException">Error.</exception>
		public void WkbCrypt(
			HWKBENTRY hwkbe,
			uint flCtrl,
			byte[] pvDest,
			WKBAREA pvCtrl)
		{
            IntPtr lpDest = IntPtr.Zero;
            IntPtr lpCtrl = IntPtr.Zero;

			try
			{
				// Copies the data into an unmanaged buffer with a terminator. The native call
				// processes it in place, and the result is copied back over the same array.
				lpDest = Serializer.ZeroTerminate(pvDest);

				lpCtrl = Marshal.AllocHGlobal(Marshal.SizeOf(pvCtrl));
				Marshal.StructureToPtr(pvCtrl, lpCtrl, false);

				// The byte count is the array length, so the terminator is not counted.
				WkbCrypt(hwkbe, flCtrl | 0x100, lpDest, lpCtrl, (uint) pvDest.Length, IntPtr.Zero);
				// Only pvDest.Length bytes are copied back. The caller's array is overwritten with
				// the result.
				Marshal.Copy(lpDest, pvDest, 0, pvDest.Length);
			}
			finally
			{
				Marshal.FreeHGlobal(lpDest);
				Marshal.FreeHGlobal(lpCtrl);
			}
		}
		
		public void WkbCrypt(
			HWKBENTRY hwkbe,
			uint flCtrl,
			ref string pvDest,
			WKBAREA pvCtrl)
		{
            IntPtr lpCtrl = IntPtr.Zero;
            IntPtr lpDest = IntPtr.Zero;

			try
			{
				lpCtrl = Marshal.AllocHGlobal(Marshal.SizeOf(pvCtrl));
				Marshal.StructureToPtr(pvCtrl, lpCtrl, false);

				// The length passed on is the character count of the string. Callers should keep
				// to single-byte characters so this matches the byte count.
				lpDest = Serializer.ZeroTerminate(pvDest);
				WkbCrypt(hwkbe, flCtrl | 0x100, lpDest, lpCtrl, (uint) pvDest.Length, IntPtr.Zero);
				// The result is read as an ANSI string up to the first zero byte. Output
				// containing a zero byte is therefore cut short at that point.
				pvDest = Marshal.PtrToStringAnsi(lpDest);
			}
			finally
			{
				Marshal.FreeHGlobal(lpCtrl);
				Marshal.FreeHGlobal(lpDest);
			}
		}

		/// <summary>
		/// This function list all WibuBoxes on specified serial port.
		/// This function either interactively by querying a CmStick on a wieldy created serial port
		/// or directly by using the parameter sPort.
		/// </summary>
		/// <param name="hwkbsys">Handle of a global session to the WibuBox Server, which has been returned by WkbAccess.</param>
		/// <param name="flCtrl">Flags for control, identificator of open mode.</param>
		/// <param name="sPort">Logical name of the serial port for communication,
		/// e.g. "LPT1:" or "\\\\.\\COM1", prefix "\\\\.\\" is optional.</param>
		/// <param name="wkbsDest">Destination buffer for arry of serial numbers.</param>
		/// <exception cref="WibuKeyException">Error.</exception>
		public void WkbListPort(
			HWKBSYSTEM hwkbsys,
			uint flCtrl,
			string sPort,
			out WKBSERIAL[] wkbsDest)
		{
			PORTLIST wkbPort;
            IntPtr lpPortList = IntPtr.Zero;
            IntPtr lpPort = IntPtr.Zero;

			try
			{
				wkbPort = new PORTLIST();
				uint cbPortlist = (uint) Marshal.SizeOf(wkbPort);
				lpPortList = Marshal.AllocHGlobal((int)cbPortlist);
				// The structure is zero-filled before the call. Passing true also frees any old
				// content at the fresh allocation, which is what this overload of StructureToPtr
				// does when fDeleteOld is true.
				Marshal.StructureToPtr(wkbPort, lpPortList, true);
				lpPort = Serializer.CreateStringPtr(sPort);
				int nret = 0;

				
				nret = DllCaller.ListPort2(
					hwkbsys,
					flCtrl | 0x100,
					lpPort,
					lpPortList,
					cbPortlist);

				if(nret == 0)
				{
					throw new WibuKeyException((HWKBENTRY) 0, hwkbsys, this);
				}
				
				Marshal.PtrToStructure(lpPortList, wkbPort);
				// Only the first cBox serial numbers are returned. Array.Copy throws if cBox is
				// larger than the fixed awkbsr array.
				wkbsDest = new WKBSERIAL[(int) wkbPort.wkbbxl.cBox];
				System.Array.Copy(wkbPort.wkbbxl.awkbsr, wkbsDest, (int) wkbPort.wkbbxl.cBox);
			}
			catch(Exception ex)
			{
				// On failure the out parameter is set to null before rethrowing.
				wkbsDest = null;
				throw ex;
			}
			finally
			{
				Marshal.FreeHGlobal(lpPortList);
				Marshal.FreeHGlobal(lpPort);
			}
		}
		
		/// <summary>
		/// This function enumerate logical port names.
		/// </summary>
		/// <param name="hwkbsys">Handle of a global session to the WibuBox Server, which has been returned by WkbAccess.</param>
		/// <param name="flCtrl">Flags for control, identificator of suche mode.</param>
		/// <returns>Destination buffer for list with pointer to serial numbers.</returns>
		/// <exception cref="WibuKeyException">Error.</exception>
		public string[] WkbEnumPorts(
			HWKBSYSTEM hwkbsys,
			uint flCtrl)
		{
            IntPtr lpDest = IntPtr.Zero;
			string sDest = "";
			string[] sArray;
			int nret;

			try
			{
				// The port list must fit in 255 bytes. The same size is passed to the native call.
				lpDest = Serializer.CreateStringPtr(255u);

				nret = DllCaller.EnumPorts2(
					hwkbsys,
					flCtrl | 0x100,
					lpDest,
					255u);

				if(nret == 0)
				{
					throw new WibuKeyException((HWKBENTRY) 0, hwkbsys, this);
				}
				
				sDest = Serializer.GetPtrString(lpDest);
				// The native result is a single '|'-separated string. An empty result still gives
				// an array with one empty string.
				sArray = sDest.Split('|');
				return sArray;
			}
			finally
			{
				Marshal.FreeHGlobal(lpDest);
			}
		}
		
		public string[] WkbEnumPorts(
			HWKBSYSTEM hwkbsys
			)
		{
			// Uses the default flags, which are just the 0x100 bit.
			return WkbEnumPorts(hwkbsys, 0x100);
		}

		public string[] WkbEnumServers(
			uint flCtrl)
		{
            IntPtr lpDest = IntPtr.Zero;
			string sDest = null;
			string[] pDest = null;
			int nRet;

			try
			{
				// The server list must fit in 1024 bytes.
				lpDest = Serializer.CreateStringPtr(1024u);

				nRet = DllCaller.EnumServers2(
					flCtrl | 0x100,
					lpDest,
					1024u);
				
				// The buffer is parsed before the result is checked. On failure the parsed array
				// is thrown away.
				sDest = Serializer.GetPtrString(lpDest);
				pDest = sDest.Split('|');

				if (nRet == 0)
				{
					throw new WibuKeyException((HWKBENTRY) 0, (HWKBSYSTEM) 0, this);
				}

				return pDest;
			}
			finally
			{
				Marshal.FreeHGlobal(lpDest);
			}
		}

		/// <summary>
		/// This function query information about port has been opend as from WkbOpen Version 2.20 Release 2.
		/// </summary>
		/// <param name="hwkbe">Handle to a open port, which has been returned by WkbOpen, global handle.</param>
		/// <param name="pvDest">Pointer to destination info</param>
		public void WkbQueryEntry(
			HWKBENTRY hwkbe,
			out WKBBOXENTRY pvDest)
		{
            IntPtr lpDest = IntPtr.Zero;

			try
			{
				pvDest = new WKBBOXENTRY();
				lpDest = Marshal.AllocHGlobal(Marshal.SizeOf(pvDest));
				Marshal.StructureToPtr(pvDest, lpDest, false);

				// Each WkbQueryEntry overload passes its own fixed control value instead of caller
				// flags: 0x110 here, 0x100 and 0x120 in the others.
				int nret = DllCaller.QueryEntry2(
					hwkbe,
					0x110,
					lpDest,
					(uint)Marshal.SizeOf(pvDest));

				pvDest = (WKBBOXENTRY)Marshal.PtrToStructure(lpDest, typeof(WKBBOXENTRY));
				
				if (nret == 0)
				{
					throw new WibuKeyException(hwkbe, (HWKBSYSTEM) 0, this);
				}
			}
			finally
			{
				Marshal.FreeHGlobal(lpDest);
			}
		}
		
		/// <summary>
		/// This function query information about port has been opend as from WkbOpen Version 2.20 Release 2.
		/// </summary>
		/// <param name="hwkbe">Handle to a open port, which has been returned by WkbOpen, global handle.</param>
		/// <param name="pvDest">Pointer to destination info of WkbOpen()</param>
		public void WkbQueryEntry(
			HWKBENTRY hwkbe,
			out WKBOPENENTRY pvDest)
		{
            IntPtr lpDest = IntPtr.Zero;

			try
			{
				pvDest = new WKBOPENENTRY();
				// Allocates 32 bytes more than the managed structure needs. This buffer is not
				// zero-filled before the native call writes into it.
				int cbDest = Marshal.SizeOf(pvDest) + 32;
				lpDest = Marshal.AllocHGlobal(cbDest);

				int nret = DllCaller.QueryEntry2(
					hwkbe,
					0x100,
					lpDest,
					(uint)cbDest);

				pvDest = (WKBOPENENTRY)Marshal.PtrToStructure(lpDest, typeof(WKBOPENENTRY));
				
				if (nret == 0)
				{
					throw new WibuKeyException(hwkbe, (HWKBSYSTEM) 0, this);
				}
			}
			finally
			{
				Marshal.FreeHGlobal(lpDest);
			}
		}

		/// <summary>
		/// This function query information about port has been opend as from WkbOpen Version 2.20 Release 2.
		/// </summary>
		/// <param name="hwkbe">Handle to a open port, which has been returned by WkbOpen, global handle.</param>
		/// <param name="pvDest">Pointer to destination info</param>
		public void WkbQueryEntry(
			HWKBENTRY hwkbe,
			out WKBBOXDATA pvDest)
		{
            IntPtr lpDest = IntPtr.Zero;

			try
			{
				pvDest = new WKBBOXDATA();
				lpDest = Marshal.AllocHGlobal(Marshal.SizeOf(pvDest));
				Marshal.StructureToPtr(pvDest, lpDest, false);

				int nret = DllCaller.QueryEntry2(
					hwkbe,
					0x120,
					lpDest,
					(uint) Marshal.SizeOf(pvDest));

				// Fills the existing WKBBOXDATA object in place instead of creating a new one.
				Marshal.PtrToStructure(lpDest, pvDest);
				
				if (nret == 0)
				{
					throw new WibuKeyException(hwkbe, (HWKBSYSTEM) 0, this);
				}
			}
			finally
			{
				Marshal.FreeHGlobal(lpDest);
			}
		}

		/// <summary>
		/// This function ask the blackbox server for specific access.
		/// </summary>
		/// <param name="flCtrl">Flags for control, should be 0x00000000.</param>
		/// <param name="pvCtrl">Pointer to data for special control.</param>
		/// <returns> Handle of a session to the Blackbox Server, which gets specified access rights</returns>
		/// <exception cref="WibuKeyException">Error.</exception>
		public HWKBSYSTEM WkbAccess(
			uint flCtrl,
			WKBACCESS pvCtrl)
		{
            IntPtr lpCtrl = IntPtr.Zero;
            HWKBSYSTEM hwkbsysRet = null;

			try
			{
				// Zeroterminate serance name
				Serializer.ZeroTerminate(pvCtrl.pszServerName);

				lpCtrl = Marshal.AllocHGlobal(Marshal.SizeOf(pvCtrl));
				Marshal.StructureToPtr(pvCtrl, lpCtrl, false);

				hwkbsysRet = DllCaller.Access2(
					flCtrl | 0x100,
					lpCtrl);

				if(hwkbsysRet.handle == 0)
				{
					throw new WibuKeyException((HWKBENTRY) 0, hwkbsysRet, this);
				}

				return hwkbsysRet;
			}
			finally
			{
				Marshal.FreeHGlobal(lpCtrl);
			}
		}

		/// <summary>
		/// This function sends a WkbRelease call to the Blackbox Server, no further connecting is possible.
		/// If no further communication is used and the handle has been closed by the WkbClose function call.
		/// </summary>
		/// <param name="hwkbsys">Handle to the Blackbox Server, which has been returned by WkbAccess</param>
		/// <exception cref="WibuKeyException">Error.</exception>
		public void WkbRelease(
			HWKBSYSTEM hwkbsys)
		{
			int nret = DllCaller.Release2
				(hwkbsys);
			if (nret == 0)
			{
				throw new WibuKeyException((HWKBENTRY) 0, hwkbsys, this);
			}
		}

		/// <summary>
		/// This function queries the blackbox server for specific flags and session keys.
		/// </summary>
		/// <param name="hwkbsys">Handle of a session to the Blackbox Server, which has been returned by WkbAccess.</param>
		/// <param name="flCtrl">Flags for control.</param>
		/// <param name="pvDest">Pointer to destination info</param>
		/// <exception cref="WibuKeyException">Error.</exception>
		public void WkbQuerySystem(
			HWKBSYSTEM hwkbsys,
			uint flCtrl,
			out WKBSYSTEM pvDest)
		{
            IntPtr lpDest = IntPtr.Zero;

			try
			{
				pvDest = new WKBSYSTEM();
				uint cbDest = (uint) Marshal.SizeOf(pvDest);
				lpDest = Marshal.AllocHGlobal((int)cbDest);
				Marshal.StructureToPtr(pvDest, lpDest, false);

				int nret = DllCaller.QuerySystem2(
					hwkbsys,
					flCtrl | 0x100,
					lpDest,
					cbDest);

				// The structure is read back before nret is checked, so pvDest holds whatever the
				// buffer contains even when the call fails.
				pvDest = (WKBSYSTEM)Marshal.PtrToStructure(lpDest, typeof(WKBSYSTEM));

				if (nret == 0)
				{
					throw new WibuKeyException((HWKBENTRY) 0, hwkbsys, this);
				}
			}
			finally
			{
				Marshal.FreeHGlobal(lpDest);
			}
		}
		/// <summary>
		/// This function queries the blackbox server for specific flags and session keys.
		/// </summary>
		/// <param name="hwkbsys">Handle of a session to the Blackbox Server, which has been returned by WkbAccess.</param>
		/// <param name="flCtrl">Flags for control.</param>
		/// <param name="pvDest">Pointer to destination info</param>
		/// <exception cref="WibuKeyException">Error.</exception>
		public void WkbQuerySystem(
			HWKBSYSTEM hwkbsys,
			uint flCtrl,
			out WKBOPENENTRY pvDest)
		{
            IntPtr lpDest = IntPtr.Zero;

			try
			{
				pvDest = new WKBOPENENTRY();
                uint cbDest = (uint) Marshal.SizeOf(pvDest);
                lpDest = Marshal.AllocHGlobal((int)cbDest);
				Marshal.StructureToPtr(pvDest, lpDest, false);

				int nret = DllCaller.QuerySystem2(
					hwkbsys,
					flCtrl | 0x100,
					lpDest,
					cbDest);

				pvDest = (WKBOPENENTRY)Marshal.PtrToStructure(lpDest, typeof(WKBOPENENTRY));

				if (nret == 0)
				{
					throw new WibuKeyException((HWKBENTRY) 0, hwkbsys, this);
				}
			}
			finally
			{
				Marshal.FreeHGlobal(lpDest);
			}
		}

		/// <summary>
		/// This function queries the blackbox server for specific flags and session keys.
		/// </summary>
		/// <param name="hwkbsys">Handle of a session to the Blackbox Server, which has been returned by WkbAccess.</param>
		/// <param name="flCtrl">Flags for control.</param>
		/// <param name="pvDest">Pointer to destination info</param>
		/// <exception cref="WibuKeyException">Error.</exception>
		public void WkbQuerySystem(
			HWKBSYSTEM hwkbsys,
			uint flCtrl,
			out string pvDest)
		{
            IntPtr lpDest = IntPtr.Zero;

			try
			{
				uint cbDest = 255;


                // The 255-character string of zeros only gives the unmanaged buffer its size. Its
                // content is never used.
                pvDest = new string('\x00', (int)cbDest);
				lpDest = Marshal.StringToHGlobalAnsi(pvDest);

				int nret = DllCaller.QuerySystem2(
					hwkbsys,
					flCtrl | 0x100,
					lpDest,
					cbDest);

				// The return value is used as the character count. A return of 0 therefore gives
				// an empty string.
				pvDest = Marshal.PtrToStringAnsi(lpDest, (int) nret);

				if (nret == 0)
				{
					WibuKeyException ex = new WibuKeyException((HWKBENTRY) 0, hwkbsys, this);
					// A zero return that carries WB_ERROR_OK is treated as an empty result rather
					// than an error.
					if(ex.ErrCode != WKBERRORTYPE.WB_ERROR_OK)
						throw ex;
				}
			}
			finally
			{
				Marshal.FreeHGlobal(lpDest);
			}
		}

		/// <summary>
		/// This function shows open dialog of blackbox server to set special flags and session keys.
		/// </summary>
		/// <param name="hwkbsys">Handle of a session to the Blackbox Server, which has been returned by WkbAccess.</param>
		/// <param name="flCtrlAdd">Flags for add control.</param>
		/// <exception cref="WibuKeyException">Error.</exception>
		public void WkbShowQuerySystemDialog(
			HWKBSYSTEM hwkbsys,
			uint flCtrlAdd)
		{
			// Bit 0x2 is always added. With no buffer and a size of 0, the call returns
			// nothing.
			flCtrlAdd = flCtrlAdd | 0x2 | 0x100;

			int nret = DllCaller.QuerySystem2(
				hwkbsys,
				flCtrlAdd,
				IntPtr.Zero,
				0);

			if (nret == 0)
			{
				throw new WibuKeyException((HWKBENTRY) 0, hwkbsys, this);
			}
		}

		/// <summary>
		/// This function queries the blackbox server for information about a port.
		/// Port must be specified by its serial number (dwOrderSn).
		/// </summary>
		/// <param name="hwkbsys">Handle of a session to the Blackbox Server, which has been returned by WkbAccess.</param>
		/// <param name="flCtrl">Flags for control.</param>
		/// <param name="sPort">Logical name of the serial port for communication,
		/// e.g. "LPT1:" or "\\\\.\\COM1", prefix "\\.\\ "is optional.</param>
		/// <param name="pvDest">Pointer to destination info</param>
		/// <exception cref="WibuKeyException">Error.</exception>
		public void WkbQueryPort(
			HWKBSYSTEM hwkbsys,
			uint flCtrl,
			string sPort,
			out WKBPORTNAME pvDest)
		{
            IntPtr lpDest = IntPtr.Zero;
            IntPtr lpPort = IntPtr.Zero;

			try
			{
				pvDest = new WKBPORTNAME();
				uint cbDest = (uint) Marshal.SizeOf(pvDest);
                lpDest = Marshal.AllocHGlobal((int)cbDest);
				Marshal.StructureToPtr(pvDest, lpDest, false);

				lpPort = Serializer.CreateStringPtr(sPort);

				int nret = DllCaller.QueryPort2(
					hwkbsys,
					flCtrl | 0x100,
					lpPort,
					lpDest,
					cbDest);

				pvDest = (WKBPORTNAME)Marshal.PtrToStructure(lpDest, typeof(WKBPORTNAME));

				if (nret == 0)
				{
					throw new WibuKeyException((HWKBENTRY) 0, hwkbsys, this);
				}
			}
			finally
			{
				Marshal.FreeHGlobal(lpDest);
				Marshal.FreeHGlobal(lpPort);
			}
		}

		/// <summary>
		/// This function queries the blackbox server for information about a port.
		/// Port must be specified by its serial number (dwOrderSn).
		/// </summary>
		/// <param name="hwkbsys">Handle of a session to the Blackbox Server, which has been returned by WkbAccess.</param>
		/// <param name="flCtrl">Flags for control.</param>
		/// <param name="sPort">Logical name of the serial port for communication,
		/// e.g. "LPT1:" or "\\\\.\\COM1", prefix "\\.\\ "is optional.</param>
		/// <param name="pvDest">Pointer to destination info</param>
		/// <exception cref="WibuKeyException">Error.</exception>
		public void WkbQueryPort(
			HWKBSYSTEM hwkbsys,
			uint flCtrl,
			string sPort,
			out WKBPORT pvDest)
		{
            IntPtr lpDest = IntPtr.Zero;
            IntPtr lpPort = IntPtr.Zero;

			try
			{
				pvDest = new WKBPORT();
				uint cbDest = (uint) Marshal.SizeOf(pvDest);
                lpDest = Marshal.AllocHGlobal((int)cbDest);
				Marshal.StructureToPtr(pvDest, lpDest, false);

				lpPort = Serializer.CreateStringPtr(sPort);

				int nret = DllCaller.QueryPort2(
					hwkbsys,
					flCtrl | 0x100,
					lpPort,
					lpDest,
					cbDest);

				pvDest = (WKBPORT)Marshal.PtrToStructure(lpDest, typeof(WKBPORT));

				if (nret == 0)
				{
					throw new WibuKeyException((HWKBENTRY) 0, hwkbsys, this);
				}
			}
			finally
			{
				Marshal.FreeHGlobal(lpDest);
				Marshal.FreeHGlobal(lpPort);
			}
		}

		/// <summary>
		/// This function queries the blackbox server for information about a port.
		/// Port must be specified by its serial number (dwOrderSn).
		/// </summary>
		/// <param name="hwkbsys">Handle of a session to the Blackbox Server, which has been returned by WkbAccess.</param>
		/// <param name="flCtrl">Flags for control.</param>
		/// <param name="sPort">Logical name of the serial port for communication,
		/// e.g. "LPT1:" or "\\\\.\\COM1", prefix "\\.\\ "is optional.</param>
		/// <param name="pvDest">Pointer to destination info</param>
		/// <exception cref="WibuKeyException">Error.</exception>
		public void WkbQueryPort(
			HWKBSYSTEM hwkbsys,
			uint flCtrl,
			string sPort,
			out string pvDest)
		{
            IntPtr lpDest = IntPtr.Zero;
            IntPtr lpPort = IntPtr.Zero;

			try
			{
				uint cbDest = 255;
				// The buffer size of 255 is passed both to the allocation and to the native call,
				// so the two must stay the same.
				lpDest = Serializer.CreateStringPtr(out pvDest, (int)cbDest);
				lpPort = Serializer.CreateStringPtr(sPort);

				int nret = DllCaller.QueryPort2(
					hwkbsys,
					flCtrl | 0x100,
					lpPort,
					lpDest,
					cbDest);

				pvDest = Marshal.PtrToStringAnsi(lpDest);

				if (nret == 0)
				{
					throw new WibuKeyException((HWKBENTRY) 0, hwkbsys, this);
				}
			}
			finally
			{
				Marshal.FreeHGlobal(lpDest);
				Marshal.FreeHGlobal(lpPort);
			}
		}

		/// <summary>
		/// This function list all WibuBoxes on specified serial port.
		/// This function either interactively by querying a CmStick on a wieldy created serial port
		/// or directly by using the parameter sPort.
		/// </summary>
		/// <param name="hwkbsys">Handle of a global session to the WibuBox Server, which has been returned by WkbAccess.</param>
		/// <param name="flCtrl">Flags for control, indentificator of open mode.</param>
		/// <param name="sPort">Logical name of the serial port for communication,
		/// e.g. "LPT1:" or "\\\\.\\COM1", prefix "\\\\.\\"is optional.</param>
		/// <param name="pwkbsr">Serial number to specify the desired WibuBox.</param>
		/// <param name="pvDest">Destination buffer for arry of serial numbers.</param>
		/// <exception cref="WibuKeyException">Error.</exception>
		public void WkbListBox(
			HWKBSYSTEM hwkbsys,
			uint flCtrl,
			string sPort,
			WKBSERIAL pwkbsr,
			out WKBBOXDATA pvDest)
		{
            object pvDestTemp=null;

			pvDest = new WKBBOXDATA();
			uint cbDest = (uint) Marshal.SizeOf(pvDest);
			// The structure is boxed so the shared internal overload can fill it in place. The
			// result is read back from the same box.
			pvDestTemp = pvDest;

			WkbListBox(hwkbsys, flCtrl, sPort, pwkbsr, ref pvDestTemp, cbDest);
			pvDest = (WKBBOXDATA) pvDestTemp;
		}

		/// <summary>
		/// This function list all WibuBoxes on specified serial port.
		/// This function either interactively by querying a CmStick on a wieldy created serial port
		/// or directly by using the parameter sPort.
		/// </summary>
		/// <param name="hwkbsys">Handle of a global session to the WibuBox Server, which has been returned by WkbAccess.</param>
		/// <param name="flCtrl">Flags for control, indentificator of open mode.</param>
		/// <param name="sPort">Logical name of the serial port for communication,
		/// e.g. "LPT1:" or "\\\\.\\COM1", prefix "\\\\.\\"is optional.</param>
		/// <param name="pwkbsr">Serial number to specify the desired WibuBox.</param>
		/// <param name="pvDest">Destination buffer for arry of serial numbers.</param>
		/// <exception cref="WibuKeyException">Error.</exception>
		public void WkbListBox(
			HWKBSYSTEM hwkbsys,
			uint flCtrl,
			string sPort,
			WKBSERIAL pwkbsr,
			out WKBBOXCONFIG pvDest)
		{
            object pvDestTemp=null;

			pvDest = new WKBBOXCONFIG();
			uint cbDest = (uint) Marshal.SizeOf(pvDest);
			pvDestTemp = pvDest;
			
			WkbListBox(hwkbsys, flCtrl, sPort, pwkbsr, ref pvDestTemp, cbDest);
			pvDest = (WKBBOXCONFIG) pvDestTemp;
		}

		/// <summary>
		/// This function list all WibuBoxes on specified serial port.
		/// This function either interactively by querying a CmStick on a wieldy created serial port
		/// or directly by using the parameter sPort.
		/// </summary>
		/// <param name="hwkbsys">Handle of a global session to the WibuBox Server, which has been returned by WkbAccess.</param>
		/// <param name="flCtrl">Flags for control, indentificator of open mode.</param>
		/// <param name="sPort">Logical name of the serial port for communication,
		/// e.g. "LPT1:" or "\\\\.\\COM1", prefix "\\\\.\\"is optional.</param>
		/// <param name="pwkbsr">Serial number to specify the desired WibuBox.</param>
		/// <param name="pvDest">Destination buffer for arry of serial numbers.</param>
		/// <exception cref="WibuKeyException">Error.</exception>
		public void WkbListBox(
			HWKBSYSTEM hwkbsys,
			uint flCtrl,
			string sPort,
			WKBSERIAL pwkbsr,
			ref WKBEXTMEM pvDest)
		{
            object pvDestTemp = null;

			// abData is always replaced with 32 zero bytes, and abSignature is given 8 bytes
			// when it is null. Marshal.SizeOf and StructureToPtr need arrays of those sizes to
			// match the layout.
			pvDest.abData = new byte[32];
			if(pvDest.abSignature == null)
				pvDest.abSignature = new byte[8];

			uint cbDest = (uint) Marshal.SizeOf(pvDest);

			pvDestTemp = pvDest;
			
			WkbListBox(hwkbsys, flCtrl, sPort, pwkbsr, ref pvDestTemp, cbDest);

			pvDest = (WKBEXTMEM) pvDestTemp;
		}

		/// <summary>
		/// Shared worker for the typed ListBox overloads. cbDest must be the marshalled size of the
		/// boxed value in pvDest.
		/// </summary>
		internal void WkbListBox(
			HWKBSYSTEM hwkbsys,
			uint flCtrl,
			string sPort,
			WKBSERIAL pwkbsr,
			ref object pvDest,
			uint cbDest)
		{
            IntPtr lpSr = IntPtr.Zero; IntPtr lpDest = IntPtr.Zero; IntPtr lpPort = IntPtr.Zero;

			try
			{
				lpSr = Marshal.AllocHGlobal(Marshal.SizeOf(pwkbsr));
				Marshal.StructureToPtr(pwkbsr, lpSr, false);

				lpDest = Marshal.AllocHGlobal((int)cbDest);
				// The destination is copied out before the call, so any input fields in it reach
				// the native side.
				Marshal.StructureToPtr(pvDest, lpDest, false);

				lpPort = Serializer.CreateStringPtr(sPort);

				int nret = DllCaller.ListBox2(
					hwkbsys,
					flCtrl | 0x100,
					lpPort,
					lpSr,
					lpDest,
					cbDest);

				if(nret == 0)
				{
					throw new WibuKeyException((HWKBENTRY) 0, hwkbsys, this);
				}

				// The box is filled only after a successful call. On failure pvDest keeps its
				// input values.
				Marshal.PtrToStructure(lpDest, pvDest);
			}
			finally
			{
				Marshal.FreeHGlobal(lpPort);
				Marshal.FreeHGlobal(lpSr);
				Marshal.FreeHGlobal(lpDest);
			}
		}

		/// <summary>
		/// This function write a data block out of a memory to a WibuBox or check a programming state.
		/// </summary>
		/// <param name="hwkbsys">Handle of a global session to the WibuBox Server, which has been returned by WkbAccess.</param>
		/// <param name="flCtrl">Flags for control, indentificator of open mode.</param>
		/// <param name="sPort">Logical name of the serial port for communication,
		/// e.g. "LPT1:" or "\\\\.\\COM1", prefix "\\\\.\\"is optional.</param>
		/// <param name="pwkbsr">Serial number to specify the desired WibuBox.</param>
		/// <param name="pvPgmData">Pointer to data structure, which contains all necessary info about how to perform
		/// the requested specific operation.</param>
		/// <exception cref="WibuKeyException">Error.</exception>
		public void WkbProgram(
			HWKBSYSTEM hwkbsys,
			uint flCtrl,
			string sPort,
			WKBSERIAL pwkbsr,
			WKBPROGRAM pvPgmData)
		{
			
            IntPtr lpSr=IntPtr.Zero; IntPtr lpData=IntPtr.Zero; IntPtr lpPort=IntPtr.Zero;

			try
			{
				Encoding.Default.GetBytes(sPort);
					
				lpSr = Marshal.AllocHGlobal(Marshal.SizeOf(pwkbsr));
				Marshal.StructureToPtr(pwkbsr, lpSr, false);

				lpData = Marshal.AllocHGlobal(Marshal.SizeOf(pvPgmData));
				Marshal.StructureToPtr(pvPgmData, lpData, false);

				lpPort = Serializer.CreateStringPtr(sPort);

				// No result is read back. The serial and program data are input only.
				int nret = DllCaller.Program2(
					hwkbsys,
					flCtrl | 0x100,
					lpPort,
					lpSr,
					lpData);
				
				if(nret == 0)
				{
					throw new WibuKeyException((HWKBENTRY) 0, hwkbsys, this);
				}
			}
			finally
			{
				Marshal.FreeHGlobal(lpPort);
				Marshal.FreeHGlobal(lpSr);
				Marshal.FreeHGlobal(lpData);
			}
		}

		/// <summary>
		/// This function write a data block out of a memory to a WibuBox or check a programming state.
		/// </summary>
		/// <param name="hwkbsys">Handle of a global session to the WibuBox Server, which has been returned by WkbAccess.</param>
		/// <param name="flCtrl">Flags for control, indentificator of open mode.</param>
		/// <param name="sPort">Logical name of the serial port for communication,
		/// e.g. "LPT1:" or "\\\\.\\COM1", prefix "\\\\.\\"is optional.</param>
		/// <param name="pwkbsr">Serial number to specify the desired WibuBox.</param>
		/// <param name="pvPgmData">Pointer to data structure, which contains all necessary info about how to perform
		/// the requested specific operation.</param>
		/// <exception cref="WibuKeyException">Error.</exception>
		public void WkbProgram(
			HWKBSYSTEM hwkbsys,
			uint flCtrl,
			string sPort,
			WKBSERIAL pwkbsr,
			WKBEXTMEM pvPgmData)
		{
            IntPtr lpSr = IntPtr.Zero; IntPtr lpData = IntPtr.Zero; IntPtr lpPort = IntPtr.Zero;

			try
			{
				lpSr = Marshal.AllocHGlobal(Marshal.SizeOf(pwkbsr));
				Marshal.StructureToPtr(pwkbsr, lpSr, false);

				lpData = Marshal.AllocHGlobal(Marshal.SizeOf(pvPgmData));
				Marshal.StructureToPtr(pvPgmData, lpData, false);

				lpPort = Serializer.CreateStringPtr(sPort);

				int nret = DllCaller.Program2(
					hwkbsys,
					flCtrl | 0x100,
					lpPort,
					lpSr,
					lpData);

				if (nret == 0)
				{
					throw new WibuKeyException((HWKBENTRY) 0, hwkbsys, this);
				}
			}
			finally
			{
				Marshal.FreeHGlobal(lpSr);
				Marshal.FreeHGlobal(lpData);
				Marshal.FreeHGlobal(lpPort);
			}
		}

		/// <summary>
		/// This function retrieves the current status corresponding to the transfer context for
		/// a process in a WibuBox.
		/// </summary>
		/// <param name="pwkxRtc">Destination buffer, will be filled with context information.</param>
		/// <param name="pwkxStatus">Destination buffer, will be filled with status information.</param>
		public void WkxGetRemoteContext(
			ref WKXRMT_CONTEXT pwkxRtc, 
			WKXTSTATUS pwkxStatus)
		{
            IntPtr lpRtc = IntPtr.Zero; IntPtr lpStatus = IntPtr.Zero;

			try
			{
				lpRtc = Marshal.AllocHGlobal(Marshal.SizeOf(pwkxRtc));
				Marshal.StructureToPtr(pwkxRtc, lpRtc, false);

				lpStatus = Marshal.AllocHGlobal(Marshal.SizeOf(pwkxStatus));
				Marshal.StructureToPtr(pwkxStatus, lpStatus, false);

				int nret = DllCaller.GetRemoteContext2(
					lpRtc,
					lpStatus);

				if(nret == 0)
				{
					throw new WibuKeyException((HWKBENTRY) 0, (HWKBSYSTEM) 0, this);
				}

				// Fills the caller's context and status object. This happens only when the call
				// succeeds.
				pwkxRtc = (WKXRMT_CONTEXT) Marshal.PtrToStructure(lpRtc, typeof(WKXRMT_CONTEXT));
				Marshal.PtrToStructure(lpStatus, pwkxStatus);
			}
			finally
			{
				Marshal.FreeHGlobal(lpStatus);
				Marshal.FreeHGlobal(lpRtc);
			}
		}
		
		/// <summary>
		/// This function sends a valid remote update structure.
		/// </summary>
		/// <param name="pwkxRtu">Structure that contains encrypted infos about the contained updates.</param>
		/// <param name="pwkxStatus">Destination buffer, will be filled with status information.</param>
		public void WkxSetRemoteUpdate(
			WKXRMT_UPDATE pwkxRtu, 
			WKXTSTATUS pwkxStatus)
		{
			IntPtr lpRtu = IntPtr.Zero; IntPtr lpStatus = IntPtr.Zero;

			try
			{
				lpRtu = Marshal.AllocHGlobal(Marshal.SizeOf(pwkxRtu));
				Marshal.StructureToPtr(pwkxRtu, lpRtu, false);

				lpStatus = Marshal.AllocHGlobal(Marshal.SizeOf(pwkxStatus));
				Marshal.StructureToPtr(pwkxStatus, lpStatus, false);

				int nret = DllCaller.SetRemoteUpdate2(
					lpRtu,
					lpStatus);

				if(nret == 0)
				{
					throw new WibuKeyException((HWKBENTRY) 0, (HWKBSYSTEM) 0, this);
				}

				// Like the context call, this fills pwkxStatus in place only on success.
				Marshal.PtrToStructure(lpStatus, pwkxStatus);
			}
			finally
			{
				Marshal.FreeHGlobal(lpRtu);
				Marshal.FreeHGlobal(lpStatus);
			}
		}
		#endregion
	}
}
