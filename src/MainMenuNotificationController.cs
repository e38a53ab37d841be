/*
 * Configures and opens the main-menu popups held by the base NotificationWindowController, looking
 * each window up by the name of a WindowId member. Awake runs Setup, which binds the buttons for
 * the exit, rewarded-ad, no-ads and enjoy/rate windows. If the starter pack is not yet purchased,
 * Setup also starts a coroutine that waits for item data and the IAP manager before filling that
 * window. Purchase confirmation splits by item category: IAP items wait behind a loader for a
 * localized store price, and other items are checked against the player's balance to choose a Buy
 * or a Go button. Season-change popups take their league name and sprite from the player's current
 * team.
 */
using I2.Loc;
using kia.ui.notification;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using MovementEffects;
using Fentaza.Ads;
using UnityEngine;
using AdvancedInspector;
using RenlaBex;
using com.kleberswf.lib.core;


public class MainMenuNotificationController : NotificationWindowController {

    private static Action _quitConfirmCallback;
    private static Action _onConfirmAction;
    private static Action _onCancelAction;
    private static Action _onConfirmActionWithId;
    private static Action _onCancelActionWithId;
    private static Action _onConfirmActionWithParams;

    /// <summary>
    /// Each member's ToString() is the key passed to GetWindow and ShowWindow, so renaming a member
    /// changes which window is looked up.
    /// </summary>
    public enum WindowId
    {
        Exit,
        PurchaseConfirmationNonIap,
        PurchaseConfirmationIap,
        StarterPack,
        AdsBoost,
        NoAds,
        SeasonChange,
        TeamPromotion,
        EnjoyQuestion,
        EnjoyYes,
        EnjoyNo,
        EnergyAds
    }

    /// <summary>
    /// The base Awake runs first, then Setup configures the windows once when this component wakes.
    /// </summary>
    protected override void Awake ()
    {
        base.Awake();

        Setup();
    }

