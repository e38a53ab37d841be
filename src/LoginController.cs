using System.Collections.Generic;
using com.kleberswf.lib.core;
using MovementEffects;
using UnityEngine;

/// <summary>
/// The loading of the title scene: starts GameManager and lets the title take a tap once the game
/// is initialised.
/// </summary>
public class LoginController : MonoBehaviour
{
	[SerializeField]
	private SplashView _splashView;

	void Start()
	{
		Timing.RunCoroutine(_Init());
	}

	private IEnumerator<float> _Init()
	{
		while (!Singleton<GameManager>.Instance.IsInit) {
			yield return 0f;
		}
		_splashView.SetEnable(true);
	}
}
