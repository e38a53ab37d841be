using System.Collections.Generic;
using Soccer.binding.contexts;
using Soccer.ui.generic;
using UnityEngine;

/// <summary>
/// The main menu's windows, by their object's name, and its context. It tells when any of its
/// windows begins to show or has hidden, and the game when the shop (the window that holds the
/// ShopWindowContext) has closed, by its button or by the back button.
/// </summary>
public class MainMenuView : MonoBehaviour
{
	public GameEventsManager.WindowEvent onWindowShowBegins;
	public GameEventsManager.WindowEvent onWindowHideComplete;

	private MainMenuContext _mainMenuContext;
	private Dictionary<string, UIWindow> _windows;

	public MainMenuContext mainMenuContext
	{
		get { return _mainMenuContext ?? (_mainMenuContext = zentemex.binding.ContextUtils.GetContext<MainMenuContext>(gameObject)); }
	}

	void Awake()
	{
		_FindWindows();
	}

	public UIWindow GetWindow(string windowId)
	{
		_FindWindows();
		return _windows[windowId];
	}

	private void _FindWindows()
	{
		if (_windows != null) {
			return;
		}
		_windows = new Dictionary<string, UIWindow>();
		foreach (UIWindow window in GetComponentsInChildren<UIWindow>(true)) {
			_windows[window.name] = window;
			window.onShowBegins += _OnShowBegins;
			window.onHideComplete += _OnHideComplete;
		}
	}

	private void _OnShowBegins(UIWindow window)
	{
		if (onWindowShowBegins != null) onWindowShowBegins(window);
	}

	private void _OnHideComplete(UIWindow window)
	{
		Slash.Unity.DataBind.Core.Presentation.ContextHolder holder = window.GetComponent<Slash.Unity.DataBind.Core.Presentation.ContextHolder>();
		if (holder != null && holder.Context is ShopWindowContext) GameEventsManager.ShopClose();
		if (onWindowHideComplete != null) onWindowHideComplete(window);
	}
}
