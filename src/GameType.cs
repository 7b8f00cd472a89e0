/// <summary>
/// Game modes: after the last stop, Career wins and Arcade starts over.
/// </summary>
public enum GameType
{
	Career,
	Arcade
}
