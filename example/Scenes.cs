// The scene data that Unity would load: each scene's objects, their inspector values and the UI
// buttons' onClick wiring. Art and sounds are blank named placeholders.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder creates its objects with new GameObject, which adds them to Engine.objects at once.
/// Engine.Load runs the builder with its loading flag set, so no Awake or OnEnable fires until the
/// whole scene exists and Load refreshes the root objects in creation order.
/// </summary>
public static class Scenes
{
	static readonly string[] coinPacks = { "100cadecoins", "300cadecoins", "1000cadecoins", "3000cadecoins", "10000cadecoins" };

	/// <summary>
	/// Must run before the first Engine.Load, which looks a scene up by name in this list.
	/// Application.LoadLevel(int) indexes the same list, so TheMenu is 0, Levels 1 and Retry 2.
	/// </summary>
	public static void Register()
	{
		Engine.AddScene("TheMenu", Menu);
		Engine.AddScene("Levels", Levels);
		Engine.AddScene("Retry", Retry);
	}

	/// <summary>
	/// A RectTransform among the types replaces the plain Transform. A null parent leaves the
	/// object at the root, and the Refresh that SetParent triggers does nothing while a scene is
	/// loading.
	/// </summary>
	static GameObject Make(string name, Transform parent, params Type[] types)
	{
		GameObject g = new GameObject(name, types);
		g.transform.SetParent(parent);
		return g;
	}

