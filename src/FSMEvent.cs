/// <summary>
/// Events that FSM.TriggerEvent pairs with the current state; values 0 to 4.
/// </summary>
public enum FSMEvent
{
	paused,
	resume,
	stumble,
	die,
	revive
}
