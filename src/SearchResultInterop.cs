/*
 * Opaque native C++ record, empty on the managed side.
 */
using System.Runtime.CompilerServices;

[NativeCppClass]
internal struct SearchResultInterop
{
}
