/*
 * UIItem binds one shop Item to an NGUI toggle and to a ShopItemContext found on the same
 * GameObject. SetItem stores the item and puts the toggle into the UIManager group for the item's
 * category. It can also switch the toggle on, and it passes the item and a sprite name to the
 * context. The toggle is watched only while the component is enabled, and switching it on asks the
 * context to select this item.
 */
using UnityEngine;
using System.Collections.Generic;
using Soccer.binding.contexts;
using zentemex.binding;
using com.kleberswf.lib.core;

public class UIItem : MonoBehaviour {
	private ShopItemContext _context;
		
	public ShopItemContext context
	{
		// The context is fetched lazily, so reading it before Awake still finds it.
		get { return _context ?? (_context = ContextUtils.GetContext<ShopItemContext> (this.gameObject)); }
	}

	public Item item { get; private set; }

	public UIToggle toggle;
	public UISprite thumbnail;
	public UISprite ownedMark;
	public UISprite equippedMark;

	void Awake()
	{
		_context = ContextUtils.GetContext<ShopItemContext>(this.gameObject);
 		context.UiItem = this;
	}

	public void SetItem(Item item, bool startingState = false)
	{
		this.item = item;

		// The toggle may be unassigned, in which case the UIToggle on this GameObject is used.
		if(toggle == null)
		{
			toggle = this.GetComponent<UIToggle>();
		}

		// This parses the runtime type name as a Category. It works because the global-namespace
		// classes such as Hair, Boots and Agent share the enum member names, and any other type
		// name makes Enum.Parse throw.
		Item.Category itemCategory = (Item.Category)System.Enum.Parse(typeof(Item.Category), item.GetType().ToString());
		

		toggle.group = Singleton<UIManager>.Instance.itemGroupDictionary[itemCategory];

		if(startingState)
		{
			toggle.startsActive = startingState;

			if(Application.isPlaying)
			{
				toggle.Start();
				toggle.Set(true, true);
			}
		}


		
		System.Type sourceType = item.GetType();
		context.Item = item;
		// For example, a Hair with imageName "h01" gives "Hair/h01".
		context.SpriteName = sourceType + "/" + item.imageName;

	}

	void OnEnable()
	{
		if(toggle == null)
		{
			toggle = this.GetComponent<UIToggle>();
		}
		EventDelegate.Add(toggle.onChange, onToggleChange);
	}

	void OnDisable()
	{
		if(toggle == null)
		{
			toggle = this.GetComponent<UIToggle>();
		}

		EventDelegate.Remove(toggle.onChange, onToggleChange);
	}
	
	void OnDestroy()
	{
		context.OnDestroy();
	}
	
	void onToggleChange()
	{
		// Only switching the toggle on selects the item, and switching it off does nothing here.
		if(toggle.value)
		{
			context.SelectItem(this.context);
		}
	}
}