    /// <summary>
    /// Setup is exposed to the inspector so it can be run again by hand. Each run calls SetupData
    /// again, and while the starter pack is unpurchased it starts another starter-pack coroutine.
    /// </summary>
    [Inspect]
    public void Setup()
    {
        // -------------
        // Exit 
        // -------------
        INotificationWindow popupQuit = GetWindow(WindowId.Exit.ToString());
        // The exit popup has one button, and it calls QuitGame directly.
        popupQuit.SetupData(new NotificationData()
        {
            title = "Exit",
            messages = new Dictionary<string, string>()
                        {
                            { "Sure", "Are you sure you want to quit?" }
                        },
            notificationButtons = new Dictionary<string, NotificationButton>()
                        {
                            { "Confirm", new NotificationButton("OK", false, QuitGame) }
                        }
        });

        // Watch plays an ad only when the ads controller is initialised and a rewarded video is
        // ready; otherwise the NoAds window opens. On reward, boost time grows and the finished
        // view is reported. The third callback given to ShowRewardedVideo also opens NoAds.
        INotificationWindow adsBoosterWindow = GetWindow(WindowId.AdsBoost.ToString());
        adsBoosterWindow.SetupData(new NotificationData()
        {
            notificationButtons = new Dictionary<string, NotificationButton>()
                        {
                            { "Watch", new NotificationButton("Watch Ads", true, () =>
                                {
                                    if (TTController.IsInit && TTAds.RewardedVideo.IsRewardedVideoReady) {
                                        AdsManager.instance.ShowRewardedVideo(AdsPlace.MAIN_MENU_BOOSTER,
                                            () => {
                                                Singleton<TimeManager>.Instance.IncreaseAdsBoostTime();
                                                GameEventsManager.FinishWatchAds(AdsPlace.MAIN_MENU_BOOSTER);
                                            },
                                            null,
                                            () => ShowWindow(WindowId.NoAds.ToString())
                                            );
                                    } else {
                                        ShowWindow(WindowId.NoAds.ToString());
                                    }
                                }) },
                            { "Cancel", new NotificationButton("Cancel", true, null) }
                        }
        });

        // NoAds only needs a dismiss button, so its action is null.
        INotificationWindow dontHaveAdsToWatch = GetWindow(WindowId.NoAds.ToString());
        dontHaveAdsToWatch.SetupData(new NotificationData()
        {
            notificationButtons = new Dictionary<string, NotificationButton>()
                        {
                            { "Confirm", new NotificationButton("OK", true, null) }
                        }
        });

        // This uses the same readiness gate and the same ad placement as the booster, but the
        // reward adds 20 energy to the player.
        INotificationWindow adsEnergyWindow = GetWindow(WindowId.EnergyAds.ToString());
        adsEnergyWindow.SetupData(new NotificationData()
        {
            notificationButtons = new Dictionary<string, NotificationButton>()
                        {
                            { "Watch", new NotificationButton("Watch Ads", true, () =>
                                {
                                    if (TTController.IsInit && TTAds.RewardedVideo.IsRewardedVideoReady) {
                                        AdsManager.instance.ShowRewardedVideo(AdsPlace.MAIN_MENU_BOOSTER,
                                            () => {
                                                Singleton<GameManager>.Instance.player.UpdateEnergy(20);
                                            },
                                            null,
                                            () => ShowWindow(WindowId.NoAds.ToString())
                                            );
                                    } else {
                                        ShowWindow(WindowId.NoAds.ToString());
                                    }
                                }) }
                        }
        });

        // The follow-up windows are fetched when the button is clicked, not captured here, so
        // EnjoyYes and EnjoyNo are used with whatever data they hold at that moment.
        INotificationWindow enjoyQuestion = GetWindow(WindowId.EnjoyQuestion.ToString());
        enjoyQuestion.SetupData(new NotificationData()
        {
            notificationButtons = new Dictionary<string, NotificationButton>()
                        {
                            { "Yes", new NotificationButton("Yes", true, () => {
                                GetWindow(WindowId.EnjoyYes.ToString()).Show();
                            }) },
                            { "No", new NotificationButton("No", true, () => {
                                GetWindow(WindowId.EnjoyNo.ToString()).Show();
                            }) }
                        }
        });

        INotificationWindow enjoyNo = GetWindow(WindowId.EnjoyNo.ToString());
        enjoyNo.SetupData(new NotificationData()
        {
            notificationButtons = new Dictionary<string, NotificationButton>()
                        {
                            { "Tell", new NotificationButton("Tell Us", true, () => {
                                Singleton<GameReviewController>.Instance.TellUsWhy();
                            }) }
                        }
        });

        // Rate and Never both save true under the ReviewDone key, so either choice marks the
        // review as done.
        INotificationWindow enjoyYes = GetWindow(WindowId.EnjoyYes.ToString());
        enjoyYes.SetupData(new NotificationData()
        {
            notificationButtons = new Dictionary<string, NotificationButton>()
                        {
                            { "Rate", new NotificationButton("Rate", true, () => {
                                Singleton<GameReviewController>.Instance.GoToRatingPage();
                                ES2.Save(true, RenlaBex.StringEnum.GetStringValue(SaveManager.DataKeys.ReviewDone));
                            }) },
							{ "Never", new NotificationButton("Never", true, () => {
                                ES2.Save(true, RenlaBex.StringEnum.GetStringValue(SaveManager.DataKeys.ReviewDone));
                            }) }
                        }
        });

        // -------------
        // Starter Pack
        // -------------
        if (!IapController.IsStarterPackPurchased()) {
            // The starter-pack window runs as a coroutine because it has to wait for item data and
            // the IAP manager to become available.
            Timing.RunCoroutine(_SetupStarterPack());
        }
    }

