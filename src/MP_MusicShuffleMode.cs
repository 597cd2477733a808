/// <summary>
/// Shuffle modes numbered 0 to 3, with Default at 0, distinct from Off at 1.
/// </summary>
public enum MP_MusicShuffleMode {
	Default,
	Off,
	Songs,
	Albums,
}
