/// <summary>
/// The in-game currencies as analytics names them: coins are Money, diamonds are Footbucks.
/// </summary>
public enum CurrencyType {
	COIN,
	DIAMOND,
}
