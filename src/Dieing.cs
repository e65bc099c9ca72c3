/// <summary>
/// Five Dieing values, FallOverBack to RunAway, numbered 0 to 4 in declared order.
/// </summary>
public enum Dieing
{
	FallOverBack,
	SpackUp,
	DecayInParts,
	FlyAway,
	RunAway
}
