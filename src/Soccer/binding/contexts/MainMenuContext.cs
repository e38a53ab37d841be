/*
 * Turns main-menu commands into events: showing a window by id, starting a match flagged official
 * or not, and quitting, each ignored when nothing is subscribed.
 */
using System;
using Slash.Unity.DataBind.Core.Data;

namespace Soccer.binding.contexts
{
	public class MainMenuContext : Context {

		public event Action<string> onShowWindow;
		public event Action<bool> onStartMatch;
		public event Action onQuitGame;

		public void ShowWindow(string windowId)
		{
			if(onShowWindow != null)
				onShowWindow(windowId);
		}

		public void StartMatch(bool isOfficial)
		{
			if(onStartMatch != null)
				onStartMatch(isOfficial);
		}

		public void QuitGame()
		{
			if(onQuitGame != null)
				onQuitGame();
		}
	}
}
