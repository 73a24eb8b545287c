/*
 * Checks Module1 helpers that need no shared state. ct turns error codes into exceptions, cr
 * writes starting values into a SaveSWFParams block that cq is then called on, and ce and cf keep
 * and read a string in a LanguageSupport message slot.
 */
using System;
using System.IO;
using System.Security;
using Xunit;

public unsafe class HelperTests
{
	[Fact]
	public void ErrorCodesBecomeTheirExceptions()
	{
		// Codes 0 and -1 are expected to return without an exception, while 1 and 10 both give
		// IOException.
		Module1.ct(0);
		Module1.ct(-1);
		Assert.Throws<IOException>(() => Module1.ct(1));
		Assert.Throws<IOException>(() => Module1.ct(10));
		Assert.Equal("The catalog of the files is damaged", Assert.Throws<InvalidDataException>(() => Module1.ct(2)).Message);
		Assert.Equal("File is damaged or it is not a PDF File", Assert.Throws<InvalidDataException>(() => Module1.ct(3)).Message);
		Assert.Throws<SecurityException>(() => Module1.ct(4));
		Assert.Equal("Unexpected exception", Assert.Throws<Exception>(() => Module1.ct(5)).Message);
	}

	[Fact]
	public void SwfParamsGetStartingValuesAndFreeTheirPointers()
	{
		byte* p = (byte*)Module1.@new((uint)sizeof(SaveSWFParams));
		// Every byte starts at 0xFF, so each value asserted below must have been written by cr.
		for (int i = 0; i < sizeof(SaveSWFParams); i++)
		{
			p[i] = 0xFF;
		}
		Module1.cr((SaveSWFParams*)p);
		Assert.Equal(72.0, *(double*)(p + 16));
		Assert.Equal(8, *(int*)(p + 36));
		Assert.Equal(85, *(int*)(p + 40));
		Assert.Equal(1, p[0]);
		Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { *(int*)(p + 4), *(int*)(p + 28), *(int*)(p + 32), *(int*)(p + 52) });
		Module1.cq((SaveSWFParams*)p);
		Module1.delete(p);
	}

	[Fact]
	public void MessageSlotKeepsAString()
	{
		LanguageSupport languageSupport = default;
		gcroot<string>* slot = (gcroot<string>*)Module1.ca(&languageSupport);
		Module1.ce(slot, "first");
		Assert.Equal("first", Module1.cf(slot));
		Module1.ce(slot, "second");
		Assert.Equal("second", Module1.cf(slot));
		Module1.cb(&languageSupport);
		// After cb, the slot's int handle is expected to be back at zero.
		Assert.Equal(0, *(int*)slot);
	}
}
