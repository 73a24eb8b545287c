/*
 * Cdecl callback signature for native reads, taking buffer, direction, position and length.
 */
using System.Runtime.InteropServices;

namespace SelreNia
{
	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	public unsafe delegate void ReadFromStreamHandler(byte* buffer, int dir, int pos, int len);
}
