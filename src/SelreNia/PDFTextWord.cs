/*
 * Wraps a pointer to one native word record, kept in _word.
 */
namespace SelreNia
{
	public class PDFTextWord
	{
		internal unsafe PDFTextWordInterop* _word;

		internal unsafe PDFTextWord(PDFTextWordInterop* word)
		{
			_word = word;
		}
	}
}
