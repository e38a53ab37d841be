/*
 * Checks the player profile, its equipment and boosters, saved settings and mood faces. Every test
 * takes the player from the GameManager singleton; Restart swaps in a fresh instance that is
 * loaded from what SaveManager stored. Boosters change stats through StatsBoosts, and their uses
 * are counted by SaveManager's item durations.
 */
using com.kleberswf.lib.core;
using Xunit;

namespace Soccer.Tests
{
    public class PlayerTests : GameTest
    {
        /// <summary>
        /// The GameManager's current player; after Restart this is a new instance loaded from the
        /// save.
        /// </summary>
        private static Player NewPlayer()
        {
            return Singleton<GameManager>.Instance.player;
        }

        [Fact]
        public void ProfileSurvivesARestart()
        {
            Player player = NewPlayer();
            player.PlayerName = "LEO";
            // Starting from 100000 money, 500 footbucks, 100 energy, 50 mood and 20 strength,
            // these changes give the values asserted after the restart.
            player.UpdateMoney(-500);
            player.UpdateFootbucks(25);
            player.UpdateEnergy(-30);
            player.UpdateMood(20);
            player.UpdateStat(AttributType.Strength, 4);
            player.UpdateRecord(Player.RECORDS_GOAL, 3);
            player.UpdateTrophy(2, true);
            player.SetTeam("Coral Bay FC");
            player.Equipment.SetItem(Item.Category.Hair, "player_hair_mohawk");
            // Saved before restarting, so the loaded player can read the changes back.
            SaveManager.Save();

            Restart();
            Player loaded = NewPlayer();

            Assert.NotSame(player, loaded);
            Assert.Equal("LEO", loaded.PlayerName);
            Assert.Equal(99500, loaded.Money);
            Assert.Equal(525, loaded.Footbucks);
            Assert.Equal(70, loaded.Energy);
            Assert.Equal(70, loaded.Mood);
            Assert.Equal(24, loaded.BaseStrength);
            Assert.Equal(3, loaded.records[Player.RECORDS_GOAL]);
            Assert.True(loaded.trophy[2]);
            Assert.Equal("Coral Bay FC", loaded.CurrentTeamName);
            Assert.Equal("player_hair_mohawk", loaded.Equipment.GetItem(Item.Category.Hair).id);
        }
    
        [Fact]
        public void BoosterAddsItsBonusUntilItsDurationRunsOut()
        {
            Player player = NewPlayer();
            // The base 15 speed plus 2 from the default equipment gives 17.
            Assert.Equal(15 + 2, (int)player.StatsBoosts.GetModifiedStats(Stats.StatsType.Speed));

            Booster boots = (Booster)ItemDataManager.Instance.GetItem("boot_003");
            // Two uses left before the boots go on.
            SaveManager.SetItemDuration(boots.id, 2);
            player.Equipment.SetItem(Item.Category.Boots, boots);
            player.StatsBoosts.ChangeBooster(boots);
            // 10% on every stat, and 3 more strength before the percentage.
            Assert.Equal(25, (int)player.StatsBoosts.GetModifiedStats(Stats.StatsType.Strength));
            Assert.Equal(16, (int)player.StatsBoosts.GetModifiedStats(Stats.StatsType.Speed));

            string depleted = null;
            System.Action<string> onDepleted = id => depleted = id;
            GameEventsManager.OnItemDepleted += onDepleted;
            player.Equipment.ReduceBoosterDuration(Item.Category.Boots);
            // One use taken from two leaves 1; the 10 beside it is the count that a purchase of
            // these boots gives.
            Assert.Equal(new[] { 1, 10 }, player.Equipment.GetBoosterDuration(Item.Category.Boots));
            // The last use: the boots are taken from the save, OnItemDepleted names them, and the
            // default boots go back on.
            player.Equipment.ReduceBoosterDuration(Item.Category.Boots);
            GameEventsManager.OnItemDepleted -= onDepleted;

            Assert.Equal("boot_003", depleted);
            Assert.False(SaveManager.HasItem("boot_003"));
            Assert.True(player.Equipment.IsEquipped(Item.Category.Boots, Player.DEFAULT_BOOTS_ID));
            // Back to the default numbers: strength 20 and speed 17 again.
            Assert.Equal(20, (int)player.StatsBoosts.GetModifiedStats(Stats.StatsType.Strength));
            Assert.Equal(17, (int)player.StatsBoosts.GetModifiedStats(Stats.StatsType.Speed));
        }

