/*
 * Opaque native block of 58 bytes in sequential layout, with no managed fields.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 58)]
internal struct SaveSWFParams
{
}
