using System;
using System.Runtime.InteropServices;

namespace TTMyKeyboard
{
	/// <summary>
	/// Holds the chosen modes of Caps Lock and the numeric keypad, and gives the scan codes of
	/// virtual keys for the scancode map.
	/// </summary>
	public class KeyboardHook
	{
		/// <summary>
		/// The registry keeps the modes as their numbers; Normal (0) is the default.
		/// </summary>
		public enum CAPSLOCK { Normal, Off, Shift }
		public enum NUMBLOCK { Normal, Transposed }

		public CAPSLOCK m_Capslock;
		public NUMBLOCK m_Numblock;

		public const uint VK_CAPITAL = 0x14;
		public const uint VK_LSHIFT = 0xA0;
		public const uint VK_NUMPAD1 = 0x61;
		public const uint VK_NUMPAD2 = 0x62;
		public const uint VK_NUMPAD3 = 0x63;
		public const uint VK_NUMPAD7 = 0x67;
		public const uint VK_NUMPAD8 = 0x68;
		public const uint VK_NUMPAD9 = 0x69;

		const uint MAPVK_VK_TO_VSC = 0;

		[DllImport("user32.dll")]
		static extern uint MapVirtualKey(uint uCode, uint uMapType);

		/// <summary>
		/// Returns the scan code of a virtual key, or 0 if the key has none.
		/// </summary>
		public static uint MapVirtualKey(uint vk)
		{
			return MapVirtualKey(vk, MAPVK_VK_TO_VSC);
		}
	}
}
