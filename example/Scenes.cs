// The host's scenes and assets. In Unity these are engine data (scenes, prefabs, art and sound); here
// they are built in code, with the game's real components, and the art is left blank.
using System;
using GUIs;
using Interfaces;
using Modes;
using Players;
using UIs;
using UnityEngine;
using UnityEngine.UI;
using Utills;

namespace Example
{
    public static class Scenes
    {
        public static void RegisterAssets()
        {
            Resources.Register("Skins/GameGUISkin", new GUISkin());
            Resources.Register("Skins/MenuSkin", new GUISkin());
            Resources.Register("Candle/CandlePart", Make("Candle Part", null, typeof(SpriteRenderer)));
            Resources.Register("Candle/CandleTop", Make("Candle Top", null, typeof(SpriteRenderer)));
            Resources.Register("Candle/CandleSteam", Make("Candle Steam", null, typeof(ParticleSystem)));
            Resources.Register("Candle/CandleFlame", Make("Candle Flame", "CandleFlame", typeof(SpriteRenderer), typeof(Collider2D)));
            Resources.Register("Barriers/Circle", Make("Circle", "Barrier", typeof(SpriteRenderer), typeof(Collider2D)));
            Resources.Register("Player/PlayerDestroy", Make("Player Destroy", null, typeof(ParticleSystem)));
        }

        /// <summary>Scene 1 is the menu and scene 2 the game.</summary>
        public static void Build(int scene)
        {
            if (scene == 1)
            {
                BuildMenu();
            }
            else
            {
                BuildGame();
            }
        }

        private static void BuildMenu()
        {
            MenuUI menu = Make("Menu", null, typeof(MenuUI)).GetComponent<MenuUI>();
            // The uGUI buttons and toggles are named after the MenuUI methods that they call.
            GameObject play = Make("PlayModeButton", null, typeof(Text), typeof(Button));
            GameObject stats = Make("ReloadAllData", null, typeof(Text), typeof(Button));
            menu.PlayButtonText = play.GetComponent<Text>();
            menu.PlayButton = play.GetComponent<Button>();
            menu.DataReloadButtonText = stats.GetComponent<Text>();
            menu.DataReloadButton = stats.GetComponent<Button>();
            menu.Players = new[] { Make("Drop", null, typeof(ParticleSystem)).GetComponent<ParticleSystem>() };
            menu.InterfaceObjects = new[] { Make("Logo", null, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>(), Make("Candle", null, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>() };
            menu.Images = new[] { Make("Panel", null, typeof(Image)).GetComponent<Image>() };
            Make("MuteMusicButton", null, typeof(Toggle), typeof(MusicMuteToggle));
            Make("MuteSoundsButton", null, typeof(Toggle), typeof(SoundsMuteToggle));
            Make("Loading Indicator", null, typeof(RectTransform), typeof(LoadingIndicator)).GetComponent<LoadingIndicator>().z = -6f;
        }

        private static void BuildGame()
        {
            GameObject player = Make("Player", "Player", typeof(Rigidbody2D), typeof(Collider2D), typeof(ParticleSystem), typeof(ColorizeParticleSystemOnAwake),
                typeof(PlayerMove), typeof(ScoreCheck), typeof(CrashCheck), typeof(DeadCheck), typeof(OnDestroyShowAdsAndGUI));
            player.GetComponent<PlayerMove>().FlapAmount = 5f;
            player.GetComponent<PlayerMove>().Speed = 3f;
            Make("Trail", null, typeof(Collider2D), typeof(MissCheck)).transform.parent = player.transform;
            GameObject camera = Make("Main Camera", "MainCamera", typeof(Camera), typeof(FollowPlayer));
            camera.GetComponent<FollowPlayer>().Player = player.transform;
            camera.GetComponent<FollowPlayer>().Offset = 4f;
            Make("Background Mover", null, typeof(Collider2D), typeof(BackgroundMover)).transform.parent = camera.transform;
            Make("Mode Controller", "ModeController", typeof(Collider2D), typeof(ModeController)).transform.position = new Vector3(2f, 0f, 0f);
            Make("Interface", "Interface");
            for (int i = 0; i < 3; i++)
            {
                Make("Background " + (i + 1), "Background", typeof(SpriteRenderer), typeof(ColorizeOnAwake), typeof(Collider2D)).transform.position = new Vector3(i * 20f, 0f, 0f);
            }
            Make("GUI", null, typeof(GameGUI), typeof(PauseGUI), typeof(DeadGUI));
        }

        private static GameObject Make(string name, string tag, params Type[] components)
        {
            GameObject gameObject = new GameObject(name) { tag = tag ?? "Untagged" };
            foreach (Type component in components)
            {
                gameObject.AddComponent(component);
            }
            return gameObject;
        }
    }
}
