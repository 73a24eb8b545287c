/*
 * Reads through xPDFBinaryReader's unmanaged read pointer into native buffers and compares the
 * results with a 100-byte stream. A seekable stream is read from the start, the end and the
 * current position. An unseekable stream is expected to throw only when a read must move back, and
 * Dispose is expected to free the handle kept for the callback.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using SelreNia;
using Xunit;

public unsafe class ReaderTests
{
	class Unseekable : MemoryStream
	{
		public Unseekable(byte[] bytes) : base(bytes)
		{
		}

		public override bool CanSeek => false;
	}

	/// <summary>
	/// Byte i sits at offset i, so each expected slice is just a run of offsets.
	/// </summary>
	static readonly byte[] bytes = Enumerable.Range(0, 100).Select(i => (byte)i).ToArray();

	static byte[] Read(xPDFBinaryReader reader, int dir, int pos, int len)
	{
		var read = (delegate* unmanaged[Cdecl]<byte*, int, int, int, void>)reader.GetReadPointer();
		byte* buffer = (byte*)Module1.@new((uint)len);
		// The finally frees the buffer even when the read throws, as in the unseekable case.
		try
		{
			read(buffer, dir, pos, len);
			var copy = new byte[len];
			Marshal.Copy((IntPtr)buffer, copy, 0, len);
			return copy;
		}
		finally
		{
			Module1.delete(buffer);
		}
	}

	[Fact]
	public void ReadPointerCopiesBytesFromStartAndEnd()
	{
		using (var reader = new xPDFBinaryReader(new MemoryStream(bytes)))
		{
			Assert.Equal(bytes.Take(8), Read(reader, 1, 0, 8));
			Assert.Equal(bytes.Skip(92), Read(reader, -1, -8, 8));
			// The previous read ended at 100, so dir 0 with pos -10 lands at 90 and gives bytes 90
			// to 93; this check depends on that order.
			Assert.Equal(bytes.Skip(90).Take(4), Read(reader, 0, -10, 4));
		}
	}

	[Fact]
	public void UnseekableStreamThrowsOnlyWhenAMoveIsNeeded()
	{
		var reader = new xPDFBinaryReader(new Unseekable(bytes));
		Assert.Equal(bytes.Take(4), Read(reader, 1, 0, 4));
		// The second read starts where the first ended, at 4, so no seek is needed; going back to
		// 0 below needs one and is expected to throw.
		Assert.Equal(bytes.Skip(4).Take(4), Read(reader, 1, 4, 4));
		Assert.Throws<InvalidOperationException>(() => Read(reader, 1, 0, 4));
		reader.Dispose();
		// The private handle is read by reflection to check that Dispose freed it.
		var handle = (GCHandle)typeof(xPDFBinaryReader).GetField("_gchReadFromStream", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(reader);
		Assert.False(handle.IsAllocated);
	}
}
