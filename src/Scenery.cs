/// <summary>
/// Six scenery values, normal (0) to winter (5), in declared order.
/// </summary>
public enum Scenery
{
	normal,
	football,
	unicorn,
	ice,
	steppe,
	winter
}
