/*
 * Reads license-server state over the network in three steps: QueryNetServer fills a WKM_SERVER,
 * whose cAvailCluster drives QueryNetCluster, and each returned ClusterID feeds QueryNetUser.
 * Every query goes through the DllImports caller picked by process bitness in the constructor and
 * passes a handle obtained beforehand. Each query marshals a fixed-layout record out of an
 * unmanaged buffer, which is freed in a finally block even when the call fails or throws.
 */
namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	using System;
	using System.Runtime.InteropServices;

	#region ServerMonitor class

	public class ServerMonitor
	{
		internal DllImports DllCaller;
		#region Constructor
		/// <summary>
		/// Constructor for server monitor class supporting Querying methods for user servers.
		/// </summary>
		public ServerMonitor()
		{
			if(DllImports.Is32Bit)
				DllCaller = new Dll32();
			else if(DllImports.Is64Bit)
				DllCaller = new Dll64();
		}
		#endregion

		#region QueryNetServer
		/// <summary>
		/// It's used to query net server information.
		/// </summary>
		/// <param name="hwkbsys">
		/// It's the handle of remote management procedures, this handle should be got before calling is function.
		/// </param>
		/// <returns>
		/// the informations of server corresponded with it's id.
		/// </returns>
		public WKM_SERVER QueryNetServer(HWKBSYSTEM hwkbsys)
		{
			WKM_SERVER pwkmserver = new WKM_SERVER();
			IntPtr _buf = IntPtr.Zero;
			
			try
			{
				SERVER_ORIG server;
				UInt32	msClass = 0x000C0100;
				// Must cover the native record; the call writes into this buffer and
				// PtrToStructure reads SERVER_ORIG back from it.
				int bufferSize = 228;　//SERVER_ORIG size
				
				_buf = Marshal.AllocHGlobal(bufferSize);
				int resultsize = DllCaller.QueryNetServer(hwkbsys, msClass, _buf, (UInt32)bufferSize);

				// A zero result is treated as failure and raised as WibuKeyException with a zero
				// entry handle; the finally block still frees the buffer.
				if(resultsize == 0)
				{
					throw new WibuKeyException((HWKBENTRY)0, hwkbsys, null);
				}
				else
				{
					server = (SERVER_ORIG)Marshal.PtrToStructure(_buf, typeof(SERVER_ORIG));
					pwkmserver.cAvailCluster = server.cAvailCluster; 
					pwkmserver.cUsedCluster = server.cUsedCluster; 
					pwkmserver.iUpdate = server.idUpdate; 
					pwkmserver.CtrlFlags = server.ulCtrl; 
					pwkmserver.IPAddr.aus = server.wkbia;
					// Only the name is taken from ServerData; Description is left null.
					pwkmserver.Name = Serializer.GetString(server.ServerData);
				}
			}
			finally
			{
				Marshal.FreeHGlobal(_buf);
			}	
			return pwkmserver;
		}
		#endregion

		#region QueryNetUser
		/// <summary>
		/// Queries the users connected to the given cluster.
		/// </summary>
		/// <param name="hwkbsys"></param>
		/// <param name="ClusterInfo"></param>
		/// <returns></returns>
		public WKM_USER[] QueryNetUser(HWKBSYSTEM hwkbsys, WKM_CLUSTER ClusterInfo)
		{
			USERLIST_ORIG pwkmuserlist = new USERLIST_ORIG();
			// Starts empty and is replaced by an array of cEntry slots once a read reports
			// entries, so with no entries the caller gets an empty array.
			WKM_USER[] PWKM_USERLIST = new WKM_USER[0];
			IntPtr _buf = IntPtr.Zero;

			try
			{
				_buf = Marshal.AllocHGlobal(Marshal.SizeOf(pwkmuserlist));
				int Index = 0;
				do
				{
					if(DllCaller.QueryNetUser(hwkbsys, (UInt32)0x000C0108, ClusterInfo.ClusterID, (UInt32)Index, _buf, (UInt32)Marshal.SizeOf(pwkmuserlist)) != 0)
					{
						pwkmuserlist = (USERLIST_ORIG)Marshal.PtrToStructure(_buf, typeof(USERLIST_ORIG));
						if(pwkmuserlist.cEntry != 0)
						{
							if(PWKM_USERLIST.Length < pwkmuserlist.cEntry)
								PWKM_USERLIST = new WKM_USER[pwkmuserlist.cEntry];

							int[] offsets = new int[3];
							// The ofsz fields count from the start of the record, while UserData
							// holds only its last 200 bytes; with the 278-byte layout the
							// subtraction is 78, so an offset of 78 maps to position 0 in
							// UserData.
							offsets[0] = (int)pwkmuserlist.awkmusr.ofszComputer - (Marshal.SizeOf(pwkmuserlist) - 200);
							offsets[1] = (int)pwkmuserlist.awkmusr.ofszAppName - (Marshal.SizeOf(pwkmuserlist) - 200);
							offsets[2] = (int)pwkmuserlist.awkmusr.ofszUserName - (Marshal.SizeOf(pwkmuserlist) - 200);
							string[] tmpStrings = Serializer.GetStringsFromOffsets(pwkmuserlist.UserData, offsets);
							// Names are set only when all three strings come back; UserName stays
							// null when it equals the computer name.
							if(tmpStrings.Length == 3)
							{
								PWKM_USERLIST[Index].ComputerName = tmpStrings[0];
								PWKM_USERLIST[Index].AppName = tmpStrings[1];
								if(tmpStrings[2] != tmpStrings[0])
									PWKM_USERLIST[Index].UserName = tmpStrings[2]; 
							}
							PWKM_USERLIST[Index].ComputerIP = pwkmuserlist.awkmusr.wkbiaComputer;
							PWKM_USERLIST[Index].ConnectionID = pwkmuserlist.awkmusr.idConnection;
							PWKM_USERLIST[Index].cSharedConnection = pwkmuserlist.awkmusr.cSharedConnection;
							PWKM_USERLIST[Index].CtrlFlags = pwkmuserlist.awkmusr.ulCtrl;
							PWKM_USERLIST[Index].UserID = pwkmuserlist.awkmusr.idUser;
							PWKM_USERLIST[Index].AccessTime = Serializer.GetDateFromWKBTIMESTAMP(pwkmuserlist.awkmusr.wkbtsAccess);
							PWKM_USERLIST[Index].LogonTime = Serializer.GetDateFromWKBTIMESTAMP(pwkmuserlist.awkmusr.wkbtsLogon);
						}
					}
					Index++;
				}while(Index <= pwkmuserlist.cEntry);
				return PWKM_USERLIST;
			}
			finally
			{
				Marshal.FreeHGlobal(_buf);
			}	
		}
		#endregion

		#region QueryNetCluster
		public WKM_CLUSTER[] QueryNetCluster(HWKBSYSTEM hwkbsys, WKM_SERVER ServerInfo)
		{
			WKM_CLUSTER[] pwkmcluster = new WKM_CLUSTER[0];
			WKM_CLUSTERLIST pmwkbcl = new WKM_CLUSTERLIST();
			IntPtr	_buf = IntPtr.Zero;

			_buf = Marshal.AllocHGlobal(Marshal.SizeOf(pmwkbcl));
			try
			{
				// With no available clusters the method returns an empty array without calling the
				// library.
				if(ServerInfo.cAvailCluster > 0)
				{
					pwkmcluster = new WKM_CLUSTER[ServerInfo.cAvailCluster];
					UInt32 msClass = 0x000C0100;
					for(int Index = 0; Index < ServerInfo.cAvailCluster; Index++)
					{
						// Clusters whose query returns 0 keep their default slot: zero counts and
						// a null Name.
						if((DllCaller.QueryNetCluster(hwkbsys, msClass, (UInt32)Index, _buf, (UInt32)Marshal.SizeOf(pmwkbcl))) != 0)
						{
							pmwkbcl = (WKM_CLUSTERLIST)Marshal.PtrToStructure(_buf, typeof(WKM_CLUSTERLIST));
							pwkmcluster[Index].cFreeUser = pmwkbcl.awkmclu.cFreeUser;
							pwkmcluster[Index].ClusterID = pmwkbcl.awkmclu.idCluster;
							pwkmcluster[Index].cMaxUser = pmwkbcl.awkmclu.cMaxUser;
							pwkmcluster[Index].CtrlFlags = pmwkbcl.awkmclu.ulCtrl;
							pwkmcluster[Index].FirmCode = pmwkbcl.awkmclu.ulFirmCode;
							pwkmcluster[Index].UserCode = pmwkbcl.awkmclu.ulUserCode;
							pwkmcluster[Index].Name = Serializer.GetString(pmwkbcl.awkmclu.ClusterData);
						}
					}
				}
				return pwkmcluster;
			}
			finally
			{
				Marshal.FreeHGlobal(_buf);
			}
		}
		#endregion
	}

	#endregion

}
