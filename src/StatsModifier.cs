/// <summary>
/// One change to a Stats value: an amount added to the base, or a percentage of it.
/// </summary>
public class StatsModifier {

	public enum ModifierType {
		FlatAdd,
		PercentageAdd,
	}

	public readonly int value;
	public readonly ModifierType modifierType;

	public StatsModifier(int value, ModifierType modifierType)
	{
		this.value = value;
		this.modifierType = modifierType;
	}
}
