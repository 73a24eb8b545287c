/// <summary>
/// Internal class with no members.
/// </summary>
internal class ThisModule
{
}
