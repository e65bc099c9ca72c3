/// <summary>
/// Two background kinds, Hill (0) and Mountain (1), in declared order.
/// </summary>
public enum BackgroundType
{
	Hill,
	Mountain
}
