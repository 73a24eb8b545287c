/*
 * Native C++ record declared with no managed fields.
 */
using System.Runtime.CompilerServices;

[NativeCppClass]
internal struct XPDFParamsInterop
{
}
