using System.Collections.Generic;
using com.kleberswf.lib.core;
using UnityEngine;

/// <summary>
/// The sprite atlases by name, loaded from Resources/Atlas; team badges are in the item atlas.
/// </summary>
public class AtlasManager : Singleton<AtlasManager>
{
	public Dictionary<string, UIAtlas> dictionary = new Dictionary<string, UIAtlas>();

	public bool IsTeamAtlasDataLoaded { get; private set; }

	void Awake()
	{
		foreach (string atlas in new[] { "ItemAtlas", "UIAtlas" }) {
			dictionary[atlas] = Resources.Load<UIAtlas>("Atlas/" + atlas);
		}
		IsTeamAtlasDataLoaded = true;
	}

	/// <summary>
	/// The atlas that holds the team's badge: the item atlas.
	/// </summary>
	public UIAtlas GetTeamAtlas(string teamName)
	{
		return dictionary["ItemAtlas"];
	}
}
