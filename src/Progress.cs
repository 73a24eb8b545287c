/// <summary>
/// Holds the State enum, whose one named value, Uncertain, is zero.
/// </summary>
internal class Progress
{
	internal enum State
	{
		Uncertain
	}
}
