/*
 * Native word record of 16 bytes; its only visible field, the link to the next word, sits at
 * offset 8.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[NativeCppClass]
[StructLayout(LayoutKind.Explicit, Size = 16)]
internal unsafe struct PDFTextWordInterop
{
	[FieldOffset(8)]
	internal PDFTextWordInterop* nextStringFar;
}
