/*
 * Turns a native chain of words, starting from one word pointer, into an enumerable of managed
 * PDFTextWord objects. The constructor wraps the first word and puts it in the shared _wordsList.
 * Each enumerator walks the chain through Module1.ei and adds newly reached words to that list, so
 * enumerators that come later read the stored entries. Disposing the list passes the first word's
 * nextStringFar link and then the first word itself to native calls; enumerators hold no
 * resources, and their Dispose does nothing.
 */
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
		private unsafe PDFTextWordInterop* firstWord;

		private List<PDFTextWord> _wordsList;

		private class TagEnumerator : IEnumerator<T>
		{
			public int currentIndex;

			public PDFTextWordList<T> myList;

			private unsafe PDFTextWordInterop* data;

			public virtual T Current
			{
				get
				{
					return (T)myList._wordsList[currentIndex];
				}
			}

			object IEnumerator.Current => myList._wordsList[currentIndex];

			public TagEnumerator(PDFTextWordList<T> list)
			{
				myList = list;
				Reset();
			}

			[return: MarshalAs(UnmanagedType.U1)]
			public virtual unsafe bool MoveNext()
			{
				// Index -1 means the enumerator is before the first word, which the constructor
				// already stored, so the first step only moves to index 0 without a native call.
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
					PDFTextWordInterop* next = Module1.ei(data);
					// A null next pointer ends the walk without changing data or currentIndex.
					if (next == null)
					{
						return false;
					}
					data = next;
					PDFTextWord item = new PDFTextWord(next);
					// The word is added only when this enumerator is at the end of the stored
					// list. For example, with two stored words and currentIndex 1, 1 + 1 == 2, so
					// the new word lands at index 2; an enumerator trailing behind reads the entry
					// already there.
					if (currentIndex + 1 == myList._wordsList.Count)
					{
						myList._wordsList.Add(item);
					}
					currentIndex++;
					return true;
				}
				return false;
			}

			public virtual unsafe void Reset()
			{
				currentIndex = -1;
				// Resetting walks the chain again from firstWord but leaves the stored words in
				// place.
				data = myList.firstWord;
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
			firstWord = word;
			PDFTextWord item = new PDFTextWord(word);
			_wordsList = new List<PDFTextWord>();
			_wordsList.Add(item);
		}

		private unsafe void ReleaseWords()
		{
			if (firstWord != null)
			{
				// The link is read first so it is handled before firstWord goes to Module1.delete.
				PDFTextWordInterop* nextStringFar = firstWord->nextStringFar;
				if (nextStringFar != null)
				{
					Module1.cs(nextStringFar, 1u);
				}
				Module1.delete(firstWord);
			}
		}

		public virtual IEnumerator<T> GetEnumerator()
		{
			return new TagEnumerator(this);
		}

		public virtual IEnumerator GetEnumerator2()
		{
			return new TagEnumerator(this);
		}

		IEnumerator IEnumerable.GetEnumerator()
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