    /// <summary>
    /// This coroutine polls once per frame until the item data is loaded. It then fills the window
    /// with a "Free" placeholder price, waits for IapManager.instance, and asks for the localized
    /// price. The price callback overwrites the placeholder whenever it arrives. The buttons are
    /// added last.
    /// </summary>
    IEnumerator<float> _SetupStarterPack()
    {
        while (!Singleton<ItemDataManager>.Instance.IsLoaded)
        {
            yield return 0f;
        }

        // The same product id is used for the price query and for the Buy action, so changing it
        // here affects both.
        string starterPackId = "com.fentaza.footballsim.diamondsstarterpacknew";
        NGUINotificationWindow starterPackNotification = GetWindow(WindowId.StarterPack.ToString()) as NGUINotificationWindow;
        starterPackNotification.SetupData(new NotificationData()
        {
            title = "Starter Pack",
            messages = new Dictionary<string, string>()
                        {
                            { "Price", "Free" },
                            { "Description", Singleton<ItemDataManager>.Instance.GetItem("diamondsstarterpacknew").description}
                        }
        });

        // IapManager.instance can still be null at this point, so the coroutine keeps yielding
        // frames until it exists.
        while(IapManager.instance == null)
        {
            yield return 0f;
        }

        // The price arrives asynchronously and replaces only the "Price" message, which leaves the
        // title and description set above untouched.
        IapManager.instance.GetPrice(starterPackId, (localizedPrice) =>
        {
            starterPackNotification.SetupMessage("Price", localizedPrice);
        });

        starterPackNotification.SetupButtons(new Dictionary<string, NotificationButton>()
        {
            { "Skip", new NotificationButton("Skip", true, null) },
            { "Buy", new NotificationButton("Buy", true, () => {
                // On a successful purchase, PurchaseStarterPack is raised.
                IapManager.instance.BuyIap(starterPackId, () => {
                    GameEventsManager.PurchaseStarterPack();
                }, () => {
                }, null);
            })}
        }, true);
    }

    /// <summary>
    /// The window is only shown here. Its content comes from the starter-pack coroutine, so opening
    /// it before that coroutine finishes shows whatever data the window already holds.
    /// </summary>
    public void ShowStarterPackNotification()
    {
        GetWindow(WindowId.StarterPack.ToString()).Show();
    }

    /// <summary>
    /// IAP items need an asynchronous price lookup and so run as a coroutine; other items are
    /// priced in game currency and are handled at once.
    /// </summary>
    public void ShowPurchaseConfirmation(Item item)
    {
        if (item.GetCategory() == Item.Category.Iap)
        {
            Timing.RunCoroutine(_ShowIapPurchaseConfirmation(item));
        }
        else
        {
            _ShowNonIapPurchaseConfirmation(item);
        }
    }

