/// <summary>
/// Repeat modes numbered 0 to 3, with Default at 0, distinct from None at 1.
/// </summary>
public enum MP_MusicRepeatMode {
	Default,
	None,
	One,
	All,
}
