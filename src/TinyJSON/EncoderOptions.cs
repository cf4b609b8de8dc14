/*
 * Flag options for TinyJSON encoding, combined with bitwise OR.
 */
using System;

namespace TinyJSON
{
	[Flags]
	public enum EncoderOptions
	{
		Default                 = 0x00000000,
		PrettyPrint             = 0x00000001,
		UseTypeHints            = 0x00000002,
		NoAttributes            = 0x00000004,
		HideNulls               = 0x00000008,
		DisableProperties       = 0x00000010,
		EncodePrivateFields     = 0x00000020,
		/// <summary>
		/// 0x1C is NoAttributes 0x04 plus HideNulls 0x08 plus DisableProperties 0x10, so this sets
		/// all three flags.
		/// </summary>
		FastestEncoding         = 0x0000001C
	}
}
