using System;
using System.Collections.Generic;
using UnityEngine;

namespace kia.ui.notification
{
	/// <summary>
	/// A pop-up window that shows a NotificationData.
	/// </summary>
	public interface INotificationWindow
	{
		void SetupData(NotificationData data);
		void Show();
		void Hide();
	}

	/// <summary>
	/// What a pop-up shows: its title, texts, sprites and buttons, each by the key of the window's
	/// element that shows it. Parts left null keep what the window had.
	/// </summary>
	public class NotificationData
	{
		public string title;
		public Dictionary<string, string> messages;
		public Dictionary<string, INotificationSprite> notificationSprites;
		public Dictionary<string, NotificationButton> notificationButtons;
	}

	/// <summary>
	/// A pop-up button: its label, whether clicking it closes the window, and what it does.
	/// </summary>
	public class NotificationButton
	{
		public string label;
		public bool isCloseWindow;
		public Action action;

		public NotificationButton(string label, bool isCloseWindow, Action action)
		{
			this.label = label;
			this.isCloseWindow = isCloseWindow;
			this.action = action;
		}
	}

	public interface INotificationSprite
	{
		void Apply(UISprite sprite);
	}

	/// <summary>
	/// A sprite by name, from an atlas when one is given, tinted when a color is given.
	/// </summary>
	public class NotificationNguiSprite : INotificationSprite
	{
		public string spriteName;
		public UIAtlas atlas;
		public Color color = Color.white;

		public NotificationNguiSprite()
		{
		}

		public NotificationNguiSprite(string spriteName, UIAtlas atlas = null)
		{
			this.spriteName = spriteName;
			this.atlas = atlas;
		}

		public NotificationNguiSprite(string spriteName, UIAtlas atlas, Color color) : this(spriteName, atlas)
		{
			this.color = color;
		}

		public void Apply(UISprite sprite)
		{
			if (atlas != null) {
				sprite.atlas = atlas;
			}
			sprite.spriteName = spriteName;
			sprite.color = color;
		}
	}

	/// <summary>
	/// A pop-up made of NGUI widgets: the labels, sprites and buttons among its children, each by
	/// its object's name ("Title" for the title). A button click runs the button's action and
	/// closes the window when the button says so.
	/// </summary>
	public class NGUINotificationWindow : Soccer.ui.generic.UIWindow, INotificationWindow
	{
		private readonly Dictionary<string, UILabel> _labels = new Dictionary<string, UILabel>();
		private readonly Dictionary<string, UISprite> _sprites = new Dictionary<string, UISprite>();
		private readonly Dictionary<string, UIButton> _buttons = new Dictionary<string, UIButton>();

		public Dictionary<string, UILabel> labels
		{
			get { _Init(); return _labels; }
		}

		private readonly Dictionary<string, NotificationButton> _buttonData = new Dictionary<string, NotificationButton>();
		private bool _isInit;

		protected override void Awake()
		{
			base.Awake();
			_Init();
		}

		/// <summary>
		/// Finds the window's elements once; a hidden window is set up before it first shows.
		/// </summary>
		private void _Init()
		{
			if (_isInit) {
				return;
			}
			_isInit = true;
			foreach (UIButton button in GetComponentsInChildren<UIButton>(true)) {
				_buttons[button.name] = button;
				string key = button.name;
				EventDelegate.Add(button.onClick, () => _OnClick(key));
			}
			foreach (UILabel label in GetComponentsInChildren<UILabel>(true)) {
				if (!_buttons.ContainsKey(label.transform.parent.name)) {
					_labels[label.name] = label;
				}
			}
			foreach (UISprite sprite in GetComponentsInChildren<UISprite>(true)) {
				_sprites[sprite.name] = sprite;
			}
		}

		public void SetupData(NotificationData data)
		{
			_Init();
			if (data.title != null) {
				SetupTitle(data.title);
			}
			if (data.messages != null) {
				SetupMessages(data.messages);
			}
			if (data.notificationSprites != null) {
				SetupSprites(data.notificationSprites);
			}
			if (data.notificationButtons != null) {
				SetupButtons(data.notificationButtons, false);
			}
		}

		public void SetupTitle(string title)
		{
			SetupMessage("Title", title);
		}

		public void SetupMessage(string key, string message)
		{
			_Init();
			_labels[key].text = message;
		}

		public void SetupMessages(Dictionary<string, string> messages)
		{
			foreach (KeyValuePair<string, string> message in messages) {
				SetupMessage(message.Key, message.Value);
			}
		}

		public void SetupSprite(string key, INotificationSprite sprite)
		{
			_Init();
			sprite.Apply(_sprites[key]);
		}

		public void SetupSprites(Dictionary<string, INotificationSprite> notificationSprites)
		{
			foreach (KeyValuePair<string, INotificationSprite> sprite in notificationSprites) {
				SetupSprite(sprite.Key, sprite.Value);
			}
		}

		/// <summary>
		/// Gives the buttons their label and action; with hideOthers the window's other buttons
		/// are hidden.
		/// </summary>
		public void SetupButtons(Dictionary<string, NotificationButton> notificationButtons, bool hideOthers)
		{
			_Init();
			foreach (KeyValuePair<string, UIButton> button in _buttons) {
				if (notificationButtons.ContainsKey(button.Key)) {
					button.Value.gameObject.SetActive(true);
				} else if (hideOthers) {
					button.Value.gameObject.SetActive(false);
				}
			}
			foreach (KeyValuePair<string, NotificationButton> data in notificationButtons) {
				_buttonData[data.Key] = data.Value;
				UILabel label = _buttons[data.Key].GetComponentInChildren<UILabel>(true);
				if (label != null) {
					label.text = data.Value.label;
				}
			}
		}

		private void _OnClick(string key)
		{
			NotificationButton data;
			if (!_buttonData.TryGetValue(key, out data)) {
				Hide();
				return;
			}
			if (data.isCloseWindow) {
				Hide();
			}
			if (data.action != null) {
				data.action();
			}
		}
	}

	/// <summary>
	/// The pop-up windows among the children, by their object's name.
	/// </summary>
	public class NotificationWindowController : MonoBehaviour
	{
		public static NotificationWindowController instance { get; private set; }

		private readonly Dictionary<string, INotificationWindow> _windows = new Dictionary<string, INotificationWindow>();

		protected virtual void Awake()
		{
			instance = this;
			_FindWindows();
		}

		private void _FindWindows()
		{
			foreach (NGUINotificationWindow window in GetComponentsInChildren<NGUINotificationWindow>(true)) {
				_windows[window.name] = window;
			}
		}

		public INotificationWindow GetWindow(string windowId)
		{
			return _windows[windowId];
		}

		public void ShowWindow(string windowId)
		{
			GetWindow(windowId).Show();
		}
	}
}
