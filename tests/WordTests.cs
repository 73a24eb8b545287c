/*
 * Measures glibc's mmapped bytes through mallinfo2 to see which native words are still allocated.
 * One test checks that PDFTextWordList enumerates a three-word chain in order, repeatably and when
 * enumerations nest, and that Dispose returns the mapped total to its start. The other checks cs
 * with flags 0 and 1.
 */
using System.Linq;
using System.Runtime.InteropServices;
using SelreNia;
using Xunit;

public unsafe class WordTests
{
	// Words above glibc's largest mmap threshold (32 MB) are each mapped on their own and unmapped
	// when freed, so the bytes mapped show which words are still allocated.
	const uint Big = 33u << 20;

	/// <summary>
	/// The fields follow glibc's struct mallinfo2, where each is a size_t, hence nuint.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	struct MallInfo2
	{
		public nuint arena, ordblks, smblks, hblks, hblkhd, usmblks, fsmblks, uordblks, fordblks, keepcost;
	}

	[DllImport("libc")]
	static extern MallInfo2 mallinfo2();

	/// <summary>
	/// hblkhd is the total of bytes held in mmapped blocks.
	/// </summary>
	static long Mapped => (long)mallinfo2().hblkhd;

	static PDFTextWordInterop*[] Chain(int n)
	{
		var words = new PDFTextWordInterop*[n];
		for (int i = n - 1; i >= 0; i--)
		{
			words[i] = (PDFTextWordInterop*)Module1.@new(Big);
			words[i]->nextStringFar = i == n - 1 ? null : words[i + 1];
		}
		return words;
	}

	static long[] Addresses(PDFTextWordList<PDFTextWord> list) => list.Select(w => (long)w._word).ToArray();

	[Fact]
	public void ListEnumeratesChainInOrderAndDisposeFreesIt()
	{
		long before = Mapped;
		var words = Chain(3);
		var list = new PDFTextWordList<PDFTextWord>(words[0]);
		var expected = new[] { (long)words[0], (long)words[1], (long)words[2] };
		Assert.Equal(expected, Addresses(list));
		Assert.Equal(expected, Addresses(list));
		// Each of the three outer steps enumerates the whole list, so nine addresses are expected;
		// this only holds if enumerations do not share position.
		Assert.Equal(expected.SelectMany(_ => expected), list.SelectMany(_ => Addresses(list)).ToArray());
		list.Dispose();
		// A mapped total back at its start means all three words were unmapped.
		Assert.Equal(before, Mapped);

		Assert.Empty(new PDFTextWordList<PDFTextWord>(null));
	}

	[Fact]
	public void CsKeepsTheWordUnlessBitZeroIsSet()
	{
		long before = Mapped;
		var words = Chain(3);
		// cs with 0 is expected to hand back the same pointer.
		Assert.True(Module1.cs(words[0], 0) == words[0]);
		// The tolerance of 4096 allows one page of slack around the expected total.
		Assert.Equal(before + Big + 4096, Mapped, 4096.0);
		words[0]->nextStringFar = null;
		Module1.cs(words[0], 1);
		// The total is expected back at its start, so no word from this test stays mapped.
		Assert.Equal(before, Mapped);
	}
}
