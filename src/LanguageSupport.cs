using System.Runtime.CompilerServices;

/// <summary>
/// ca, cb, bn, br and bz cast a pointer to this record to its first field, the message slot.
/// </summary>
[NativeCppClass]
internal struct LanguageSupport
{
	internal gcroot<string> message;
}
