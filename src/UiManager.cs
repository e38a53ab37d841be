using DG.Tweening;
using UnityEngine;

/// <summary>
/// A UI element needs only Show and Hide, so any such element can be driven the same way.
/// </summary>
public interface IUiElement
{
    void Show();
    void Hide();
}

public interface IBackButtonListener
{
    void OnBackButton();
}
