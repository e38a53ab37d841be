using System.Collections.Generic;
using com.kleberswf.lib.core;
using UnityEngine;

/// <summary>
/// The sprite atlases by name, loaded from Resources/Atlas.
/// </summary>
public class AtlasManager : Singleton<AtlasManager>
{
	public Dictionary<string, UIAtlas> dictionary = new Dictionary<string, UIAtlas>();

	void Awake()
	{
		foreach (string atlas in new[] { "ItemAtlas", "UIAtlas" }) {
			dictionary[atlas] = Resources.Load<UIAtlas>("Atlas/" + atlas);
		}
	}
}
