/// <summary>
/// The four states FSM moves between; it starts in Pause, value 0.
/// </summary>
public enum GameState
{
	Pause,
	Playing,
	Revivable,
	Dead
}
