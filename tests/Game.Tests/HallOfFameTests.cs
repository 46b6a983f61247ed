/*
 * Opens the hall-of-fame view of one horse, either from a served web page or directly, and checks
 * it. The first test covers its labels, race rows, coat textures, idle clips, camera orbit,
 * scrolling stat sheet, zoom slider and the return to the web view. The second checks a horse with
 * no races. Horse data comes from the test server by horse_id. sheetY and dragSheet read and move
 * the scrollable sheet through simulated drags, so the scroll limits can be read from where it
 * comes to rest.
 */
using UnityEngine;
using Xunit;

public class HallOfFameTests : GameTest
{
	private static string sprite(string name)
	{
		return GameObject.Find(name).GetComponent<UISprite>().spriteName;
	}

	private static float sheetY()
	{
		return GameObject.Find("scrollable").transform.localPosition.y;
	}

	// Drags the stat sheet up by dy pixels (down if negative) and lets it coast to a stop.
	private static void dragSheet(float dy)
	{
		// Ten frames of dragging, then eighty more, let the coasting finish, so sheetY is read
		// with the sheet at rest.
		Player.drag(new Vector3(320, 200, 0), new Vector3(320, 200 + dy, 0), 10);
		Player.runFrames(80);
	}

	[Fact]
	public void aPageOpensTheHorseWhichTurnsOrbitsScrollsZoomsAndGoesBack()
	{
		start("SceneTitle");
		startServer();
		serverFile("web/hof.html", "<script>Unity.call('{\"scene\":\"SceneHallOfFame\",\"arg\":{\"horse_id\":1}}')</script>");
		DataManager.Instance.webView.apps = "web";
		DataManager.Instance.webView.page = "hof";
		SceneManager.Instance.disable();
		SceneManager.Instance.push("sceneWebView");
		// A race row clone appearing shows the horse's data has arrived and the sheet is built.
		// One more frame lets the labels settle.
		Assert.True(Player.runUntil(() => GameObject.Find("GameObject (listItem)(Clone)") != null, 300));
		Player.runFrames(1);

		Assert.Equal("Golden Comet", text("Label (horse_name)"));
		Assert.Equal("Male Chestnut", text("Label (genderAndColour)"));
		Assert.Equal("Primary jockey:T. Swift", text("Label (jockey)"));
		Assert.Equal("Prize won: 1B 234M G", text("Label (earnings)"));
		Assert.Equal("Total prize: 2M 500K G", text("Label (winnings)"));
		Assert.Equal("Left dirt: 00 01 00 00", text("Label (leftDirt)"));
		Transform sheet = GameObject.Find("scrollable").transform;
		// The sheet has 28 children, and its last three are the race rows, in the order checked
		// below.
		Transform[] rows = { sheet.GetChild(sheet.childCount - 3), sheet.GetChild(sheet.childCount - 2), sheet.GetChild(sheet.childCount - 1) };
		Assert.Equal(28, sheet.childCount);
		Assert.Equal(new[] { "Debut Stakes", "Spring Cup", "Autumn Dirt Mile" }, System.Array.ConvertAll(rows, r => r.FindChild("Label (race)").GetComponent<UILabel>().text));
		// Rank text carries a colour tag: red for first place and black for fourth.
		Assert.Equal("[FF0000]1 Place", rows[0].FindChild("Label (rank)").GetComponent<UILabel>().text);
		Assert.Equal("[000000]4 Place", rows[2].FindChild("Label (rank)").GetComponent<UILabel>().text);
		Assert.Equal("Dirt1600", rows[2].FindChild("Label (type)").GetComponent<UILabel>().text);
		Assert.Equal("R. Arrow", rows[2].FindChild("Label (jockey)").GetComponent<UILabel>().text);
		// The third race row sits 630 units below the top of the sheet, so the rows stack downward
		// after the fixed items.
		Assert.Equal(-630f, rows[2].localPosition.y, 2);

		// The coat and white marks are named after the server's colour 2 and marks.
		GameObject horse = GameObject.Find("World/horse");
		Material coat = horse.transform.FindChild("HorseSkeleton2/Reference").renderer.material;
		Assert.Equal(new[] { "horse_body_02", "horse_head_01", "horse_fr_02", "horse_br_01" },
			new[] { coat.mainTexture.name, coat.GetTexture("_MarkHead").name, coat.GetTexture("_MarkFR").name, coat.GetTexture("_MarkBR").name });
		Assert.Null(coat.GetTexture("_MarkFL"));

		// Idle clips, a new one every 5 seconds.
		LayerHallOfFame layer = GameObject.Find("layerHallOfFame").GetComponent<LayerHallOfFame>();
		string first = layer.currentAnimationName;
		Assert.True(horse.animation.IsPlaying(first));
		// 150 frames are enough for the five-second change, so a different clip is playing. The
		// horse has no HorseBase component.
		Player.runFrames(150);
		Assert.NotEqual(first, layer.currentAnimationName);
		Assert.Null(horse.GetComponent<HorseBase>());

		// Dragging the horse sideways orbits the camera by the drag; it then turns on by itself.
		SuperCamera cam = GameObject.Find("Camera(3D)").GetComponent<SuperCamera>();
		// A 100-pixel sideways drag adds 100 to stickyOrbit, measured from one frame after the
		// press. Meanwhile the camera stays 20 units from the vertical axis on the ground plane.
		Player.drag(new Vector3(320, 560, 0), new Vector3(420, 560, 0), 10);
		Player.runFrames(1);
		float atPress = cam.stickyOrbit;
		Player.runFrames(10);
		Assert.Equal(atPress + 100f, cam.stickyOrbit, 2);
		Assert.Equal(20f, new Vector3(cam.transform.position.x, 0f, cam.transform.position.z).magnitude, 2);
		// After the drag the orbit keeps turning by itself, one unit over these two frames.
		Player.runFrames(2);
		Assert.Equal(atPress + 101f, cam.stickyOrbit, 2);

		// The sheet follows the finger and coasts on; it stops at the top and at the bottom.
		Assert.Equal(314f, sheetY());
		dragSheet(100);
		// A 100-pixel drag moves the sheet more than 100 because it coasts on after the finger
		// lifts.
		Assert.InRange(sheetY(), 500f, 515f);
		dragSheet(300);
		Assert.Equal(531f, sheetY(), 2);
		dragSheet(-600);
		Assert.Equal(314f, sheetY());
		// Past the top, the next drag moves it from the top again; a tap leaves it where it is.
		dragSheet(100);
		Assert.InRange(sheetY(), 500f, 515f);
		float atTap = sheetY();
		Player.touch(new Vector3(320, 200, 0));
		Player.runFrames(20);
		// A touch without movement leaves the sheet where it stopped.
		Assert.Equal(atTap, sheetY());

		// The slider zooms: 1 is closest, 0 farthest.
		Assert.Equal(16f, cam.GetComponent<Camera>().fieldOfView);
		Player.type("zoomSlider/Slider", "0");
		Player.runFrames(1);
		// The slider starts at 1 with a field of view of 16; setting it to 0 widens the view to
		// 28.
		Assert.Equal(28f, cam.GetComponent<Camera>().fieldOfView);

		Player.tap("Button (back)");
		Player.runFrames(2);
		// Going back removes the scene, the horse and its stand, unparents the camera and brings
		// the web view back.
		Assert.Null(GameObject.Find("sceneHallOfFame"));
		Assert.Null(GameObject.Find("World/horse"));
		Assert.Null(GameObject.Find("hallOfFameStand"));
		Assert.Null(cam.transform.parent);
		Assert.NotNull(GameObject.Find("layerWebView/WebViewObject"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void aHorseWithNoRacesHasNoRowsAndAShorterSheet()
	{
		startServer();
		MainScene.build("SceneHallOfFame");
		// The arg is set after build but before any frame runs, so the scene still loads horse 2,
		// the one with no races.
		DataManager.Instance.webView.sceneChangeArg = "{\"horse_id\":2}";
		Assert.True(Player.runUntil(() => GameObject.Find("Label (horse_name)") != null && text("Label (horse_name)") == "Swift Arrow", 300));
		Player.runFrames(1);

		Assert.Equal("Female Bay", text("Label (genderAndColour)"));
		Assert.Equal("Prize won: 370K G", text("Label (earnings)"));
		Assert.Equal("Total prize: 0G", text("Label (winnings)"));
		Assert.Null(GameObject.Find("GameObject (listItem)"));
		Assert.Null(GameObject.Find("GameObject (listItem)(Clone)"));
		// The sprite names pin the grade expected for each of the six stats and each of the four
		// aptitudes of this horse.
		Assert.Equal(new[] { "FarmStatusRankDPlus", "FarmStatusRankC", "FarmStatusRankBPlus", "FarmStatusRankA", "FarmStatusRankAA", "FarmStatusRankSPlus" },
			new[] { sprite("Sprite (speedRank)"), sprite("Sprite (staminaRank)"), sprite("Sprite (accelerationRank)"), sprite("Sprite (natureRank)"), sprite("Sprite (temperamentRank)"), sprite("Sprite (gateRank)") });
		Assert.Equal(new[] { "FarmStatusRankTriangle", "FarmStatusRankOK", "FarmStatusRankX", "FarmStatusRankGood" },
			new[] { sprite("Sprite (tight-cornering)"), sprite("Sprite (clockwise-run)"), sprite("Sprite (anti-clockwise-run)"), sprite("Sprite (bad-ground)") });

		dragSheet(400);
		// With no race rows the sheet stops at 471, 60 units short of the limit of the horse with
		// three races.
		Assert.Equal(471f, sheetY(), 2);
		Assert.Empty(Player.errors);
	}
}
