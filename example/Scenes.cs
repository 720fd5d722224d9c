// The game's scenes and prefabs, built in code in place of the Unity editor's scene files, with
// the inspector fields that the game reads. The start and the tests register them with the engine.
using System.Reflection;
using UnityEngine;
using PathologicalGames;

public static class Scenes {
	public static void Register() {
		// Each entry builds a scene's objects. LoadPending calls it and then wakes the new active
		// roots, so every field set here is in place before any Awake.
		Engine.Scenes["Application"] = Bootstrap;
		Engine.Scenes["Splash"] = () => Add<Splash>("Splash");
		Engine.Scenes["MainMenu"] = Menu;
		Engine.Scenes["Level1"] = Level;
		Engine.Scenes["GameGUI"] = Gui;
	}

	static void Bootstrap() {
		App app = Add<App>("App");
		app.gameObject.AddComponent<AudioSource>();
		app.BackroundMusic1 = new AudioClip("BackroundMusic1", 20);
		app.BackroundMusic2 = new AudioClip("BackroundMusic2", 30);
		app.Platform = App.SocialPlatform.GooglePlay;
		app.GameBannerAds = true;
		app.AppAdsObject = Add<AppAds>("AppAds").gameObject;
		app.AppSocialObject = Add<AppSocial>("AppSocial").gameObject;
		Add<UnityAnalyticsIntegration>("UnityAnalytics");
	}

	static void Menu() {
		MainMenu menu = Add<MainMenu>("MainMenu");
		// Fill only handles GameObject and UILabel fields, so the tween field is set by hand
		// first.
		menu.LeadWindow = Add<TweenPosition>("LeadWindow", menu.transform);
		Fill(menu);
		// Fill makes these children active. They are hidden before the scene wakes, so they stay
		// closed until the menu shows them.
		menu.RateAgreeWindow.SetActive(false);
		menu.MessageBuyObject.SetActive(false);
		menu.NameWindowBestFriends.SetActive(false);
	}

	static void Level() {
		HUDText popup = Add<HUDText>("HUDText");
		popup.gameObject.AddComponent<UIFollowTarget>();
		// As a prefab the popup is out of Engine.Objects: it is never found, updated or woken, and
		// serves as the template that HitAdd refers to.
		Engine.Prefab(popup.gameObject);

		ItemBonus bonus = Body(Add<ItemBonus>("ItemBonus"));
		bonus.BonusCount = 1;
		bonus.jumpForce = 5;
		bonus.scrHudTextHit = bonus.gameObject.AddComponent<HUDTextHit>();
		bonus.scrHudTextHit.Count = 1;
		bonus.scrHudTextHit.HitAdd = popup.gameObject;
		bonus.gameObject.AddComponent<HUDTextHit5>().HitAdd = popup.gameObject;
		bonus.gameObject.AddComponent<HUDTextHit10>().HitAdd = popup.gameObject;
		ItemBonusMinus minus = Body(Add<ItemBonusMinus>("ItemBonusMinus"));
		minus.BonusCount = -1;
		minus.jumpForce = 5;
		minus.scrHudTextHit = minus.gameObject.AddComponent<HUDTextHitMinus>();
		minus.scrHudTextHit.Count = -1;
		minus.scrHudTextHit.HitAdd = popup.gameObject;
		// The items become prefabs only after their fields are set. Instantiate copies those
		// values and points scrHudTextHit at the clone's own component, while HitAdd lies outside
		// the copy and keeps the shared popup prefab.
		Transform[] items = { Engine.Prefab(bonus.gameObject).transform, Engine.Prefab(minus.gameObject).transform };

		MainLevel level = Add<MainLevel>("MainLevel");
		float[] delays = { 2, 3, 5, 5, 5 };
		for (int i = 1; i <= 5; i++) {
			Enemy enemy = Add<Enemy>("Enemy" + i);
			enemy.Items = items;
			typeof(MainLevel).GetField("Enemy" + i).SetValue(level, enemy.gameObject);
			// Reflection fills MainLevel's numbered fields: for i = 3 it sets Enemy3 and
			// Enemy3StartTime = delays[2] = 5.
			typeof(MainLevel).GetField("Enemy" + i + "StartTime").SetValue(level, delays[i - 1]);
		}

		PlayerAI player = Body(Add<PlayerAI>("Player"));
		player.gameObject.tag = "Player";
		player.jumpForce = 8;
		player.fireForce = 10;
		player.Snowball = Engine.Prefab(Body(Child("Snowball", null).transform).gameObject).transform;
		Add<Collider2D>("Border").gameObject.tag = "Border";
		// SpawnPool registers itself under poolName in Awake. Awake runs only after this builder
		// returns, so the name is set in time and the pool is "Main".
		Add<SpawnPool>("Main").poolName = "Main";
	}

	static void Gui() {
		GameGUI gui = Add<GameGUI>("GameGUI");
		gui.LifeBar = Add<UIProgressBar>("LifeBar", gui.transform);
		Tutorial2NGUI tutorial2 = Add<Tutorial2NGUI>("Tutorial2", gui.transform);
		Tutorial1NGUI tutorial1 = Add<Tutorial1NGUI>("Tutorial1", gui.transform);
		tutorial1.Tutorial2 = gui.Tutorial2 = tutorial2.gameObject;
		Tutorial0NGUI tutorial0 = Add<Tutorial0NGUI>("Tutorial0", gui.transform);
		tutorial0.Tutorial1 = gui.Tutorial1 = tutorial1.gameObject;
		gui.Tutorial0 = tutorial0.gameObject;
		LevelPauseWindow window = Add<LevelPauseWindow>("LevelPauseWindow", gui.transform);
		window.twPos = window.gameObject.AddComponent<TweenPosition>();
		Fill(window);
		gui.LevelPauseWindow = window.gameObject;
		Child("HudText", gui.transform).tag = "HudText";
		Fill(gui);
		// Wake skips inactive children, so these panels get no Awake until they are first shown.
		foreach (GameObject hidden in new[] { gui.Tutorial0, gui.Tutorial1, gui.Tutorial2, gui.GOWindow, gui.StartMessage }) {
			hidden.SetActive(false);
		}
	}

	static GameObject Child(string name, Transform parent) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go;
	}

	static T Add<T>(string name, Transform parent = null) where T : Component, new() {
		return Child(name, parent).AddComponent<T>();
	}

	static T Body<T>(T c) where T : Component {
		c.gameObject.AddComponent<Rigidbody2D>();
		// The Collider2D is what Engine.Touch hands to the other object's OnTriggerEnter2D, and
		// Rigidbody2D is what AddForce acts on.
		c.gameObject.AddComponent<Collider2D>();
		return c;
	}

	// Each unset GameObject or UILabel field gets a child object named after it.
	static void Fill(MonoBehaviour owner) {
		foreach (FieldInfo f in owner.GetType().GetFields()) {
			// GetFields lists public fields only, so private ones stay null. Example: an unset
			// GameObject field GOWindow gets a child named GOWindow, which GameObject.Find can
			// then see.
			if (f.GetValue(owner) == null && f.FieldType == typeof(GameObject)) {
				f.SetValue(owner, Child(f.Name, owner.transform));
			}
			if (f.GetValue(owner) == null && f.FieldType == typeof(UILabel)) {
				f.SetValue(owner, Add<UILabel>(f.Name, owner.transform));
			}
		}
	}
}
