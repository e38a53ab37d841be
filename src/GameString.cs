/*
 * Shared read-only strings for a space, a newline, and plus and minus signs.
 */
using UnityEngine;

public static class GameString 
{
	public static readonly string SpaceText = " ";
	public static readonly string EnterText = "\n";
	public static readonly string PlusText = "+";
	public static readonly string MinusText = "-";
}
