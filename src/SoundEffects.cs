/// <summary>
/// Indexes AudioPlayer's clips, so the order must match theirs.
/// </summary>
public enum SoundEffects
{
	Bloop,
	Greeting
}
