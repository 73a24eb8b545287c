using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Collections.Generic;

namespace SelreNia
{
	/// <summary>
	/// Words are materialized lazily: each step past the first fetches the next native word, and the
	/// first enumerator to reach it appends it to _wordsList, which Current reads by index.
	/// </summary>
	public class PDFTextWordList<T> : IEnumerable<T>, IDisposable where T : PDFTextWord
	{
		private unsafe PDFTextWordInterop* data;

		private unsafe PDFTextWordInterop* firstWord;

		private List<PDFTextWord> _wordsList;

		private class TagEnumerator : IEnumerator<T>
		{
			public int currentIndex;

			public PDFTextWordList<T> myArr;

			private unsafe PDFTextWordInterop* data;

			public virtual T Current
			{
				get
				{
					object obj = myArr._wordsList[currentIndex];
					return (T)obj;
				}
			}

			object System.Collections.IEnumerator.Current => myArr._wordsList[currentIndex];

			public TagEnumerator(PDFTextWordList<T> arr)
			{
				myArr = arr;
				Reset();
			}

			[return: MarshalAs(UnmanagedType.U1)]
			public virtual unsafe bool MoveNext()
			{
				// The first step returns the word the constructor cached, without a native call; a
				// null start pointer gives an empty sequence.
				if (currentIndex == -1)
				{
					if (data != null)
					{
						currentIndex++;
						return true;
					}
				}
				else if (data != null)
				{
					// A null result ends the enumeration, leaving data on the last word.
					PDFTextWordInterop* ptr = Module1.ei(data);
					if (ptr == null)
					{
						return false;
					}
					data = ptr;
					PDFTextWord item = new PDFTextWord(ptr);
					if (currentIndex + 1 == myArr._wordsList.Count)
					{
						myArr._wordsList.Add(item);
					}
					currentIndex++;
					return true;
				}
				return false;
			}

			public virtual unsafe void Reset()
			{
				currentIndex = -1;
				data = myArr.firstWord;
			}

			protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
			{
			}

			public void Dispose()
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}
		}

		internal unsafe PDFTextWordList(PDFTextWordInterop* word)
		{
			PDFTextWord item = null;
			firstWord = word;
			data = word;
			item = new PDFTextWord(word);
			_wordsList = new List<PDFTextWord>();
			_wordsList.Add(item);
		}

		private unsafe void ReleaseWords()
		{
			PDFTextWordInterop* ptr = firstWord;
			if (ptr != null)
			{
				PDFTextWordInterop* nextStringFar = ptr->nextStringFar;
				if (nextStringFar != null)
				{
					Module1.cs(nextStringFar, 1u);
				}
				Module1.delete(ptr);
			}
		}

		public virtual IEnumerator<T> GetEnumerator()
		{
			object obj = new TagEnumerator(this);
			return (IEnumerator<T>)obj;
		}

		public virtual IEnumerator GetEnumerator2()
		{
			object obj = new TagEnumerator(this);
			return (IEnumerator)obj;
		}

		IEnumerator global::System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator2();
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				ReleaseWords();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
