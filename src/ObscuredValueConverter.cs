/*
 * Lets Json.NET read and write the anti-cheat obscured int, float, bool and string as ordinary
 * JSON values. CanConvert claims only those four types, ReadJson turns the token's plain value
 * into the obscured type, and WriteJson casts back to the plain value before writing.
 * MatchReportView adds it to its serializer settings when loading commentary.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;

/// <summary>
/// Reads and writes the obscured value types as the plain JSON values they stand for.
/// </summary>
public class ObscuredValueConverter : JsonConverter
{
	public override bool CanConvert(Type objectType)
	{
		return objectType == typeof(ObscuredInt) || objectType == typeof(ObscuredFloat)
			|| objectType == typeof(ObscuredBool) || objectType == typeof(ObscuredString);
	}

	public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
	{
		// A fractional number read into an int is rounded to the nearest, halves to even, so 3.7
		// becomes 4; a null token gives 0 here and false for a bool.
		if (objectType == typeof(ObscuredInt)) return (ObscuredInt)Convert.ToInt32(reader.Value);
		if (objectType == typeof(ObscuredFloat)) return (ObscuredFloat)Convert.ToSingle(reader.Value);
		if (objectType == typeof(ObscuredBool)) return (ObscuredBool)Convert.ToBoolean(reader.Value);
		return (ObscuredString)(reader.Value == null ? null : reader.Value.ToString());
	}

	public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
	{
		if (value is ObscuredInt) writer.WriteValue((int)(ObscuredInt)value);
		else if (value is ObscuredFloat) writer.WriteValue((float)(ObscuredFloat)value);
		else if (value is ObscuredBool) writer.WriteValue((bool)(ObscuredBool)value);
		else writer.WriteValue((string)(ObscuredString)value);
	}
}
