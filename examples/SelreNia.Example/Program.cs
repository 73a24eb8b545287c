/*
 * Reads the first and last eight bytes of a file through the unmanaged read pointer that
 * xPDFBinaryReader hands out. It then links a chain of native word records through nextStringFar
 * and counts how many come back from PDFTextWordList in chain order. Native buffers and words are
 * allocated with Module1.@new.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using SelreNia;

// Does what the native side of the program does with the library: reads a file through the read
// pointer, and hands a chain of native words to PDFTextWordList.
internal unsafe static class Program
{
	/// <summary>
	/// Copies eight bytes out of native memory into a managed array and formats them as
	/// hyphen-separated hex pairs, such as 00-01-02-03-04-05-06-07.
	/// </summary>
	private static string Bytes(byte* buffer)
	{
		byte[] copy = new byte[8];
		Marshal.Copy(new IntPtr(buffer), copy, 0, 8);
		return BitConverter.ToString(copy);
	}

	private static int Main(string[] args)
	{
		if (args.Length == 0)
		{
			Console.WriteLine("usage: mono SelreNia.Example.exe <file> [words]");
			return 1;
		}
		try
		{
			using (xPDFBinaryReader reader = new xPDFBinaryReader(File.OpenRead(args[0])))
			{
				var read = (delegate* unmanaged[Cdecl]<byte*, int, int, int, void>)reader.GetReadPointer();
				byte* buffer = (byte*)Module1.@new(8);
				// dir 1 with pos 0 reads from offset 0, while dir -1 with pos -8 below reads the
				// last eight bytes; ReaderTests expects bytes 92 to 99 of a 100-byte stream for
				// that second read.
				read(buffer, 1, 0, 8);
				Console.WriteLine("first 8 bytes: " + Bytes(buffer));
				read(buffer, -1, -8, 8);
				Console.WriteLine("last 8 bytes:  " + Bytes(buffer));
				Module1.delete(buffer);
			}
		}
		catch (IOException e)
		{
			Console.WriteLine(e.Message);
			return 1;
		}

		// Three words are used unless a count is given; a count that int.Parse rejects throws
		// here, since only IOException is caught above.
		int n = args.Length > 1 ? int.Parse(args[1]) : 3;
		PDFTextWordInterop*[] words = new PDFTextWordInterop*[n];
		// The chain is built from the tail so each word's successor exists before its link is set;
		// the last word links to null.
		for (int i = n - 1; i >= 0; i--)
		{
			words[i] = (PDFTextWordInterop*)Module1.@new((uint)sizeof(PDFTextWordInterop));
			words[i]->nextStringFar = (i == n - 1) ? null : words[i + 1];
		}
		int count = 0;
		// A count of 0 hands the list a null head, which WordTests expects to give an empty list.
		using (PDFTextWordList<PDFTextWord> list = new PDFTextWordList<PDFTextWord>(n == 0 ? null : words[0]))
		{
			foreach (PDFTextWord word in list)
			{
				// count grows only while each word matches the chain position it should hold, so
				// it counts the in-order prefix.
				if (word._word == words[count])
				{
					count++;
				}
			}
		}
		Console.WriteLine(count + " of " + n + " words came back in chain order");
		return 0;
	}
}
