/*
 * Opaque native C++ record, empty from the managed side.
 */
using System.Runtime.CompilerServices;

[NativeCppClass]
internal struct LinkInterop
{
}
