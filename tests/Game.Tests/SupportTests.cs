/*
 * Drives the support screen, the cache repair and AssetBundleManager's on-demand loading through
 * the Player harness and a local test server. A repair goes tap, confirm, version check, a POST
 * for the bundle list, one GET per listed bundle with a progress window, then a result dialog. The
 * answers from the version check and the list control how far the repair gets. Tests share
 * singletons (ConnectionData, AssetBundleManager, SceneManager) and read Player.log and
 * Player.errors to see requests and failures, so Dispose puts the domains back after each test.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class SupportTests : GameTest
{
	// Takes what AssetBundleManager hands to a target, as the winners circle takes the face.
	public class FaceTarget : MonoBehaviour
	{
		/// <summary>
		/// Each object the callback loads is added here, so a test counts deliveries through Count.
		/// </summary>
		public List<Object> faces = new List<Object>();

		void loadTextureCallBack(ArrayList paraList)
		{
			// The key the caller put in the list is item 0 and the bundle is item 1; the on-demand
			// test sees the caller's own list grow to two items, so the bundle is appended to that
			// list.
			faces.Add(((AssetBundle)paraList[1]).Load((string)paraList[0], typeof(Texture)));
		}
	}

	public override void Dispose()
	{
		// A version check rewrites these domains, which bundle downloads then use, so they are
		// reset here to keep URL assertions in later tests on the default resource domain.
		ConnectionData.getInstance().setBaseDomain(string.Empty);
		ConnectionData.getInstance().setResourceBaseDomein("game-server.example");
		base.Dispose();
	}

	private int gets(string file)
	{
		// Counts logged GET requests that mention the file, so a test can assert a bundle was
		// downloaded exactly once, or not at all.
		return Player.log.FindAll(l => l.Contains("GET ") && l.Contains(file)).Count;
	}

	// Starts the support screen and confirms the repair.
	private void startRepair()
	{
		start("SceneSupportWidget");
		confirmRepair();
	}

	/// <summary>
	/// Waits ten frames after the repair button before OK, so the confirmation dialog exists when
	/// it is tapped; it is static because it only uses Player.
	/// </summary>
	private static void confirmRepair()
	{
		Player.tap("Button(CacheRepair)");
		Player.runFrames(10);
		Player.tap("CommonDialog(Clone)/Panel/Button(OK)");
	}

	[Fact]
	public void supportScreenShowsTheInviteIdAndCloses()
	{
		start("SceneSupportWidget");
		// With no stored invite id the description shows the plain message and Check cannot be
		// tapped, so tap returns false.
		Assert.Equal(Localiz.str[793], text("ZaltevikID/Label(Description)"));
		Assert.False(Player.tap("ZaltevikID/Button(Check)"));
		Player.tap("Button(Close)");
		Player.runFrames(2);
		Assert.Null(GameObject.Find("SceneSupportWidget(Clone)"));

		// The id is read when the screen is pushed again, so it must be stored before the push.
		PreviewLabs.PlayerPrefs.SetString("INVITE_ID", "AB12");
		SceneManager.Instance.push("SceneSupportWidget");
		Player.runFrames(2);
		Assert.Equal(Localiz.str[791] + "AB12" + Localiz.str[792], text("ZaltevikID/Label(Description)"));

		startServer();
		Player.tap("ZaltevikID/Button(Check)");
		Player.runFrames(4);
		// The help URL carries the invite id, a platform id and the app version as query
		// parameters.
		Assert.EndsWith("/web/help_title/contact?id=48&inviteid=AB12&platformid=2&ver=1.0.2", GameObject.Find("layerWebView/WebViewObject").GetComponent<WebViewObject>().url);
		Assert.Equal(Localiz.str[795], text("layerWebView/Title"));
		Assert.StartsWith("Contact us", text("layerWebView/WebViewObject"));
		// The invite panel is hidden while the web view is open and comes back when the web view
		// closes.
		Assert.Null(GameObject.Find("ZaltevikID"));
		Player.tap("layerWebView/Button(Close)");
		Player.runFrames(1);
		Assert.NotNull(GameObject.Find("ZaltevikID"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void cacheRepairClearsTheCacheAndDownloadsTheListAgain()
	{
		startServer();
		serverFile("game/app/versioncheck.json", "{\"result_type\":\"1\",\"url\":\"api.game-server.example/neigh_en\",\"resourceUrl\":\"cdn.game-server.example\"}");
		// Three valid rows plus the malformed "bad,row" give three bundles, so after the second
		// the window shows 2/3, 66% (truncated) and a slider of 0.67 once rounded to two places.
		serverFile("game/assetbundle/list.json", "{\"list\":\"0,commonItemAtlas,commonitematlas\\\\n1,jockey-face-1,jockeyface001\\\\nbad,row\\\\n2,jockey-face-2,jockeyface002\\\\n\"}");
		// The repair must delete this file left in the Caching folder.
		string stale = Path.Combine(dataPath, "Caching", "stale_3");
		Directory.CreateDirectory(Path.GetDirectoryName(stale));
		File.WriteAllText(stale, "old");

		startRepair();
		HashSet<string> counts = new HashSet<string>();
		// Records each distinct count, percent and slider reading while the preload window is up,
		// and stops when the dialog shows the finished message.
		Assert.True(Player.runUntil(() => {
			if (GameObject.Find("layerTitlePreLoadWindow(Clone)") != null) {
				counts.Add(text("Label(Count)") + " " + text("Label(CountPer)") + " " + GameObject.Find("Progress Bar").GetComponent<UISlider>().sliderValue.ToString("0.00"));
			}
			return GameObject.Find("CommonDialog(Clone)/Panel/Label") != null && text("CommonDialog(Clone)/Panel/Label") == Localiz.str[797];
		}, 400));
		Player.runFrames(2);

		Assert.False(File.Exists(stale));
		Assert.Contains("2/3 66% 0.67", counts);
		Assert.Contains("3/3 100% 1.00", counts);
		// The list is fetched by POST to the api domain that the version check returned.
		Assert.Contains(Player.log, l => l.Contains("POST http://api.game-server.example/neigh_en/game/assetbundle/list"));
		// Bundles come from the returned resource domain, under the ios3 folder with an ios prefix
		// and an .assetbundle extension.
		Assert.Equal(1, gets("http://cdn.game-server.example/assetbundle/ios3/iosjockeyface002.assetbundle"));
		Assert.Equal(1, gets("iosjockeyface001"));
		Assert.Equal(1, gets("ioscommonitematlas"));
		// Three files: the stale one is gone and one file is cached per downloaded bundle.
		Assert.Equal(3, Directory.GetFiles(Path.Combine(dataPath, "Caching")).Length);
		// After the repair the manager holds the bundle named by the list's commonItemAtlas row.
		Assert.Equal("commonItemAtlas", AssetBundleManager.Instance.commonItemAtlas.name);
		Assert.False(SceneManager.Instance.hasLayerNowLoading());
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void cancelEndsTheDownloadWithTheCancelledMessage()
	{
		startServer();
		startRepair();
		Assert.True(Player.runUntil(() => GameObject.Find("layerTitlePreLoadWindow(Clone)") != null, 200));
		// Tapping the window's button while downloads run cancels the repair.
		Player.tap("layerTitlePreLoadWindow(Clone)/Button");
		Player.runFrames(10);

		Assert.Equal(Localiz.str[798], text("CommonDialog(Clone)/Panel/Label"));
		Assert.Null(GameObject.Find("layerTitlePreLoadWindow(Clone)"));
		Assert.False(SceneManager.Instance.hasLayerNowLoading());
		// No download of this bundle is logged once the repair is cancelled.
		Assert.Equal(0, gets("iosjockeyface002"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void aVersionCheckAskingForAnUpdateOpensTheStore()
	{
		startServer();
		// A result_type of 2 ends the repair with a dialog whose OK opens the returned URL, and no
		// list is requested.
		serverFile("game/app/versioncheck.json", "{\"result_type\":\"2\",\"url\":\"https://store.example/app\",\"resourceUrl\":\"\"}");
		startRepair();
		Assert.True(Player.runUntil(() => GameObject.Find("CommonDialog(Clone)/Panel/Label") != null && text("CommonDialog(Clone)/Panel/Label") == Localiz.str[780], 200));
		Assert.False(SceneManager.Instance.hasLayerNowLoading());
		Player.runFrames(10);
		Player.tap("CommonDialog(Clone)/Panel/Button(OK)");

		Assert.Equal(new[] { "https://store.example/app" }, Player.openedUrls.ToArray());
		Assert.DoesNotContain(Player.log, l => l.Contains("assetbundle/list"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void aVersionCheckOfAnotherResultOrAnEmptyListEndsTheRepair()
	{
		startServer();
		// Successive requests get successive array items: the first repair gets result_type 0 and
		// stops before any list request, and the second gets 1 and then an empty list, which ends
		// the repair without a preload window.
		serverFile("game/app/versioncheck.json", "[{\"result_type\":\"0\",\"url\":\"\",\"resourceUrl\":\"\"},{\"result_type\":\"1\",\"url\":\"api.game-server.example/neigh_en\",\"resourceUrl\":\"cdn.game-server.example\"}]");
		serverFile("game/assetbundle/list.json", "{\"list\":\"\"}");
		startRepair();
		Player.runFrames(70);
		Assert.True(Player.runUntil(() => !SceneManager.Instance.hasLayerNowLoading(), 200));
		Assert.DoesNotContain(Player.log, l => l.Contains("assetbundle/list"));

		confirmRepair();
		Player.runFrames(70);
		Assert.True(Player.runUntil(() => !SceneManager.Instance.hasLayerNowLoading(), 200));
		Assert.Contains(Player.log, l => l.Contains("assetbundle/list"));
		Assert.Null(GameObject.Find("layerTitlePreLoadWindow(Clone)"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void aBundleStillLoadedHoldsTheCleanUntilItIsReleased()
	{
		startServer();
		start("SceneSupportWidget");
		AssetBundleManager abm = AssetBundleManager.Instance;
		abm.setTable("jockey-face-1", "jockeyface001");
		IEnumerator load = abm.getLoadIterator("jockey-face-1");
		// Steps the load iterator by hand until loadFlag clears, leaving the bundle loaded and not
		// released.
		while (abm.loadFlag) {
			load.MoveNext();
			Player.runFrames(1);
		}
		confirmRepair();
		Player.runFrames(100);
		// While a bundle is still loaded the repair stops on a different message and the bundle
		// stays cached.
		Assert.Equal(Localiz.str[796], text("CommonDialog(Clone)/Panel/Label"));
		Assert.True(abm.isCached("jockey-face-1"));

		// Releasing the bundle lets the waiting clean go on to the finished message.
		abm.release(abm.getAssetBundle());
		Assert.True(Player.runUntil(() => GameObject.Find("CommonDialog(Clone)/Panel/Label") != null && text("CommonDialog(Clone)/Panel/Label") == Localiz.str[797], 400));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void aBundleIsLoadedOnDemandOnceAKeyAtATime()
	{
		startServer();
		start("SceneTitle");
		AssetBundleManager abm = AssetBundleManager.Instance;
		abm.setTable("jockey-face-1", "jockeyface001");
		// The key maps through the table to jockeyface001, so the name gets the ios prefix and the
		// ios3 folder, while an empty second argument gives the ios folder and .unity3d instead.
		Assert.Equal("https://game-server.example/assetbundle/ios3/iosjockeyface001.assetbundle", abm.makeAssetBundleFileName("jockey-face-1"));
		Assert.Equal("https://game-server.example/assetbundle/ios/iosjockeyface001.unity3d", abm.makeAssetBundleFileName("jockey-face-1", ""));
		Assert.False(abm.isCached("jockey-face-1"));

		FaceTarget target = new GameObject("face").AddComponent<FaceTarget>();
		ArrayList first = new ArrayList { "jockey-face-1" };
		abm.loadAssetBundle("jockey-face-1", first, target.gameObject, "loadTextureCallBack");
		// Both requests are made before the first download ends, yet only one GET is logged and
		// both callbacks run.
		abm.loadAssetBundle("jockey-face-1", new ArrayList { "jockey-face-1" }, target.gameObject, "loadTextureCallBack");
		Assert.True(Player.runUntil(() => target.faces.Count == 2, 100));
		Assert.Equal(1, gets("iosjockeyface001"));
		Assert.True(abm.isCached("jockey-face-1"));
		Assert.IsType<Texture2D>(target.faces[0]);
		Assert.Equal("jockey-face-1", target.faces[0].name);
		Assert.Equal(2, first.Count);

		// Cached now: loaded from the cache with no download.
		abm.loadAssetBundle("jockey-face-1", new ArrayList { "jockey-face-1" }, target.gameObject, "loadTextureCallBack");
		Assert.True(Player.runUntil(() => target.faces.Count == 3, 100));
		Assert.Equal(1, gets("iosjockeyface001"));

		// On Android the same key uses the and3 folder and an and prefix.
		Player.platform = RuntimePlatform.Android;
		Assert.Equal("https://game-server.example/assetbundle/and3/andjockeyface001.assetbundle", abm.makeAssetBundleFileName("jockey-face-1"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void anUnknownKeyOrAFailedDownloadReturnsToTheTitle()
	{
		startServer();
		start("SceneTitle");
		// jockey-face-9 maps to a file the server lacks, and jockey-face-7 has no entry; both show
		// the same error dialog, whose OK returns to the title.
		AssetBundleManager.Instance.setTable("jockey-face-9", "nosuchfile");
		foreach (string key in new[] { "jockey-face-7", "jockey-face-9" }) {
			SceneManager.Instance.push("SceneSupportWidget");
			GameObject target = new GameObject("face");
			AssetBundleManager.Instance.loadAssetBundle(key, new ArrayList(), target, "loadTextureCallBack");
			Player.runFrames(3);
			Assert.Equal(Localiz.str[554], text("layerNowLoading(Clone)/CommonDialog(Clone)/Panel/Label"));
			Player.runFrames(10);
			Player.tap("layerNowLoading(Clone)/CommonDialog(Clone)/Panel/Button(OK)");
			Player.runFrames(2);

			Assert.NotNull(GameObject.Find("SceneTitle(Clone)"));
			Assert.Null(GameObject.Find("SceneSupportWidget(Clone)"));
			Assert.False(SceneManager.Instance.hasLayerNowLoading());
		}
		Assert.NotEmpty(Player.errors);
		// Only the unknown key writes an error; the failed download adds none.
		Assert.All(Player.errors, e => Assert.Equal("errorLog : [error]AssetBundle no key = jockey-face-7", e));
	}
}
