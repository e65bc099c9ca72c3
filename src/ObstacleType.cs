/// <summary>
/// Two obstacle kinds, water (0) and train (1), in declared order.
/// </summary>
public enum ObstacleType
{
	water,
	train
}
