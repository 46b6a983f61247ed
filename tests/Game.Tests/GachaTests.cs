/*
 * Plays the horse-reveal and horse-merge shows that the shop page starts on a test server. It
 * checks their weather, glow colour, camera phases and sounds, and that each show hands back to
 * the web view as it found it. Horse data is built as JSON by horse and status and passed in the
 * scene-change arg. openShop serves a page whose script may push a show itself, while show pushes
 * one directly and returns its layer. The last tests cover the shows' tween curve, the tap and
 * flag shortcuts, and the default horses used when a show is built on its own.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GachaTests : GameTest
{
	private static string horse(int rank)
	{
		// Every horse gets the same coat and marks; only horse_rank changes. It is written as a
		// JSON string, like the other fields.
		return "{\"hair_color\":\"3\",\"head_whitespot\":\"1\",\"leg_whitespot_fl\":\"1\",\"leg_whitespot_fr\":\"0\",\"leg_whitespot_bl\":\"2\",\"leg_whitespot_br\":\"0\",\"horse_rank\":\"" + rank + "\"}";
	}

	private static string status(params int[] ranks)
	{
		// Returns a fragment rather than a whole object. For example, status(45, 5) gives
		// "status":[{…"horse_rank":"45"},{…"horse_rank":"5"}], which callers wrap in braces
		// together with any other fields.
		return "\"status\":[" + string.Join(",", System.Array.ConvertAll(ranks, horse)) + "]";
	}

	// The shop's web view over the farm music; the page's script is given.
	private void openShop(string script)
	{
		start("SceneTitle");
		startServer();
		serverFile("web/shop/top.html", "<p>Shop</p><script>" + script + "</script>");
		// The farm music is started here so the shows can be checked for silencing it and then
		// restoring it.
		SoundManager.playBgm(SoundManager.BGM.FARM, 0f);
		DataManager.Instance.webView.apps = "web";
		DataManager.Instance.webView.page = "shop/top";
		SceneManager.Instance.disable();
		SceneManager.Instance.push("sceneWebView");
		// Four frames let the page load and its script run. A show that the script pushes is
		// therefore already up when this returns, and the first test finds its layer at once.
		Player.runFrames(4);
	}

	// What the page's Unity.call('{"scene":...,"arg":...}') does.
	private static GameObject show(string scene, string arg)
	{
		DataManager.Instance.webView.sceneChangeArg = arg;
		SceneManager.Instance.push(scene);
		Player.runFrames(1);
		// Each show builds its own layer, found by name after one frame has run.
		return GameObject.Find(scene == "SceneGachaMerge" ? "layerGachaMerge" : "layerGachaReceipt");
	}

	private static Color glowColour(GameObject layer)
	{
		return layer.GetComponent<GachaHorses>().horseGlow.transform.Find("HorseSkeleton2/Reference").renderer.material.color;
	}

	private static GachaCamera gachaCamera()
	{
		return GameObject.Find("Camera(3D)").GetComponent<GachaCamera>();
	}

	// Runs until the show is over and checks it left the page as it found it.
	private static void assertBackOnThePage(string scene)
	{
		// Allows up to 600 frames for the show's scene object to go, then runs one more frame so
		// the teardown has finished before the checks.
		Assert.True(Player.runUntil(() => GameObject.Find(scene + "(Clone)") == null, 600));
		Player.runFrames(1);
		// The page is told to show itself again. The farm music that openShop started is back, and
		// the show's horses, grass and camera script are all removed.
		Assert.Contains("WebViewObject.EvaluateJS: toggleDisplay();", Player.log);
		Assert.NotNull(GameObject.Find("layerWebView/WebViewObject"));
		Assert.Equal(SoundManager.BGM.FARM, SoundManager.getNowBgm());
		Assert.Null(GameObject.Find("horse1"));
		Assert.Null(GameObject.Find("grass2"));
		Assert.Null(gachaCamera());
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void aPaidDrawRacesInTheRainRevealsTheFirstHorseAtPhaseTwoAndReturnsToThePage()
	{
		openShop("Unity.call('{\"scene\":\"SceneGachaReceipt\",\"arg\":{\"price_type\":\"1\"," + status(45, 5) + "}}')");
		GameObject layer = GameObject.Find("layerGachaReceipt");
		// A paid draw shows ten horses although its status lists two. The first horse's body stays
		// hidden until the reveal.
		Assert.Equal(10, layer.GetComponent<GachaHorses>().horses.Length);
		Assert.Equal(Color.yellow, glowColour(layer));
		Assert.Null(GameObject.Find("horse1/HorseSkeleton2/Reference"));
		Assert.NotNull(GameObject.Find("rain"));
		Assert.NotNull(GameObject.Find("gachaParticleEffect"));
		Assert.Equal(new Color(0.45f, 0.45f, 0.5f), GameObject.Find("Sky").renderer.material.color);
		Assert.Equal(SoundManager.BGM.NONE, SoundManager.getNowBgm());
		// The paid draw silences the background music while the second audio source of the sound
		// manager plays.
		Assert.True(SoundManager.Instance.gameObject.GetComponents<AudioSource>()[1].isPlaying);

		// zoom 31 frames, sweep 81, reveal 81, then the white fade
		GachaCamera camera = gachaCamera();
		Assert.True(camera.superCamera.stickToObject);
		Assert.True(Player.runUntil(() => camera.phase == 1, 35));
		// Phase 2 must not come within 79 frames of phase 1 but must come within three more, which
		// pins the sweep to 80 to 82 frames.
		Assert.False(Player.runUntil(() => camera.phase == 2, 79));
		Assert.True(Player.runUntil(() => camera.phase == 2, 3));
		Player.runFrames(1);
		// One frame into phase 2 the first horse's body appears, the glow object is destroyed and
		// the first thunder sound plays.
		Assert.NotNull(GameObject.Find("horse1/HorseSkeleton2/Reference"));
		Assert.True(layer.GetComponent<GachaHorses>().horseGlow == null);
		Assert.NotNull(GameObject.Find("SoundEffect(THUNDER0)"));
		Assert.True(Player.runUntil(() => camera.phase == 3, 85));
		assertBackOnThePage("SceneGachaReceipt");
		// The rain and the second audio source, both started with the paid draw, are gone once the
		// show has ended.
		Assert.Null(GameObject.Find("rain"));
		Assert.False(SoundManager.Instance.gameObject.GetComponents<AudioSource>()[1].isPlaying);
	}

	[Fact]
	public void aFreeDrawIsClearAndTurnsTheCameraRoundOnceTheHorseIsPastNine()
	{
		openShop(string.Empty);
		GameObject layer = show("SceneGachaReceipt", "{\"price_type\":\"0\"," + status(52) + "}");
		// A free draw of one rank-52 horse gets a flashing glow, with no rain, no particle effect
		// and a white sky.
		Assert.NotNull(layer.GetComponent<GachaHorses>().horseGlow.GetComponent<FlashingHorse>());
		Assert.Null(GameObject.Find("rain"));
		Assert.Null(GameObject.Find("gachaParticleEffect"));
		Assert.Equal(Color.white, GameObject.Find("Sky").renderer.material.color);

		GachaCamera camera = gachaCamera();
		Assert.True(Player.runUntil(() => camera.phase == 1, 60));
		// On a free draw, phase 1 begins only once the first horse has passed z 9. Phase 2 follows
		// within six frames with the other thunder sound.
		Assert.True(GameObject.Find("horse1").transform.position.z > 9f);
		Assert.True(Player.runUntil(() => camera.phase == 2, 6));
		Player.runFrames(1);
		Assert.NotNull(GameObject.Find("SoundEffect(THUNDER1)"));
		assertBackOnThePage("SceneGachaReceipt");
	}

	[Fact]
	public void theGlowTakesItsColourFromTheFirstHorsesRank()
	{
		start("SceneTitle");
		// One sample rank per colour, each placed first in a two-horse status whose second horse
		// is 52. In every case the colour follows the first rank, and none of these glows flash.
		int[] ranks = { 11, 12, 21, 31, 42, 51, 53 };
		Color[] colours = { new Color(0.3f, 0f, 1f), Color.blue, Color.blue, Color.green, Color.red, Color.yellow, Color.white };
		for (int i = 0; i < ranks.Length; i++) {
			GameObject layer = show("SceneGachaReceipt", "{\"price_type\":\"0\"," + status(ranks[i], 52) + "}");
			Assert.Equal(colours[i], glowColour(layer));
			Assert.Null(layer.GetComponent<GachaHorses>().horseGlow.GetComponent<FlashingHorse>());
			// Popping the show returns to the title between cases, so each case builds a fresh
			// layer.
			SceneManager.Instance.pop();
			Player.runFrames(1);
		}
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void eachOtherHorseRunsIntoTheChosenOneWithAFlashThenTheShowReturns()
	{
		openShop(string.Empty);
		GameObject layer = show("SceneGachaMerge", "{" + status(20, 5, 5, 5, 5) + "}");
		Assert.Equal(5, layer.GetComponent<GachaHorses>().horses.Length);
		// A first rank of 20 gives the same blue glow in the merge show as ranks 12 and 21 do in
		// the receipt show.
		Assert.Equal(Color.blue, glowColour(layer));

		// one overlap sound a merging horse
		HashSet<GameObject> overlaps = new HashSet<GameObject>();
		// Overlap sound objects are gathered every frame into a set, so one that lives over
		// several frames counts once. Four merging horses must give exactly four.
		Assert.True(Player.runUntil(() => {
			foreach (Transform t in SoundManager.Instance.transform) {
				if (t.name == "SoundEffect(HORSE_OVERLAP)") overlaps.Add(t.gameObject);
			}
			return GameObject.Find("SceneGachaMerge(Clone)") == null;
		}, 400));
		Assert.Equal(4, overlaps.Count);
		assertBackOnThePage("SceneGachaMerge");

		// two horses: the other one comes slowly and straight, from behind
		layer = show("SceneGachaMerge", "{" + status(20, 5) + "}");
		Transform other = layer.GetComponent<GachaHorses>().horses[1].transform;
		// Fifty frames in, the second of two horses is still behind the first on the centre line
		// and moves 0.088 further in one frame.
		Player.runFrames(50);
		float z = other.position.z;
		Player.runFrames(1);
		Assert.Equal(0f, other.position.x);
		Assert.True(z < 0f);
		Assert.Equal(8.8f / 100, other.position.z - z, 4);
		assertBackOnThePage("SceneGachaMerge");
	}

	[Fact]
	public void aTapAfterTheFirstSecondOrTheDirectFlagsEndTheShows()
	{
		openShop(string.Empty);
		show("SceneGachaReceipt", "{\"price_type\":\"1\"," + status(30) + "}");
		// A touch right after the show starts is ignored for the next twenty frames. A touch after
		// that ends the show within two frames.
		Player.touch(Vector3.zero);
		Player.runFrames(20);
		Assert.NotNull(GameObject.Find("SceneGachaReceipt(Clone)"));
		Player.touch(Vector3.zero);
		Player.runFrames(2);
		assertBackOnThePage("SceneGachaReceipt");

		// With the direct flag set, the reveal show is gone after its first frame. The merge show
		// has its own flag, set further down.
		PreviewLabs.PlayerPrefs.SetInt("GACHA_FLAG_DIRECT", 1);
		show("SceneGachaReceipt", "{\"price_type\":\"1\"," + status(30) + "}");
		Player.runFrames(1);
		Assert.Null(GameObject.Find("SceneGachaReceipt(Clone)"));

		PreviewLabs.PlayerPrefs.SetInt("HORSE_MIX_FLAG_DIRECT", 1);
		show("SceneGachaMerge", "{" + status(30, 5) + "}");
		Player.runFrames(1);
		Assert.Null(GameObject.Find("SceneGachaMerge(Clone)"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void fastOutSlowInLeavesTheStartQuicklyAndSettlesOnTheEnd()
	{
		GachaTween tween = new GameObject("tween").AddComponent<GachaTween>();
		List<float> values = new List<float>();
		// Ten steps from 0 to 10 give eleven values, the first near 0 and the last exactly 10. The
		// middle one is 7.756, over three quarters of the way, so the curve moves fast early and
		// eases into the end.
		tween.tween(10, 0f, 10f, GachaTween.FAST_OUT_SLOW_IN);
		do {
			Player.runFrames(1);
			if (!tween.ended) values.Add(tween.value);
		} while (!tween.ended);
		Assert.Equal(11, values.Count);
		Assert.Equal(0f, values[0], 2);
		Assert.Equal(7.756f, values[5], 2);
		Assert.Equal(10f, values[10]);
		for (int i = 1; i < values.Count; i++) Assert.True(values[i] > values[i - 1]);

		// An elastic tween from a value to itself stays on it.
		Assert.Equal(5f, tween.outElastic(3, 5f, 0f, 10, 0f, 0f));
	}

	[Fact]
	public void outsideTheMainSceneTheShowsRunOnTheirDefaultHorses()
	{
		// Built on its own, the receipt show uses ten default horses, a flashing glow and rain,
		// and reaches phase 3 within 300 frames.
		DebugLevels.build("SceneGachaReceipt", new Dictionary<string, string>());
		Player.runFrames(2);
		GameObject layer = GameObject.Find("layerGachaReceipt");
		Assert.Equal(10, layer.GetComponent<GachaHorses>().horses.Length);
		Assert.NotNull(layer.GetComponent<GachaHorses>().horseGlow.GetComponent<FlashingHorse>());
		Assert.NotNull(GameObject.Find("rain"));
		Assert.True(Player.runUntil(() => gachaCamera().phase == 3, 300));

		// Player is reset between the two builds. The merge show then uses eleven default horses
		// and logs End Scene when it is done.
		Player.reset();
		DebugLevels.build("SceneGachaMerge", new Dictionary<string, string>());
		Player.runFrames(2);
		Assert.Equal(11, GameObject.Find("layerGachaMerge").GetComponent<GachaHorses>().horses.Length);
		Assert.True(Player.runUntil(() => Player.log.Contains("End Scene"), 600));
	}
}
