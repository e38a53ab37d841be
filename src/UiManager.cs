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

/// <summary>
/// Keeps the shown windows that answer the back button, the last shown on top. The back button
/// goes to the top one; with none shown it asks to quit the game.
/// </summary>
public class UIManager : com.kleberswf.lib.core.Singleton<UIManager>
{
    public static event System.Action onQuitGame;

    public System.Collections.Generic.Stack<IBackButtonListener> backButtonListeners = new System.Collections.Generic.Stack<IBackButtonListener>();

    /// <summary>
    /// The toggle group of each shop category, so one item of a category is selected at a time.
    /// </summary>
    public System.Collections.Generic.Dictionary<Item.Category, int> itemGroupDictionary = new System.Collections.Generic.Dictionary<Item.Category, int>()
    {
        { Item.Category.Hair, 1 },
        { Item.Category.FacialHair, 2 },
        { Item.Category.TrainingKit, 3 },
        { Item.Category.Boots, 4 },
        { Item.Category.Trainer, 5 },
        { Item.Category.Agent, 6 },
        { Item.Category.Iap, 7 },
    };

    public void AddBackButtonListener(IBackButtonListener listener)
    {
        backButtonListeners.Push(listener);
    }

    /// <summary>
    /// The top listener, taken off the stack when asked; null when there is none.
    /// </summary>
    public IBackButtonListener GetLastBackButtonListener(bool remove)
    {
        if (backButtonListeners.Count == 0)
        {
            return null;
        }
        return remove ? backButtonListeners.Pop() : backButtonListeners.Peek();
    }

    void Update()
    {
        if (!Input.GetKeyDown(KeyCode.Escape))
        {
            return;
        }
        IBackButtonListener listener = GetLastBackButtonListener(false);
        if (listener != null)
        {
            listener.OnBackButton();
        }
        else if (onQuitGame != null)
        {
            onQuitGame();
        }
    }
}
