/// <summary>
/// cc stores the GCHandle of T here as an int.
/// </summary>
internal struct gcroot<T>
{
	internal int handle;
}