        [Fact]
        public void DefaultBoostersNeverRunOut()
        {
            Player player = NewPlayer();
            player.SetDefaultAllEquipments();
            // Default boots have a duration of -1, and a reduction leaves them owned.
            player.Equipment.ReduceBoosterDuration(Item.Category.Boots);

            Assert.True(SaveManager.HasItem(Player.DEFAULT_BOOTS_ID));
            Assert.Equal(-1, SaveManager.GetItemDuration(Player.DEFAULT_BOOTS_ID));
            Assert.True(player.Equipment.IsEquipped(Item.Category.Hair, "player_hair_striker"));
            // The default set leaves the agent slot empty.
            Assert.Null(player.Equipment.GetItem(Item.Category.Agent));
        }

        [Fact]
        public void ASlotEquipsItsItemsByIdAndIgnoresUnknownOnes()
        {
            Item.Category category = Item.Category.Boots;
            string itemId = "boot_002";
            System.Type type = typeof(Boots);
            Equipment equipment = NewPlayer().Equipment;
            Item equipped = null;
            System.Action<Item> onEquipped = item => equipped = item;
            GameEventsManager.OnItemEquipped += onEquipped;
            // Equipping by id looks up the item and raises OnItemEquipped with an object of the
            // matching Boots type.
            equipment.SetItem(category, itemId);
            GameEventsManager.OnItemEquipped -= onEquipped;

            Assert.IsType(type, equipped);
            Assert.Equal(category, equipped.GetCategory());
            Assert.True(equipment.IsEquipped(category, itemId));

            // An unknown id changes nothing, but an empty one clears the slot.
            equipment.SetItem(category, "no_such_item");
            Assert.True(equipment.IsEquipped(category, itemId));
            equipment.SetItem(category, string.Empty);
            Assert.False(equipment.IsEquipped(category, itemId));
        }

        [Fact]
        public void AnEnumOrAStructSavedAsASettingLoadsBack()
        {
            // An enum, a Vector3 and an int are each saved and read back; the second argument to
            // Load is the value for a missing key.
            SSBall.PersistanceManager.Save("Phase", SeasonPhase.End);
            SSBall.PersistanceManager.Save("Spot", new UnityEngine.Vector3(1, 2, 3));
            SSBall.PersistanceManager.Save("Count", 5);

            Assert.Equal(SeasonPhase.End, SSBall.PersistanceManager.Load("Phase", SeasonPhase.Start));
            Assert.Equal(new UnityEngine.Vector3(1, 2, 3), SSBall.PersistanceManager.Load("Spot", UnityEngine.Vector3.zero));
            Assert.Equal(5, SSBall.PersistanceManager.Load("Count", 0));
        }

        [Fact]
        public void MoodFacesFollowTheThresholds()
        {
            // Values up to and including 25, negatives among them, share the lowest face; 26 moves
            // up one.
            Assert.Equal("UI/mood25", Player.GetMoodFaceByValue(-10));
            Assert.Equal("UI/mood25", Player.GetMoodFaceByValue(25));
            Assert.Equal("UI/mood50", Player.GetMoodFaceByValue(26));
            Assert.Equal("UI/mood75", Player.GetMoodFaceByRatio(0.62f));
            // Above 100 no face matches and the result is empty.
            Assert.Equal(string.Empty, Player.GetMoodFaceByValue(101));
            Assert.Equal(25, Player.GetMoodThresholdPercentage(0));

            Player player = NewPlayer();
            // Mood is clamped to 0 to 100, so 200 stops at 100 and -150 stops at 0.
            player.UpdateMood(200);
            Assert.Equal(100, player.Mood);
            Assert.Equal("UI/mood100", player.GetMoodFace());
            player.UpdateMood(-150);
            Assert.Equal(0, player.Mood);
            Assert.Equal(0, player.GetCurrentMoodThresholdIndex());
        }
    }
}
