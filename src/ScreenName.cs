/// <summary>
/// The two screens; changeScreen uses each value as an index into screens.
/// </summary>
public enum ScreenName
{
	Titlescreen,
	Game
}