	/// <summary>
	/// anchorMax (1,1) with anchorMin left at (0,0) stretches the panel over its parent, so its
	/// rect is the parent's size. SetActive comes last, so a hidden panel is hidden before any of
	/// its children are added.
	/// </summary>
	static GameObject Panel(string name, Transform parent, bool active)
	{
		GameObject g = Make(name, parent, typeof(RectTransform));
		RectTransform rt = (RectTransform)g.transform;
		rt.anchorMax = new Vector2(1, 1);
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// Player's click command finds a button by the text of a direct child's Text, and this child
	/// is what makes the button reachable. The generic return lets the caller chain on the
	/// component it passed in.
	/// </summary>
	static T Labelled<T>(T component, string text) where T : Component
	{
		Make("Label", component.transform, typeof(RectTransform)).AddComponent<Text>().text = text;
		return component;
	}

	/// <summary>
	/// The arguments are stored with the listener. Engine.Call passes only as many of them as the
	/// target method takes, so any extra ones are dropped.
	/// </summary>
	static Button UIButton(string label, Transform parent, MonoBehaviour target, string method, params object[] arguments)
	{
		Button button = Labelled(Make(label + " Button", parent, typeof(RectTransform)).AddComponent<Button>(), label);
		button.onClick.AddListener(target, method, arguments);
		return button;
	}

	/// <summary>
	/// Passing false makes a hidden text object. Score and EndMessage in Retry start this way.
	/// </summary>
	static TextMesh Words(string name, Transform parent, string text, bool active = true)
	{
		GameObject g = Make(name, parent);
		g.SetActive(active);
		TextMesh mesh = g.AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	/// <summary>
	/// A world-space button for TouchInput. Its 3×1 collider is centred on (x, y), so a pointer
	/// hits it within 1.5 units sideways and 0.5 units up or down. The up and down states swap
	/// sprite and text, and the text lives on a child TextMesh. The BasicUIButton is returned so
	/// the caller can set its kind.
	/// </summary>
	static BasicUIButton TouchButton(string name, Transform parent, float x, float y)
	{
		GameObject g = Make(name, parent);
		g.transform.position = new Vector3(x, y, 0);
		g.AddComponent<BoxCollider2D>().size = new Vector2(3, 1);
		ButtonOLD button = g.AddComponent<ButtonOLD>();
		button.upSprite = g.AddComponent<SpriteRenderer>().sprite = new Sprite("button_up");
		button.downSprite = new Sprite("button_down");
		button.haveText = true;
		button.upText = name;
		button.downText = "[" + name + "]";
		button.upTextColor = new Color(1, 1, 1);
		button.downTextColor = new Color(0.5f, 0.5f, 0.5f);
		button.text = Words(name + " Label", g.transform, name);
		return g.AddComponent<BasicUIButton>();
	}

	/// <summary>
	/// Tagged MainCamera so that Camera.main finds it. With orthographicSize 5 on the 800×480
	/// screen, the view spans x ±8.33 and y ±5. For example, Rate at (-5, 3) lands at viewport
	/// (0.2, 0.8), which is screen (160, 384), where Player's tap presses.
	/// </summary>
	static GameObject Camera()
	{
		GameObject g = new GameObject("Main Camera") { tag = "MainCamera" };
		g.transform.position = new Vector3(0, 0, -10);
		g.AddComponent<Camera>();
		g.AddComponent<TouchInput>();
		return g;
	}

	/// <summary>
	/// Tagged Manager, with an AdsCaller, in every scene. Each scene adds its own managers to this
	/// object.
	/// </summary>
	static GameObject Manager()
	{
		GameObject g = new GameObject("Manager") { tag = "Manager" };
		g.AddComponent<AdsCaller>();
		return g;
	}

	static void Menu()
	{
		Camera();
		// After the load, roots are refreshed in creation order. The Awake of setAppstore
		// therefore runs before the Awake of every object built after Settings, so those objects
		// find the store keys already in PlayerPrefs.
		GameObject settings = new GameObject("Settings");
		setAppstore store = settings.AddComponent<setAppstore>();
		store.appstore = "amazon";
		store.moreGamesPage_googlePlay = "market://search?q=pub:Developer";
		store.moreGamesPage_amazon = "amzn://apps/android?s=Developer";
		store.moreGamesPage_ios = "itms-apps://itunes.apple.com/developer/id0";
		store.rateGameLink_googlePlay = "market://details?id=com.developer.game";
		store.rateGameLink_amazon = "amzn://apps/android?p=com.developer.game";
		store.rateGameLink_ios = "itms-apps://itunes.apple.com/app/id0";
		store.amazon_amazonAdsID = "AMAZON_ADS_ID";
		settings.AddComponent<setApplovin>().applovin_key = "APPLOVIN_SDK_KEY";

		// The persistent objects come with the first load only, as a boot scene would bring them.
		if (!GameObject.Find("IAPPersistentObject"))
		{
			// GameObject.Find sees only active objects. These objects are built again if the IAP
			// object from an earlier load is gone or hidden.
			new GameObject("ChartboostPersistentObject").AddComponent<ChartboostPersistentObject>();
			new GameObject("AmazonAdsPersistentObject").AddComponent<AmazonAdsPersistentObject>();
			IAPPersistentObject iap = new GameObject("IAPPersistentObject").AddComponent<IAPPersistentObject>();
			// Both stores get the very same static array of five products.
			iap.googleIABProductIDs = iap.amazonProductIDs = coinPacks;
			iap.googleBase64Key = "GOOGLE_PUBLIC_KEY";
		}
		new GameObject("CoinMultiplier").AddComponent<CoinMultiplier>();
		// The TextMesh is given at construction, because CoinManager.Refresh reads it with
		// GetComponent and has nothing to write into without it.
		new GameObject("CoinManager", typeof(TextMesh)).AddComponent<CoinManager>();

		GameObject manager = Manager();
		manager.AddComponent<GameManager>().isMenu = true;
		manager.AddComponent<UImanager>().isMenu = true;
		GenericButtons buttons = manager.AddComponent<GenericButtons>();
		buttons.googlePromo = "market://details?id=com.developer.promo";
		buttons.amazonPromo = "amzn://apps/android?p=com.developer.promo";
		buttons.iosPromo = "itms-apps://itunes.apple.com/app/id1";

		// The touch buttons form a column at x = -5, spaced 1.5 apart. Their 1-unit-high colliders
		// do not overlap.
		TouchButton("Rate", null, -5, 3).isRate = true;
		TouchButton("More", null, -5, 1.5f).isMore = true;
		BasicUIButton promote = TouchButton("Promote", null, -5, 0);
		promote.isPromote = true;
		promote.storeList.AddRange(new[] { buttons.googlePromo, buttons.amazonPromo, buttons.iosPromo });
		promote.StoreID = 1;
		BasicUIButton record = TouchButton("Record", null, -5, -1.5f);
		record.isEveryPlay = true;
		record.everyPlayObject = new GameObject("Recorder");
		record.onRecord = new Sprite("record_on");
		record.offRecord = new Sprite("record_off");

		// Every string argument reaches GenericButtons.LoadScene or OpenGamePromotion unchanged.
		// How "this scene" is read is up to that method.
		Transform canvas = Make("Canvas", null, typeof(RectTransform)).transform;
		UIButton("LEVELS", canvas, buttons, "LoadScene", "Levels");
		UIButton("SCORE GAME", canvas, buttons, "LoadScene", "Retry");
		UIButton("RELOAD", canvas, buttons, "LoadScene", "this scene");
		UIButton("MORE GAMES", canvas, buttons, "MoreGame");
		UIButton("RATE US", canvas, buttons, "RateGame");
		UIButton("PROMO", canvas, buttons, "openPromo");
		UIButton("ESCAPE THE SNIPER", canvas, buttons, "OpenGamePromotion", "escape the sniper");
		UIButton("NEW GAME", canvas, buttons, "OpenGamePromotion", "newgame");
		UIButton("WEBSITE", canvas, buttons, "OpenURL", "http://www.developer.example");
		UIButton("REMOVE ADS", canvas, buttons, "RemoveAds");
		UIButton("EXIT", canvas, buttons, "ShowChartBoostOnExit");
		UIButton("QUIT", canvas, buttons, "ExitGame");
	}

	/// <summary>
	/// No camera is built here. This scene has no TouchInput and is driven through the UI buttons
	/// and messages only.
	/// </summary>
	static void Levels()
	{
		GameObject manager = Manager();
		GenericButtons buttons = manager.AddComponent<GenericButtons>();
		JoyrideManager game = manager.AddComponent<JoyrideManager>();
		JoyrideLevelManager levels = manager.AddComponent<JoyrideLevelManager>();
		MainLevelManager main = manager.AddComponent<MainLevelManager>();
		main.gameLevelManager = manager;
		levels.lastLevel = 3;
		// Twenty level objects are taken out of the scene as prefabs, so Find and the per-frame
		// updates never reach them until a copy is instantiated.
		for (int i = 1; i <= 20; i++) levels.levelList.Add(Engine.Prefab(new GameObject("Level" + i)));
		game.attempts = 5;
		game.bg1 = new Sprite("bg1");
		game.bg2 = new Sprite("bg2");
		game.bg3 = new Sprite("bg3");
		game.background = new GameObject("Background").AddComponent<SpriteRenderer>();
		game.background.sprite = game.bg1;
		levels.objToDelete.Add(new GameObject("Title"));
		// The assignment inside Add makes the same Tutorial object both game.tuto and an entry of
		// objToShow, hidden at first.
		levels.objToShow.Add(game.tuto = new GameObject("Tutorial"));
		game.tuto.SetActive(false);

		Transform canvas = Make("Canvas", null, typeof(RectTransform)).transform;
		((RectTransform)canvas).sizeDelta = new Vector2(480, 800);
		// The hidden template sits at the top left (90, -90), sized 80×80. GenerateButton copies
		// it xNum × yNum = 4 × 5 = 20 times, one for each level prefab, 100 apart.
		game.startUI = Panel("LevelSelect", canvas, true);
		GameObject grid = Panel("Grid", game.startUI.transform, true);
		GameObject template = Make("LevelButton", grid.transform, typeof(RectTransform));
		RectTransform rt = (RectTransform)template.transform;
		rt.anchorMin = rt.anchorMax = new Vector2(0, 1);
		rt.anchoredPosition = new Vector2(90, -90);
		rt.sizeDelta = new Vector2(80, 80);
		LevelButton levelButton = template.AddComponent<LevelButton>();
		levelButton.lvlMgr = main;
		// The label is empty here. Clicking a copy calls setLevel on that copy's own LevelButton,
		// because Copy remaps references inside the object.
		Labelled(template.AddComponent<Button>(), "").onClick.AddListener(levelButton, "setLevel");
		template.SetActive(false);
		GenerateButton generate = grid.AddComponent<GenerateButton>();
		generate.butPref = template;
		generate.lvlMgr = main;
		generate.xNum = 4;
		generate.yNum = 5;
		generate.xSpacing = generate.ySpacing = 100;

		// The in-game, over and next-level panels start hidden under the canvas. The five Life
		// images are children of the in-game panel.
		game.inGameUI = Panel("GamePanel", canvas, false);
		game.levelText = Make("LevelText", game.inGameUI.transform, typeof(RectTransform)).AddComponent<Text>();
		for (int i = 1; i <= 5; i++) game.lifeImageList.Add(Make("Life" + i, game.inGameUI.transform, typeof(RectTransform)).AddComponent<Image>());
		game.overUI = Panel("OverPanel", canvas, false);
		UIButton("RETRY", game.overUI.transform, buttons, "LoadScene", "this level");
		UIButton("MENU", game.overUI.transform, buttons, "LoadScene", "TheMenu");
		game.nextLvlUI = Panel("NextLevelPanel", canvas, false);
		// The int 0 is stored as the argument and passed to StartLevel if that method takes a
		// parameter.
		UIButton("NEXT", game.nextLvlUI.transform, levels, "StartLevel", 0);
		UIButton("MENU", game.nextLvlUI.transform, buttons, "LoadScene", "TheMenu");
	}

	static void Retry()
	{
		GameObject camera = Camera();
		GameObject manager = Manager();
		GameManager gameManager = manager.AddComponent<GameManager>();
		manager.AddComponent<UImanager>();
		RetryManager retry = manager.AddComponent<RetryManager>();
		// These fixed starting values are set on the component directly.
		retry.isGame = true;
		retry.life = 3;
		retry.distance = 120;
		retry.coins = 15;
		retry.scoreText = Words("Score", null, "", false);
		GameObject bestPanel = new GameObject("BestPanel");
		bestPanel.SetActive(false);
		// Best is active itself but sits under the hidden BestPanel, so it stays out of
		// activeInHierarchy until the panel is shown.
		retry.bestText = Words("Best", bestPanel.transform, "");
		retry.endMessage = Words("EndMessage", null, "GAME OVER", false);
		// The chained assignment makes GameManager and RetryManager share one Tutorial object, and
		// likewise one EndScreen below.
		gameManager.tutoObj = retry.tutoObj = new GameObject("Tutorial");
		TouchButton("Tuto", retry.tutoObj.transform, 0, -3).isTuto = true;
		gameManager.overUI = retry.overUI = new GameObject("EndScreen");
		retry.overUI.SetActive(false);
		TouchButton("Play", retry.overUI.transform, -2, -3).isPlay = true;
		TouchButton("Exit", retry.overUI.transform, 2, -3).isExit = true;
		UIButton("GO", Make("Canvas", null, typeof(RectTransform)).transform, retry, "enableGame");

		// The sparks of the plane's crash, shown with the end message.
		ParticleExplosion explosion = Make("Explosion", retry.endMessage.transform).AddComponent<ParticleExplosion>();
		// It is a child of EndMessage, so it stays inactive until the end message is shown.
		explosion.canExplode = true;
		explosion.partNum = 6;
		explosion.explosionColor1 = new Color(1, 0.3f, 0);
		explosion.explosionColor2 = new Color(1, 1, 0);
		// Components added after Prefab get no Awake, because the object is no longer in the
		// scene. Only instantiated copies are woken.
		explosion.pixPref = Engine.Prefab(new GameObject("Pixel", typeof(SpriteRenderer)));
		ParticlePixel pixel = explosion.pixPref.AddComponent<ParticlePixel>();
		pixel.speedAmounts = new Vector2(2, 4);
		pixel.scaleAmounts = new Vector2(0.5f, 1);
		pixel.colorAmounts = new Vector2(1, 2);

		GameObject plane = new GameObject("Plane");
		plane.transform.position = new Vector3(3, 1, 0);
		plane.AddComponent<Rigidbody2D>().velocity = new Vector2(10, 0);
		GameObject engine = Make("PlaneSound", plane.transform);
		// Starts silent. SoundOfPlan alone decides what plays.
		engine.AddComponent<AudioSource>().volume = 0;
		SoundOfPlan sound = engine.AddComponent<SoundOfPlan>();
		sound.launch = new AudioClip("launch");
		sound.fly = new AudioClip("fly");
		sound.smash = new AudioClip("smash");
		sound.coin = new AudioClip("coin");
		SmokeEmitter smoke = Make("Exhaust", plane.transform).AddComponent<SmokeEmitter>();
		smoke.timeBetween = 0.1f;
		smoke.smokePref = Engine.Prefab(new GameObject("Smoke", typeof(SpriteRenderer), typeof(RemoveSmoke)));

		// The camera is built first in Retry, so it is also the one that Player's ScreenPoint
		// finds.
		SmoothCamera2D follow = camera.AddComponent<SmoothCamera2D>();
		follow.target = plane.transform;
		follow.indicator = new GameObject("Indicator").transform;
	}
}
