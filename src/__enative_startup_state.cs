/// <summary>
/// Two start-up states; be moves the module from uninitialized, which is zero, to initialized.
/// </summary>
internal enum __enative_startup_state
{
	uninitialized,
	initialized
}
