using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Briverix.Easylabel.OSVersion
{
    /// <summary>
    /// Answers questions about the operating system the program runs on.
    /// </summary>
    public class RunningOSVersion
    {
        private const ushort VER_SUITE_TERMINAL = 0x0010;
        private const ushort VER_SUITE_SINGLEUSERTS = 0x0100;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct OSVERSIONINFOEX
        {
            public int dwOSVersionInfoSize;
            public int dwMajorVersion;
            public int dwMinorVersion;
            public int dwBuildNumber;
            public int dwPlatformId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string szCSDVersion;
            public ushort wServicePackMajor;
            public ushort wServicePackMinor;
            public ushort wSuiteMask;
            public byte wProductType;
            public byte wReserved;
        }

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern bool GetVersionEx(ref OSVERSIONINFOEX versionInfo);

        public bool OSIs64Bit
        {
            get { return Environment.Is64BitOperatingSystem; }
        }

        /// <summary>
        /// True on a Windows terminal server that serves applications to several users; false on
        /// any other system.
        /// </summary>
        public bool TerminalServicesApplicationServer
        {
            get
            {
                if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                    return false;
                OSVERSIONINFOEX info = new OSVERSIONINFOEX();
                info.dwOSVersionInfoSize = Marshal.SizeOf(info);
                return GetVersionEx(ref info) &&
                       (info.wSuiteMask & VER_SUITE_TERMINAL) != 0 &&
                       (info.wSuiteMask & VER_SUITE_SINGLEUSERTS) == 0;
            }
        }

        /// <summary>
        /// False inside a remote desktop session.
        /// </summary>
        public bool RunningOnConsole
        {
            get { return !SystemInformation.TerminalServerSession; }
        }
    }
}
