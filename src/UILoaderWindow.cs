/*
 * Loading window that spins its circle transform endlessly while shown and stops the spin when
 * hidden.
 */
using UnityEngine;
using DG.Tweening;
using Soccer.ui.generic;

public class UILoaderWindow : UIWindow {
    [SerializeField]
    private float _duration = 2.5f;
    [SerializeField]
    private Transform _loadingCircle;

    private Tweener _tweener;

    public override void Show() {
        base.Show();
        if (_tweener != null && _tweener.IsPlaying()) {
            _tweener.Kill(true);
        }

        // Adds a full 360 degree turn around local Z every _duration seconds (2.5 by default),
        // looping forever with linear easing so the speed stays constant.
        _tweener = _loadingCircle
            .DORotate(new Vector3(0, 0, 360), _duration, RotateMode.LocalAxisAdd)
            .SetLoops(-1).SetEase(Ease.Linear).SetRelative();

        _tweener.Restart(true);
    }

    public override void Hide() {
        base.Hide();
        if (_tweener != null && _tweener.IsPlaying()) {
            _tweener.Kill(true);
        }
    }
}
