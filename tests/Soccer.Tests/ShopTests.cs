/*
 * Buys items through the menu shop and checks balances, owned items, equipment and item uses.
 * Choose opens the shop, picks a tab and an item, and presses Buy, after which each test either
 * confirms or reads the pop-up. Items paid with real money are only credited once IapManager marks
 * them as purchased.
 */
using System.Linq;
using com.kleberswf.lib.core;
using UnityEngine;
using Xunit;

namespace Soccer.Tests
{
    public class ShopTests : MainMenuSceneTest
    {
        /// <summary>
        /// Leaves the purchase pop-up open for the caller to read or confirm.
        /// </summary>
        private void Choose(string tab, string item)
        {
            Click("ShopTab");
            Click(tab);
            Find<UIToggle>(item).value = true;
            Click("Buy");
        }

        [Fact]
        public void AnItemBoughtWithMoneyIsPaidOwnedAndEquipped()
        {
            int money = player.Money;
            // Mohawk costs 2000 money and is affordable from the starting balance, so the buy view
            // shows.
            Choose("HairTab", "Mohawk");
            // Money prices are shown in yellow.
            Assert.Equal("[FFF800]2000[-]", Find<UILabel>("Price").text);
            Assert.True(Find("CanBuy").activeSelf);
            Click("Confirm");

            Assert.Equal(money - 2000, player.Money);
            Assert.True(SaveManager.HasItem("player_hair_mohawk"));
            Assert.True(player.Equipment.IsEquipped(Item.Category.Hair, "player_hair_mohawk"));
            Assert.Null(Find("PurchaseConfirmationNonIap"));
        }

        [Fact]
        public void ABoosterBoughtWithFootbucksCountsItsUses()
        {
            // Sets footbucks to exactly 100 by adding the difference, which is the Golden Boots'
            // price, so the balance ends at 0.
            player.UpdateFootbucks(100 - player.Footbucks);
            Choose("BootsTab", "Golden Boots");
            Click("Confirm");

            Assert.Equal(0, player.Footbucks);
            Assert.Equal(10, SaveManager.GetItemDuration("boot_003"));
            // 10% on every stat and 3 more strength: (20 + 3) x 1.1.
            Assert.Equal(25, (int)player.StatsBoosts.GetModifiedStats(Stats.StatsType.Strength));
        }

        [Fact]
        public void ABoughtBoosterShowsItsBonusAndAnOwnedOneKeepsItsUsesLeft()
        {
            Choose("BootsTab", "Speed Boots");
            Click("Confirm");
            // The stats panel shows the base 15 speed plus 5 from the Speed Boots.
            Assert.Equal(15 + 5, Context<Soccer.binding.contexts.PlayerStatsGuiContext>("Stats").Speed);

            // The Physio is already owned with 3 uses; picking it again equips it and leaves its
            // uses at 3.
            SaveManager.SetItemDuration("trainer_002", 3);
            Click("TrainerTab");
            Find<UIToggle>("Physio").value = true;
            Click("Buy");
            Assert.True(player.Equipment.IsEquipped(Item.Category.Trainer, "trainer_002"));
            Assert.Equal(3, SaveManager.GetItemDuration("trainer_002"));
        }

        [Fact]
        public void AShortBalanceBuysNothing()
        {
            // 1000 money is too little for the Fitness Coach, so the pop-up switches to its
            // cannot-buy view, which names the item.
            player.UpdateMoney(1000 - player.Money);
            Choose("TrainerTab", "Fitness Coach");
            Assert.True(Find("CannotBuy").activeSelf);
            Assert.Equal("Fitness Coach", Find<I2.Loc.LocalizationParamsManager>("CannotBuy").GetParameterValue("ItemName"));
            Click("Confirm");

            // Confirming there takes no money and gives no item.
            Assert.Equal(1000, player.Money);
            Assert.False(SaveManager.HasItem("trainer_001"));
        }

        [Fact]
        public void ARealMoneyItemShowsItsPriceAndIsRefused()
        {
            int footbucks = player.Footbucks;
            Choose("IapTab", "Pile of Footbucks");
            // A real-money price is shown in dollars, and confirming it credits nothing.
            Assert.Equal("$0.99", Find<UILabel>("Price").text);
            Click("Confirm");

            Assert.Equal(footbucks, player.Footbucks);
        }

        [Fact]
        public void PopUpButtonsDoWhatTheySay()
        {
            int footbucks = player.Footbucks;
            Find<UIBoostView>("_uiBoostView").ShowStarterPackNotification();
            GameLoop.Run(0.5f);
            // The starter pack shows $4.99, and Buy credits nothing while it is unpaid.
            Assert.Equal("$4.99", Find<UILabel>("Price").text);
            Click("Buy");
            Assert.Equal(footbucks, player.Footbucks);

            // Paid for (a test's own call): the pack's footbucks are credited.
            IapManager.instance.MarkPurchased(IapManager.StarterPackProductId);
            Find<UIBoostView>("_uiBoostView").ShowStarterPackNotification();
            GameLoop.Run(0.5f);
            Click("Buy");
            Assert.Equal(footbucks + 500, player.Footbucks);

            // The reply window's Tell button opens a mailto link.
            Find<MainMenuNotificationController>("_notificationWindowController").ShowWindow("EnjoyNo");
            Click("Tell");
            Assert.StartsWith("mailto:", Application.openedUrls.Last());
        }
    }
}
