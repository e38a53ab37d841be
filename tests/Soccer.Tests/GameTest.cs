using System;
using System.IO;
using System.Reflection;
using SSBall;
using UnityEngine;

namespace Soccer.Tests
{
    /// <summary>
    /// Starts each test on an empty save in a file of its own, with no objects and fresh statics.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        private static readonly string prefsFile = Path.Combine(Path.GetTempPath(), "soccer-tests-" + Environment.ProcessId + ".json");

        protected GameTest()
        {
            Environment.SetEnvironmentVariable("SOCCER_PREFS", prefsFile);
            PlayerPrefs.Reload();
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();
            Restart();
        }

        public virtual void Dispose()
        {
            GameLoop.Reset();
        }

        /// <summary>The game quits, as the player does (PlayerPrefs are written): every object and the
        /// statics go, the save stays. The next use of the game starts it again.</summary>
        protected static void Restart()
        {
            GameLoop.Quit();
            GameLoop.Reset();
            PlayerPrefs.Save();
            PlayerPrefs.Reload();
            SetStatic(typeof(SaveManager), "_player", null);
            SetStatic(typeof(SaveManager), "_itemDurations", null);
            MissionManager.CurrentMainMission = null;
            MissionManager.CurrentSubMission.Clear();
            TournamentController.isInitialized = false;
            GameValues.matchMode = MatchMode.Normal;
            I2.Loc.LocalizationManager.CurrentLanguage = "English";
            ((System.Collections.Generic.HashSet<string>)typeof(IapManager).GetField("purchased", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(IapManager.instance)).Clear();
        }

        /// <summary>The game object that the Splash scene keeps across scenes (localization on), and the
        /// host's scenes.</summary>
        protected static void HostGame()
        {
            GameObject game = new GameObject("Game");
            game.AddComponent<SceneController>();
            game.AddComponent<Soccer.Localization.SoccerLocalizationController>().isLocalizationEnabled = true;
            Host.Scenes.Register();
        }

        protected static void SetStatic(Type type, string field, object value)
        {
            type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).SetValue(null, value);
        }
    }
}
