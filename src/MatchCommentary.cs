/*
 * Holds one commentary entry: an id, a story id and one text per language key (en, es, fr, de,
 * it), serialisable through both Json.NET and DataContract under those keys.
 */
using AdvancedInspector;
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;
using System.Runtime.Serialization;

[DataContract]
[System.Serializable]
public class MatchCommentary
{
	/// <summary>
	/// Fields are ObscuredString, which keeps the value obscured in memory; the constructor relies
	/// on its implicit conversion from string, and the read-only properties below convert back on
	/// each read.
	/// </summary>
	[JsonProperty("id")]
	[DataMember]
	[Group("MatchCommentary")]
	ObscuredString _id;

    [DataMember]
    [JsonProperty("storyId")]
    [Group("MatchCommentary")]
    ObscuredString _storyId;

    [JsonProperty("en")]
	[DataMember]
	[Group("MatchCommentary")]
	ObscuredString _en;

    [JsonProperty("es")]
    [Group("MatchCommentary")]
    [DataMember]
    ObscuredString _es; 

    [DataMember]
    [Group("MatchCommentary")]
    [JsonProperty("fr")]
    ObscuredString _fr;

    [JsonProperty("de")]
    [Group("MatchCommentary")]
    [DataMember]
    ObscuredString _de;

    [Group("MatchCommentary")]
    [DataMember]
    [JsonProperty("it")]
    ObscuredString _it;

    public MatchCommentary(string id, string storyId, string en, string es, string fr, string de, string it)
	{
		_id = id;
        _storyId = storyId;
		_en = en;
        _es = es;
        _fr = fr;
        _de = de;
        _it = it;
    }

	public string id { get { return _id; } }
    public string storyId { get { return _storyId; } }
    public string en { get { return _en; } }
    public string es { get { return _es; } }
    public string fr { get { return _fr; } }
    public string de { get { return _de; } }
    public string it { get { return _it; } }

}
