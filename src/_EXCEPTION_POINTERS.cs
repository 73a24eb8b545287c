/*
 * Opaque native C++ record with no fields visible here.
 */
using System.Runtime.CompilerServices;

[NativeCppClass]
internal struct _EXCEPTION_POINTERS
{
}
