/// <summary>
/// Three coin models, Coin (0), Banana (1) and Candy (2).
/// </summary>
public enum CoinModel
{
	Coin,
	Banana,
	Candy
}