    public void ShowSeasonChange(SeasonPhase seasonPhase)
    {
        // Only Start and End set a title; any other phase leaves it as an empty string.
        string titleString = string.Empty;
        switch (seasonPhase)
        {
            case SeasonPhase.Start:
                titleString = "Starting New Season";
                break;
            case SeasonPhase.End:
                titleString = "Season Ends";
                break;
        }

        Player player = Singleton<GameManager>.Instance.player;
        // With no player, the name falls back to "Division". The name is then parsed
        // case-insensitively into LeagueName, and the enum's ToString() builds the sprite path
        // "league/<enum name>".
        string tournamentNameString = Singleton<GameManager>.Instance.player != null ? TournamentData.GetCurrentTeamLeague(player.CurrentTeamName).TournamentName : "Division";
        LeagueName tournamentNameEnum = (LeagueName)StringEnum.Parse(typeof(LeagueName), tournamentNameString, true);
        INotificationWindow seasonChangeWindow = GetWindow (WindowId.SeasonChange.ToString ());
        seasonChangeWindow.SetupData(new NotificationData()
        {
            title = titleString,
            messages = new Dictionary<string, string>()
                        {
                            { "League", tournamentNameString }
                        },

            notificationSprites = new Dictionary<string, INotificationSprite>()
                        {
                            { "League", new NotificationNguiSprite("league/" + tournamentNameEnum, Singleton<AtlasManager>.Instance.dictionary["UIAtlas"]) }
                        }
        });
        seasonChangeWindow.Show ();
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Money prices are tinted yellow (255, 248, 0), Footbucks prices cyan (0, 234, 255), and any
    /// other currency white. The hex value is wrapped as an NGUI colour tag. For example, a money
    /// price of 500 becomes "[FFF800]500[-]", where "[-]" ends the colour.
    /// </summary>
    private void _ShowNonIapPurchaseConfirmation(Item item)
    {
        Color itemCurrencyColor = Color.white;
        if (item.currency == Item.Currency.Money)
        {
            itemCurrencyColor = new Color(255 / 255f, 248 / 255f, 0);
        }
        else if (item.currency == Item.Currency.Footbucks)
        {
            itemCurrencyColor = new Color(0, 234 / 255f, 255 / 255f);
        }
        string colorHex = "[" + ColorUtility.ToHtmlStringRGB(itemCurrencyColor) + "]";

        NotificationButton confirmationButton;
        // buyItem is true only for Money or Footbucks items whose balance covers the price; any
        // other currency leaves it false.
        bool buyItem = false;
        switch (item.currency) {
            case Item.Currency.Money: buyItem = Singleton<GameManager>.Instance.player.Money >= item.price;
                break;
            case Item.Currency.Footbucks: buyItem = Singleton<GameManager>.Instance.player.Footbucks >= item.price;
                break;
            default:
                break;
        }

        if (buyItem)
        {
            // The balance is checked again when the button is clicked, because it may have changed
            // since the popup opened. On a shortfall the action returns before ObtainItem.
            // Otherwise the price is subtracted, the game is saved, and a spend event is sent. For
            // example, Money 1000 and price 400 leave 600.
            confirmationButton = new NotificationButton("Buy", true, () =>
            {
                Player player = Singleton<GameManager>.Instance.player;
                switch (item.currency)
                {
                    case Item.Currency.Money:
                        if (player.Money >= item.price) {
                            Singleton<GameManager>.Instance.player.UpdateMoney(-item.price);
                            SaveManager.Save();
                            AnalyticsSender.Instance.CurrencyUpdateNonIAPEvent(new TransactionNonIAPAnalyticsData(CurrencyType.COIN, TransactionType.SPEND, item.GetCategory().ToString(), item.id));
                        } else {
                            return;
                        }
                        break;
                    case Item.Currency.Footbucks:
                        if (player.Footbucks >= item.price) {
                        Singleton<GameManager>.Instance.player.UpdateFootbucks(-item.price);
                        SaveManager.Save();
                         AnalyticsSender.Instance.CurrencyUpdateNonIAPEvent(new TransactionNonIAPAnalyticsData(CurrencyType.DIAMOND, TransactionType.SPEND, item.GetCategory().ToString(), item.id));
                        } else {
                            return;
                        }
                        break;
                }

                // The item is granted only after the currency has been deducted and saved.
                GameEventsManager.ObtainItem(item);
            });
        }
        else
        {
            // When the player can't afford the item, the button shows "Go" with an empty action.
            confirmationButton = new NotificationButton("Go", true, () => { });
        }

        NGUINotificationWindow purchaseConfirmationWindow = (NGUINotificationWindow)GetWindow(MainMenuNotificationController.WindowId.PurchaseConfirmationNonIap.ToString());
        // The window's labels must contain "CanBuy" and "CannotBuy". Exactly one of the two is
        // made active, depending on buyItem.
        GameObject labelCanBuy = purchaseConfirmationWindow.labels["CanBuy"].gameObject;
        GameObject labelCannotBuy = purchaseConfirmationWindow.labels["CannotBuy"].gameObject;

        NGUITools.SetActive(labelCanBuy, buyItem);
        NGUITools.SetActive(labelCannotBuy, !buyItem);

        // Parameters go only to the visible label. ItemCurrency is filled only for the cannot-buy
        // text, using the Item.Currency value cast to CurrencyType.
        LocalizationParamsManager paramsManager = buyItem ? labelCanBuy.GetComponent<LocalizationParamsManager>() : labelCannotBuy.GetComponent<LocalizationParamsManager>();
        paramsManager.SetParameterValue("ItemName", item.itemName, true);
        if (!buyItem) {
            paramsManager.SetParameterValue("ItemCurrency", ((CurrencyType)item.currency).ToString(), true);
        }

        // The price message and the currency sprite use the same tint, so the number and the icon
        // match.
        purchaseConfirmationWindow.SetupData(new NotificationData()
        {
            messages = new Dictionary<string, string>()
                        {
                            { "Description", item.description },
                            { "Price", colorHex + item.price + "[-]" }
                        },

            notificationSprites = new Dictionary<string, INotificationSprite>()
                        {
                            { "Item", new NotificationNguiSprite(item.GetCategory() + "/" + item.imageName) },
                            { "Currency", new NotificationNguiSprite("UI/" + StringEnum.GetStringValue(item.currency), Singleton<AtlasManager>.Instance.dictionary["UIAtlas"], itemCurrencyColor) }
                        },

            notificationButtons = new Dictionary<string, NotificationButton>()
                        {
                            { "Confirm", confirmationButton }
                        }
        });

        purchaseConfirmationWindow.Show();
    }

    /// <summary>
    /// The Buy action checks the category again when clicked: it throws SystemException for a
    /// non-IAP item and otherwise hands the item, cast to Iap, to IapController.
    /// </summary>
    private IEnumerator<float> _ShowIapPurchaseConfirmation(Item item)
    {
        NotificationButton confirmButtonData =  new NotificationButton("Buy", true, () =>
        {
            if (item.GetCategory() != Item.Category.Iap)
            {
                throw new SystemException("Item tried to be purchased is not IAP");
            }
            else
            {
                Singleton<IapController>.Instance.BuyIap(item as Iap);
            }
        });

        // priceText stays empty until the store callback fills it. The loader stays visible and
        // the coroutine keeps yielding frames until a non-empty string arrives.
        string priceText = string.Empty;
        // The store product id is a fixed prefix followed by the item's id.
        IapManager.instance.GetPrice("com.fentaza.footballsim." + item.id, (text)=>
        {
            priceText = text;
        });

        MainMenuController.Instance.loaderWindow.Show();
        while (string.IsNullOrEmpty(priceText))
        {
            yield return 0f;
        }
        MainMenuController.Instance.loaderWindow.Hide();

        NGUINotificationWindow purchaseConfirmation = (NGUINotificationWindow)GetWindow(WindowId.PurchaseConfirmationIap.ToString());
        // The "Sure" label receives the item name as its ItemName localization parameter.
        GameObject sureText = purchaseConfirmation.labels["Sure"].gameObject;
        if (sureText != null)
        {
            LocalizationParamsManager paramsManager = sureText.GetComponent<LocalizationParamsManager>();
            paramsManager.SetParameterValue("ItemName", item.itemName , true); 
        }

        // Unlike the non-IAP window, there is no currency sprite and no colour tag here, because
        // the price is the store's localized text.
        purchaseConfirmation.SetupData(new NotificationData()
        {
            messages = new Dictionary<string, string>()
                        {
                            { "Description", item.description },
                            { "Price", priceText }
                        },

            notificationSprites = new Dictionary<string, INotificationSprite>()
                        {
                            { "Item", new NotificationNguiSprite(item.GetCategory() + "/" + item.imageName) },
                        },

            notificationButtons = new Dictionary<string, NotificationButton>()
                        {
                            { "Confirm", confirmButtonData }
                        }
        });

        purchaseConfirmation.Show();
    }
}
