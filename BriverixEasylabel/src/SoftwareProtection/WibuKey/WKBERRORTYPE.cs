/*
 * Numeric error codes from the native key library, grouped into ranges: general errors up to 0x29,
 * action errors from 0x40, network errors from 0x60 and kernel driver errors from 0x80.
 */
namespace Briverix.Easylabel.SoftwareProtection.WibuKey
{
	public enum WKBERRORTYPE
	{
		/// <summary>
		/// NO_ERROR and WB_ERROR_OK share 0, so a comparison against either one matches success,
		/// while ToString on 0 cannot tell which name was meant.
		/// </summary>
		NO_ERROR							= 0x00000000,
		WB_ERROR_OK							= 0x00000000,
		ERROR_INVALID_HANDLE                = 0x00000001,
		ERROR_NO_MORE_HANDLES               = 0x00000002,
		ERROR_INVALID_PORT                  = 0x00000003,
		ERROR_INVALID_PARAMETER             = 0x00000004,
		ERROR_BUFFER_OVERFLOW               = 0x00000005,
		ERROR_LOCK_VIOLATION                = 0x00000006,
		ERROR_NOT_READY                     = 0x00000007,
		ERROR_NOT_CONNECTED                 = 0x00000008,
		ERROR_INVALID_FUNCTION              = 0x00000009,
		ERROR_NOT_CRYPTIC                   = 0x0000000A,
		ERROR_OPTION_NOT_SUPPORTED          = 0x0000000B,
		ERROR_MEMORY_TOO_SMALL              = 0x0000000C,
		ERROR_INVALID_VERSION               = 0x0000000D,
		ERROR_INVALID_LEVEL                 = 0x0000000E,
		ERROR_CRC_VERIFY                    = 0x0000000F,
		ERROR_NOT_SELECTED                  = 0x00000010,
		ERROR_ENTRY_NOT_FOUND               = 0x00000011,
		ERROR_SERIAL_NOT_FOUND              = 0x00000012,
		ERROR_ENTRY_NOT_CHANGED             = 0x00000013,
		ERROR_INVALID_ENTRY                 = 0x00000014,
		ERROR_BAD_SIGNATURE                 = 0x00000015,
		ERROR_POWER_TOO_SMALL               = 0x00000016,
		ERROR_ALREADY_SELECTED              = 0x00000017,
		ERROR_BOXLIMIT_IS_ZERO              = 0x00000018,
		ERROR_PROGRAM_VERIFY                = 0x00000019,
		ERROR_ALGCFG_MEMORY                 = 0x0000001A,
		ERROR_ALGORITHM_NOT_SUPPORTED       = 0x0000001B,
		ERROR_BAD_EXTMEM                    = 0x0000001C,
		ERROR_INVALID_EXTMEM_PAGE           = 0x0000001D,
		/// <summary>
		/// Values jump from 0x1D to 0x20; a code such as 0x1E cast to this enum keeps its number
		/// and prints as that number.
		/// </summary>
		ERROR_PORT_IS_BUSY                  = 0x00000020,
		ERROR_INVALID_SELECTION             = 0x00000021,
		ERROR_ENTRY_ALREADY_USED            = 0x00000022,
		ERROR_OUT_OF_DATE                   = 0x00000023,
		ERROR_BAD_ADDRESS					= 0x00000024,
		ERROR_INVALID_COMMAND				= 0x00000025,
		ERROR_INVALID_SUBSYSTEM				= 0x00000026,
		ERROR_DATA_TOO_COMPLEX				= 0x00000027,
		ERROR_EXCLUSIVE_MODE_CONFLICT		= 0x00000028,
		ERROR_NO_USER_SET					= 0x00000029,
		/// <summary>
		/// Action errors start at 0x40, after a gap that follows 0x29.
		/// </summary>
		ERROR_IN_ACTION						= 0x00000040,
		ERROR_UNDEFINED_ACTION				= 0x00000041,
		ERROR_TOO_MANY_ACTIONS				= 0x00000042,
		ERROR_SUBSYSTEM_IN_ACTION			= 0x00000043,
		/// <summary>
		/// Network codes run contiguously from 0x60 to 0x69.
		/// </summary>
		ERROR_NO_NET_SYSTEM					= 0x00000060,
		ERROR_NET_SEND_FAULT				= 0x00000061,
		ERROR_NET_RECEIVE_FAULT				= 0x00000062,
		ERROR_NET_NOT_READY					= 0x00000063,
		ERROR_NET_IS_BUSY					= 0x00000064,
		ERROR_BAD_NET_SYSTEM				= 0x00000065,
		ERROR_NET_LIMIT_IS_ZERO				= 0x00000066,
		ERROR_NET_USER_CANCELLED			= 0x00000067,
		ERROR_NET_DATA_TOO_COMPLEX			= 0x00000068,
		ERROR_SERVER_NOT_FOUND				= 0x00000069,
		/// <summary>
		/// Kernel driver codes start at 0x80; only 0x80 and 0x81 are defined.
		/// </summary>
		ERROR_NO_KRNL_DRIVER				= 0x00000080,
		ERROR_KRNL_COMMUNICATION			= 0x00000081
	}
}
