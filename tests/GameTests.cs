// The game, played through the example's scenes as a player and the scene would.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
	public GameTests() { Boot("amazon"); }

	// The menu as the start loads it, with the store the player's build is for.
	static void Boot(string store)
	{
		// Boot resets the engine before anything is registered or loaded; the exit test relies on
		// a second Boot starting the interstitial count and the quit flag over.
		Engine.Reset();
		Scenes.Register();
		Engine.Load("TheMenu");
		// The store is written after the menu loads but before any time passes, so scene code that
		// runs during the 0.05 s wait already sees it.
		PlayerPrefs.SetString("appstore", store);
		Player.Wait(0.05f);
	}

	static void Run(params string[] lines) { foreach (string line in lines) Player.Run(line); }
	static T Get<T>(string name) { return Player.Find(name).GetComponent<T>(); }
	static bool Shown(string name) { return Player.Find(name).activeInHierarchy; }
	/// <summary>
	/// Only whole printed lines match, which is why the tests use StartsWith wherever they check a
	/// prefix.
	/// </summary>
	static int Count(string line) { return Engine.printed.Count(l => l == line); }
	static int Objects(string name) { return Engine.objects.Count(g => g.name == name); }

	[Fact]
	public void TouchButtonFiresOnlyWhenReleasedOverIt()
	{
		// Pressing over Rate shows the down sprite and a bracketed label. Moving to the origin and
		// releasing there must restore both and open nothing; only the later full tap opens the
		// link.
		Engine.Press(Player.ScreenPoint(Player.Find("Rate")));
		Player.Wait(0.05f);
		Assert.Equal("button_down", Get<SpriteRenderer>("Rate").sprite.name);
		Assert.Equal("[Rate]", Get<TextMesh>("Rate Label").text);
		Engine.Move(new Vector3(0, 0, 0));
		Player.Wait(0.05f);
		Engine.Release();
		Player.Wait(0.05f);
		Assert.Equal("button_up", Get<SpriteRenderer>("Rate").sprite.name);
		Assert.Equal("Rate", Get<TextMesh>("Rate Label").text);
		Assert.DoesNotContain(Engine.printed, l => l.StartsWith("OpenURL"));
		Run("tap Rate");
		Assert.Equal(1, Count("OpenURL amzn://apps/android?p=com.developer.game"));
	}

	[Fact]
	public void InGameButtonsCallTheManager()
	{
		// More and Promote each print one OpenURL and Record prints none. The first Record tap
		// leaves the Recorder hidden with the record_on sprite, and the second shows it with
		// record_off.
		Run("tap More", "tap Promote", "tap Record");
		Assert.Equal(new[] { "OpenURL amzn://apps/android?s=Developer", "OpenURL amzn://apps/android?p=com.developer.promo" }, Engine.printed.Where(l => l.StartsWith("OpenURL")));
		Assert.False(Shown("Recorder"));
		Assert.Equal("record_on", Get<SpriteRenderer>("Record").sprite.name);
		Run("tap Record");
		Assert.True(Shown("Recorder"));
		Assert.Equal("record_off", Get<SpriteRenderer>("Record").sprite.name);
		Run("click SCORE GAME", "tap Tuto");
		Assert.False(Shown("Tutorial"));
		Assert.True(Get<GameManager>("Manager").isGame);
		// Three gameOver messages end a score game. Each count of 2 includes the earlier load:
		// SCORE GAME loads Retry once and Boot loads TheMenu once.
		Run("send Manager gameOver", "send Manager gameOver", "send Manager gameOver", "wait 1", "tap Play");
		Assert.Equal(2, Count("scene Retry"));
		Run("send Manager gameOver", "send Manager gameOver", "send Manager gameOver", "wait 1", "tap Exit");
		Assert.Equal(2, Count("scene TheMenu"));
	}

	[Fact]
	public void MenuShowsTheAppLovinInterstitialWithTheStoredKey()
	{
		// The key is read back from PlayerPrefs, and exactly one interstitial is shown while the
		// menu boots.
		Assert.Equal("APPLOVIN_SDK_KEY", PlayerPrefs.GetString("appLovinSDKkey"));
		Assert.Equal(1, Count("AppLovin interstitial"));
	}

	[Fact]
	public void InterstitialShowsThroughThePersistentObjectUnlessBoughtOrAdFree()
	{
		// Of the three ShowChartBoost calls, only the first prints. The purchase flag set to 1
		// blocks the second, and the "noAds" store blocks the third, so the count stays at 1.
		Run("click LEVELS");
		AdsCaller ads = Get<AdsCaller>("Manager");
		ads.ShowChartBoost();
		Assert.Equal(1, Count("Chartboost interstitial Default"));
		PlayerPrefs.SetInt("playerMadeAPurchase", 1);
		ads.ShowChartBoost();
		PlayerPrefs.SetInt("playerMadeAPurchase", 0);
		PlayerPrefs.SetString("appstore", "noAds");
		ads.ShowChartBoost();
		Assert.Equal(1, Count("Chartboost interstitial Default"));
	}

	[Fact]
	public void ExitQuitsAtOnceOrAfterAnAdvert()
	{
		// QUIT quits at once. EXIT shows one interstitial and quits between 1.9 and 2.1 s later,
		// and Escape in Levels does the same between 2.8 and 3.0 s after the key.
		Run("click QUIT");
		Assert.True(Engine.quit);
		Engine.quit = false;
		Run("click EXIT", "wait 1.9");
		Assert.Equal(1, Count("Chartboost interstitial Default"));
		Assert.False(Engine.quit);
		Run("wait 0.2");
		Assert.True(Engine.quit);
		Boot("amazon");
		Run("click LEVELS", "key Escape", "wait 2.8");
		Assert.Equal(1, Count("Chartboost interstitial Default"));
		Assert.False(Engine.quit);
		Run("wait 0.2");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void AmazonBannerShowsForAmazonOnlyAndStays()
	{
		// The banner line with its app key is printed once at boot, its persistent object is still
		// found after moving to Levels, and a "google" boot prints no banner line.
		Assert.Equal(1, Count("Amazon banner shown, app key AMAZON_ADS_ID"));
		Run("click LEVELS");
		Assert.NotNull(GameObject.Find("AmazonAdsPersistentObject"));
		Boot("google");
		Assert.DoesNotContain(Engine.printed, l => l.StartsWith("Amazon banner"));
	}

	[Fact]
	public void StoreLinksFollowTheConfiguredStore()
	{
		AdsCaller ads = Get<AdsCaller>("Manager");
		GenericButtons buttons = Get<GenericButtons>("Manager");
		// Each row gives the store and then the expected More, Rate and promo targets. AdsCaller
		// and GenericButtons both answer MoreGame and RateGame, so s[1] and s[2] each appear
		// twice, in call order.
		string[][] stores = {
			new[] { "google", "market://search?q=pub:Developer", "market://details?id=com.developer.game", "market://details?id=com.developer.promo" },
			new[] { "amazon", "amzn://apps/android?s=Developer", "amzn://apps/android?p=com.developer.game", "amzn://apps/android?p=com.developer.promo" },
			new[] { "ios", "itms-apps://itunes.apple.com/developer/id0", "itms-apps://itunes.apple.com/app/id0", "itms-apps://itunes.apple.com/app/id1" },
			new[] { "windows", "windows", "windows", "windows" } };
		foreach (string[] s in stores)
		{
			PlayerPrefs.SetString("appstore", s[0]);
			Engine.printed.Clear();
			ads.MoreGame(); buttons.MoreGame(); ads.RateGame(); buttons.RateGame(); buttons.openPromo();
			// For "windows" the printed line is the bare string, with no OpenURL prefix.
			string open = s[0] == "windows" ? "" : "OpenURL ";
			Assert.Equal(new[] { open + s[1], open + s[1], open + s[2], open + s[2], open + s[3] }, Engine.printed);
		}
	}

	[Fact]
	public void PromotionsOpenByFirstKeywordElseTheRatingPage()
	{
		// Skipping to the first promo link keeps only the three clicks. A known keyword opens its
		// promo link, WEBSITE opens directly, and an unknown name prints "name can't be found" and
		// falls back to the rating page. Under "windows" a promotion prints nothing.
		Run("click ESCAPE THE SNIPER", "click WEBSITE", "click NEW GAME");
		Assert.Equal(new[] { "OpenURL http://ad.apps.fm/PROMO_LINK_ID_GAME2_AMAZON", "OpenURL http://www.developer.example", "name can't be found", "OpenURL amzn://apps/android?p=com.developer.game" }, Engine.printed.Skip(Engine.printed.IndexOf("OpenURL http://ad.apps.fm/PROMO_LINK_ID_GAME2_AMAZON")));
		PlayerPrefs.SetString("appstore", "windows");
		Engine.printed.Clear();
		Get<GenericButtons>("Manager").OpenGamePromotion("talrono");
		Assert.Empty(Engine.printed);
	}

	[Fact]
	public void LoadSceneByNameOrReloadsThisOne()
	{
		// Levels is build index 1. Five losses end a level game, and RETRY reloads Levels, giving
		// it a second "scene Levels" line.
		Run("click LEVELS");
		Assert.Equal(1, Application.loadedLevel);
		Run("click 1", "send Manager gameOver", "send Manager gameOver", "send Manager gameOver", "send Manager gameOver", "send Manager gameOver", "click RETRY");
		Assert.Equal(2, Count("scene Levels"));
	}

	[Fact]
	public void PurchasesCreditCoinsOnlyWhenPaid()
	{
		foreach (string store in new[] { "google", "amazon" })
		{
			Boot(store);
			Run("wait 5");
			Assert.Contains(Engine.printed, l => l.Contains("queryInventorySucceededEvent") || l.Contains("itemDataRequestFinishedEvent"));
			Run("send IAPPersistentObject TryToConsumeProduct 300cadecoins");
			Assert.Equal(0, PlayerPrefs.GetInt("totalCoins"));
			Assert.Equal(0, PlayerPrefs.GetInt("playerMadeAPurchase"));
			GoogleIAB.pays = AmazonIAP.pays = true;
			Run("send IAPPersistentObject TryToConsumeProduct 300cadecoins");
			Assert.Equal(300, PlayerPrefs.GetInt("totalCoins"));
			Assert.Equal(1, PlayerPrefs.GetInt("playerMadeAPurchase"));
			Assert.Equal(1, Count("Amazon banner hidden"));
			Assert.Equal(1, Count("AdMob banner destroyed"));
		}
	}

	[Fact]
	public void CoinsDisplayIsKeptOnceAndShowsTheTotal()
	{
		GameObject kept = GameObject.Find("CoinMultiplier");
		Run("click RELOAD");
		Assert.Equal(1, Objects("CoinMultiplier"));
		Assert.Same(kept, GameObject.Find("CoinMultiplier"));
		PlayerPrefs.SetInt("totalCoins", 250);
		Run("send CoinMultiplier updateText");
		Assert.Equal("250", Get<TextMesh>("CoinManager").text);
	}

	[Fact]
	public void LevelGridNumbersRowsAndLocksLevelsPastTheLast()
	{
		// With retryLastLevel at 6, buttons 1 to 6 are numbered and the rest have empty text,
		// hence the trailing spaces. Skip(1) passes over the grid's first child, and buttons[7]
		// holds level 8.
		PlayerPrefs.SetInt("retryLastLevel", 6);
		Run("click LEVELS");
		Transform[] buttons = Player.Find("Grid").transform.Cast<Transform>().Skip(1).ToArray();
		Assert.Equal("1 2 3 4 5 6              ", string.Join(" ", buttons.Select(b => b.Cast<Transform>().Single().GetComponent<Text>().text)));
		Assert.Equal(8, buttons[7].GetComponent<LevelButton>().levelNum);
		RectTransform first = (RectTransform)buttons[0], next = (RectTransform)buttons[1], below = (RectTransform)buttons[4];
		// The next column sits 100/480 further right and the fifth button starts a row 100/800
		// lower, so rows hold four buttons. Clicking button 7, which is past the last level, must
		// leave GamePanel hidden.
		Assert.Equal(100f / 480, next.anchorMin.x - first.anchorMin.x, 4);
		Assert.Equal(-100f / 800, below.anchorMin.y - first.anchorMin.y, 4);
		buttons[6].GetComponent<Button>().Click();
		Run("wait 0.1");
		Assert.False(Shown("GamePanel"));
	}

	[Fact]
	public void LevelButtonStartsItsLevel()
	{
		// Starting level 2 shows the panel, the tutorial and the Level2 clone, and hides both the
		// selector and the title.
		Run("click LEVELS", "click 2");
		Assert.Equal("LEVEL: 2", Get<Text>("LevelText").text);
		Assert.True(Shown("GamePanel") && Shown("Tutorial") && Shown("Level2(Clone)"));
		Assert.False(Shown("LevelSelect") || Shown("Title"));
	}

	[Fact]
	public void LevelBackgroundByRangeAndReplay()
	{
		Run("click LEVELS");
		JoyrideLevelManager levels = Get<JoyrideLevelManager>("Manager");
		JoyrideManager game = Get<JoyrideManager>("Manager");
		// Backgrounds change by range: 8 gives bg1, 9 gives bg2 and 17 gives bg3. So bg1 is used
		// below 9, bg2 from 9 to 16, and bg3 from 17 on.
		foreach (int level in new[] { 8, 9, 17 })
		{
			levels.StartLevel(level);
			Assert.Equal(level < 9 ? "bg1" : level < 17 ? "bg2" : "bg3", game.background.sprite.name);
		}
		// StartLevel(0) replays the current level 17, and it leaves only one Level17 clone and one
		// clone in total whose name starts with Level1. When level is 21, the same call returns to
		// Levels instead.
		levels.StartLevel(0);
		Assert.Equal(1, Objects("Level17(Clone)"));
		Assert.Equal(1, Engine.objects.Count(g => g.name.EndsWith("(Clone)") && g.name.StartsWith("Level1")));
		game.level = 21;
		levels.StartLevel(0);
		Run("wait 0.1");
		Assert.Equal(2, Count("scene Levels"));
	}

	[Fact]
	public void WinningShowsTheNextPanelRaisesTheLevelAndRestoresLives()
	{
		// The win follows one loss. NextLevelPanel appears only after a 0.5 s delay,
		// retryLastLevel rises to 3, attempts are restored to 5, Life5 is opaque again, and one
		// interstitial is shown.
		Run("click LEVELS", "click 2", "send Manager gameOver", "send Manager doWin");
		Assert.False(Shown("GamePanel") || Shown("NextLevelPanel"));
		Run("wait 0.5");
		Assert.True(Shown("NextLevelPanel"));
		Assert.Equal(3, PlayerPrefs.GetInt("retryLastLevel"));
		Assert.Equal(5, Get<JoyrideManager>("Manager").attempts);
		Assert.Equal(1f, Get<Image>("Life5").color.a);
		Assert.Equal(1, Count("Chartboost interstitial Default"));
		Run("click NEXT");
		Assert.Equal("LEVEL: 3", Get<Text>("LevelText").text);
	}

	[Fact]
	public void EachLossDimsALifeAndTheLastEndsTheLevel()
	{
		// Holding dismisses the tutorial. Losses dim lives from the last one back: after four
		// losses the alphas are 1 followed by four 0.1. The fifth loss shows OverPanel, and Escape
		// returns to Levels.
		Run("click LEVELS", "click 1", "hold 0.1");
		Assert.False(Shown("Tutorial"));
		Run("send Manager gameOver", "send Manager gameOver", "send Manager gameOver", "send Manager gameOver");
		Assert.Equal("1 0.1 0.1 0.1 0.1", string.Join(" ", Get<JoyrideManager>("Manager").lifeImageList.Select(i => i.color.a)));
		Assert.False(Shown("OverPanel"));
		Run("send Manager gameOver");
		Assert.True(Shown("OverPanel"));
		Assert.Equal(1, Count("Chartboost interstitial Default"));
		Run("key Escape");
		Assert.Equal(2, Count("scene Levels"));
	}

	[Fact]
	public void ScoreGameShowsTheScoreAndBestAndEndsWhenLivesRunOut()
	{
		// The score starts at 135 against a stored best of 200. One frame after distance is set to
		// 300, the score reads 315, and the best follows it because 315 exceeds 200.
		PlayerPrefs.SetInt("retryBest", 200);
		Run("click SCORE GAME", "click GO");
		Assert.True(Shown("Score") && Shown("Best"));
		Assert.False(Shown("Tutorial"));
		Assert.Equal("135 200", Get<TextMesh>("Score").text + " " + Get<TextMesh>("Best").text);
		RetryManager retry = Get<RetryManager>("Manager");
		retry.distance = 300;
		Player.Wait(1f / 60);
		Assert.Equal("315 315", Get<TextMesh>("Score").text + " " + Get<TextMesh>("Best").text);
		Run("send Manager gameOver", "send Manager gameOver");
		Assert.False(Shown("EndMessage"));
		// EndMessage shows within 0.6 s of the third loss and EndScreen after another 0.2 s, by
		// which point 315 is saved as the best.
		Run("send Manager gameOver", "wait 0.6");
		Assert.True(Shown("EndMessage"));
		Assert.False(Shown("EndScreen"));
		Run("wait 0.2");
		Assert.True(Shown("EndScreen"));
		Assert.Equal(315, PlayerPrefs.GetInt("retryBest"));
		Assert.Equal(1, Count("Chartboost interstitial Default"));
		// With overUI inactive and one life left, a further loss must not show EndScreen.
		retry.overUI.SetActive(false);
		retry.life = 1;
		Run("send Manager gameOver");
		Assert.False(Shown("EndScreen"));
	}

	[Fact]
	public void ExplosionSparksFlyFadeAndVanish()
	{
		// Three losses spawn six Pixel sparks. Each has green at 0.3 or 1, is partly transparent,
		// lies away from the origin and has a scale of at least 0.5, and all of them are gone
		// within 1 s.
		Run("click SCORE GAME", "send Manager gameOver", "send Manager gameOver", "send Manager gameOver");
		GameObject[] sparks = Engine.objects.Where(g => g.name == "Pixel(Clone)").ToArray();
		Assert.Equal(6, sparks.Length);
		Assert.All(sparks, s =>
		{
			Color c = s.GetComponent<SpriteRenderer>().color;
			Assert.True((c.g == 0.3f || c.g == 1) && c.a < 1);
			Assert.True(s.transform.position.magnitude > 0 && s.transform.localScale.x >= 0.5f);
		});
		Run("wait 1");
		Assert.Equal(0, Objects("Pixel(Clone)"));
	}

	[Fact]
	public void SmokePuffsWhileHeldAndRemoveAtEndDestroysOne()
	{
		// Holding for 0.5 s leaves four or five smoke puffs, and RemoveAtEnd destroys exactly one
		// of them.
		Run("click SCORE GAME", "hold 0.5");
		int puffs = Objects("Smoke(Clone)");
		Assert.InRange(puffs, 4, 5);
		Run("wait 1", "send Smoke(Clone) RemoveAtEnd");
		Assert.Equal(puffs - 1, Objects("Smoke(Clone)"));
	}

	[Fact]
	public void CameraEasesOntoThePlane()
	{
		// The camera starts partway along x, between 0.01 and 2.9, and within 1 s settles at (3,
		// 1, -10) to two decimals.
		Run("click SCORE GAME");
		Transform camera = Player.Find("Main Camera").transform;
		Assert.InRange(camera.position.x, 0.01f, 2.9f);
		Run("wait 1");
		Assert.Equal("3 1 -10", string.Join(" ", new[] { camera.position.x, camera.position.y, camera.position.z }.Select(v => System.Math.Round(v, 2))));
	}

	[Fact]
	public void PlaneSoundLaunchesLoopsWhileHeldAndFadesOut()
	{
		Run("click SCORE GAME");
		AudioSource audio = Get<AudioSource>("PlaneSound");
		// A press plays the launch sound once at full volume, then loops "fly" at about half
		// volume and pitch 1. After release it fades to about 0.1 within 0.2 s and stops by 0.4 s.
		Engine.Press(new Vector3(0, 0, 0));
		Player.Wait(0.5f);
		Assert.Equal(1, Count("sound: once launch at volume 1"));
		Assert.True(audio.isPlaying && audio.loop && audio.clip.name == "fly");
		Assert.InRange(audio.volume, 0.45f, 0.55f);
		Assert.Equal(1, audio.pitch, 3);
		Engine.Release();
		Player.Wait(0.2f);
		Assert.True(audio.isPlaying);
		Assert.InRange(audio.volume, 0.05f, 0.15f);
		Player.Wait(0.2f);
		Assert.False(audio.isPlaying);
	}
}
