namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	using System;
	using System.Runtime.InteropServices;
	using System.Text;

	/// <summary>
	/// Copies strings and byte blocks between managed and unmanaged memory for the API wrapper.
	/// Every pointer returned here is freed by the caller with Marshal.FreeHGlobal.
	/// </summary>
	public static class Serializer
	{
		/// <summary>
		/// An ANSI copy of the string; IntPtr.Zero for null.
		/// </summary>
		public static IntPtr CreateStringPtr(string value)
		{
			return Marshal.StringToHGlobalAnsi(value);
		}

		/// <summary>
		/// A zero-filled buffer of the given size.
		/// </summary>
		public static IntPtr CreateStringPtr(uint size)
		{
			IntPtr buffer = Marshal.AllocHGlobal((int)size);
			Marshal.Copy(new byte[size], 0, buffer, (int)size);
			return buffer;
		}

		public static IntPtr CreateStringPtr(out string value, int size)
		{
			value = "";
			return CreateStringPtr((uint)size);
		}

		/// <summary>
		/// A copy of the bytes followed by one zero byte.
		/// </summary>
		public static IntPtr ZeroTerminate(byte[] data)
		{
			IntPtr buffer = CreateStringPtr((uint)data.Length + 1);
			Marshal.Copy(data, 0, buffer, data.Length);
			return buffer;
		}

		public static IntPtr ZeroTerminate(string value)
		{
			return CreateStringPtr(value);
		}

		public static string GetPtrString(IntPtr pointer)
		{
			return Marshal.PtrToStringAnsi(pointer);
		}

		/// <summary>
		/// The Unicode text at the start of the buffer, up to its first zero character.
		/// </summary>
		public static string GetString(byte[] data)
		{
			return GetStringsFromOffsets(data, new int[] { 0 })[0];
		}

		/// <summary>
		/// The zero-terminated Unicode text at each byte offset of the buffer; an offset outside
		/// the buffer gives an empty text.
		/// </summary>
		public static string[] GetStringsFromOffsets(byte[] data, int[] offsets)
		{
			string[] result = new string[offsets.Length];
			for (int i = 0; i < offsets.Length; i++)
			{
				int end = Math.Max(offsets[i], 0);
				while (end + 1 < data.Length && (data[end] != 0 || data[end + 1] != 0))
					end += 2;
				result[i] = (offsets[i] < 0 || offsets[i] >= data.Length) ? "" :
					Encoding.Unicode.GetString(data, offsets[i], end - offsets[i]);
			}
			return result;
		}

		public static DateTime GetDateFromWKBTIMESTAMP(WKBTIMESTAMP stamp)
		{
			if (stamp.wYear == 0)
				return DateTime.MinValue;
			return new DateTime(stamp.wYear, stamp.wMonth, stamp.wDay, stamp.wHour,
				stamp.wMinute, stamp.wSecond, stamp.wMilliseconds);
		}
	}
}
