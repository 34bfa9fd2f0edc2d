/*
 * Stand-in for Windows' user32.dll, which these machines lack: only MapVirtualKey, the one
 * function KeyboardHook calls. Built as libuser32.so, which Mono loads for "user32.dll".
 * For map type 0 (virtual key to scan code) it gives the set-1 scan codes of the keys the
 * program asks for, and 0 for any other key, as Windows does for a key without one.
 */
unsigned int MapVirtualKey(unsigned int code, unsigned int type)
{
	if (type != 0)
		return 0;
	switch (code)
	{
	case 0x14: return 0x3A; /* VK_CAPITAL */
	case 0xA0: return 0x2A; /* VK_LSHIFT */
	case 0x61: return 0x4F; /* VK_NUMPAD1 */
	case 0x62: return 0x50; /* VK_NUMPAD2 */
	case 0x63: return 0x51; /* VK_NUMPAD3 */
	case 0x67: return 0x47; /* VK_NUMPAD7 */
	case 0x68: return 0x48; /* VK_NUMPAD8 */
	case 0x69: return 0x49; /* VK_NUMPAD9 */
	}
	return 0;
}
