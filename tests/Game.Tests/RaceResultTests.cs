/*
 * Checks the race-result screens and the race commentary text. The winners-circle panels are
 * filled from data objects built here and checked label by label and sprite by sprite. The debug
 * race is run to its result against a test server, including the share post. The commentary table
 * is read from comma-separated text, and its placeholders are replaced. The online race scene is
 * stepped through its phases by button taps. Dispose clears the TWITTER_USER variable set by the
 * share test before the shared teardown runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RaceResultTests : GameTest
{
	public override void Dispose()
	{
		Environment.SetEnvironmentVariable("TWITTER_USER", null);
		base.Dispose();
	}

	private static WinnersCircleDataCommon raceWinner()
	{
		// Sample data for the common panel. The label check below expects its age of 150 as 3 Yrs
		// and its sex of 1 as F, and raceID and raceRank are replaced per case.
		WinnersCircleDataCommon c = new WinnersCircleDataCommon();
		c.age = 150; c.ownerName = "Ann"; c.raceName = "Autumn Cup"; c.horseName = "Blue Storm";
		c.jockeyID = 1; c.jockeyName = "Kay"; c.sex = 1; c.winCount = 3; c.raceTotalCount = 7;
		c.money = 123456; c.raceID = 30100; c.raceRank = 8;
		return c;
	}

	private static WinnersCircleData winner(int money)
	{
		// The label check expects sex 2 as Castrate and age 4 as 4 Age. Money is given per case.
		WinnersCircleData d = new WinnersCircleData();
		d.horseName = "Red Sun"; d.ownerName = "Bo"; d.jockeyName = "Lee"; d.sex = 2; d.age = 4;
		d.winCount = 1; d.raceTotalCount = 2; d.money = money;
		return d;
	}

	private static string sprite(string path)
	{
		return GameObject.Find(path).GetComponent<UISprite>().spriteName;
	}

	[Fact]
	public void theDebugRaceResultShowsItsFirstTwoInTheWinnersCircles()
	{
		Environment.SetEnvironmentVariable("TWITTER_USER", "ann");
		startServer();
		DebugLevels.build("DebugTrackMain", new Dictionary<string, string>());
		// The debug race is played out in full, which takes many frames, so the wait allows up to
		// 20,000.
		Assert.True(Player.runUntil(() => GameObject.Find("resultWinnersCircle") != null, 20000));
		// The now-loading layer stays up until the jockey's face has come from its bundle.
		Assert.True(SceneManager.Instance.hasLayerNowLoading());
		// The touch screen takes a tap only once its second has passed.
		Player.tap("resultWinnersCircle/CommonTouchScreen(Clone)");
		// That early tap is ignored. The now-loading layer clears within 30 frames, and the first
		// winners circle is still up.
		Assert.True(Player.runUntil(() => !SceneManager.Instance.hasLayerNowLoading(), 30));
		Assert.NotNull(GameObject.Find("resultWinnersCircle"));
		Assert.Equal("jockey-face-1", GameObject.Find("jockeyIconTex").GetComponent<UITexture>().mainTexture.name);

		// Blue Wind is the fastest of the debug horses, Dark Storm the next.
		Assert.Equal("Blue Wind", text("resultWinnersCircle/Anchor(Bottom)/horseName"));
		Assert.Equal("DEBUG RACE", text("resultWinnersCircle/Anchor(Up)/raceName"));
		Assert.Equal("race_name_normal", sprite("resultWinnersCircle/Anchor(Up)/raceTitle"));
		Assert.Equal("0Ｇ", text("resultWinnersCircle/Anchor(Bottom)/money"));
		// snsHash holds the values that the share text is built from.
		Assert.Equal("Blue Wind", GameObject.Find("resultWinnersCircle").GetComponent<RaceWinnersCircleCommon>().snsHash["horseName"]);

		// The share widget posts the winner and the race.
		Player.runUntil(() => !SceneManager.Instance.hasLayerConnection(), 300);
		Player.tap("resultWinnersCircle/socialNetworkingUI/buttonTwitter");
		Player.runFrames(1);
		Player.tap("confirmationPanel/Button(OK)");
		// The posted text is the user handle, then four localized fragments around the winner's
		// name and the race name, then the game's address.
		Assert.Contains("TwitterAndroid.postStatusUpdate @ann: " + Localiz.str[222] + Localiz.str[223] + "Blue Wind" + Localiz.str[224] + "DEBUG RACE" + Localiz.str[225] + " www.horse-game.example", Player.log);

		// Thirty frames let the touch screen's waiting time pass, so this tap replaces the first
		// circle with the second-place panel.
		Player.runFrames(30);
		Player.tap("resultWinnersCircle/CommonTouchScreen(Clone)");
		Player.runFrames(2);

		Assert.Null(GameObject.Find("resultWinnersCircle"));
		Assert.Equal("Dark Storm", text("RaceWinnersCircle(Clone)/horseName"));
		Assert.Equal("0 Races 0 Wins", text("RaceWinnersCircle(Clone)/winCount"));
		Player.tap("RaceWinnersCircle(Clone)/Button(Next)");
		Player.runFrames(2);
		Assert.Null(GameObject.Find("raceResultBoard"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void theWinnersCircleFillsItsLabelsWithTheMoneyInBillionsMillionsAndThousands()
	{
		start("SceneTitle");
		RaceWinnersCircle panel = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("prefabs/race/RaceWinnersCircle"))).GetComponent<RaceWinnersCircle>();
		// The expected strings treat money as units of 10,000 G. For example, 2545 is 25,450,000,
		// shown as 25M 450K. 123456 is 1,234,560,000, shown by its two largest units as 1B 234M.
		// Zero shows as 0Ｇ with no space.
		int[] money = { 0, 50, 2545, 200000, 123456, 100 };
		string[] shown = { "0Ｇ", "500K Ｇ", "25M 450K Ｇ", "2B Ｇ", "1B 234M Ｇ", "1M Ｇ" };
		for (int i = 0; i < money.Length; i++) {
			panel.initialize(winner(money[i]));
			Assert.Equal(shown[i], text("RaceWinnersCircle(Clone)/money"));
		}
		Assert.Equal("Bo", text("RaceWinnersCircle(Clone)/ownerName"));
		Assert.Equal("Lee", text("RaceWinnersCircle(Clone)/jockeyName"));
		Assert.Equal("Castrate", text("RaceWinnersCircle(Clone)/sex"));
		Assert.Equal("4 Age", text("RaceWinnersCircle(Clone)/age"));
		Assert.Equal("2 Races 1 Wins", text("RaceWinnersCircle(Clone)/winCount"));
	}

	[Fact]
	public void theRaceWinnersCircleFillsItsLabelsAndItsSpritesByRaceIdAndRank()
	{
		start("SceneTitle");
		RaceWinnersCircleCommon panel = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("prefabs/race/RaceWinnersCircleCommon"))).GetComponent<RaceWinnersCircleCommon>();
		// raceID, raceRank -> title, race class, horse class
		object[,] cases = {
			{ 25004, 7, "race_name_arc", "FarmStatusClassG2", "FarmStatusClassOpen" },
			{ 30101, 8, "race_name_dubaiwc", "FarmStatusClassG1", "FarmStatusClassOpen" },
			{ 30103, 0, "race_name_breeders", "FarmStatusClassNew", "FarmStatusClassNew" },
			{ 30107, 5, "race_name_hongkong", "FarmStatusClassOpen", "FarmStatusClassOpen" },
			{ 1, 6, "race_name_g3", "FarmStatusClassG3", "FarmStatusClassOpen" },
			{ 1, 11, "race_name_jpn1", "FarmStatusClassJPN1", "FarmStatusClassOpen" },
			{ 1, 4, "race_name_normal", "FarmStatusClass1600", "FarmStatusClass1600" },
			{ 1, 1, "race_name_normal", "FarmStatusClassNoWin", "FarmStatusClassNoWin" },
		};
		// One data object and one panel are reused for every case. Only raceID and raceRank
		// change, so the labels checked after the loop come from the same data.
		WinnersCircleDataCommon ws = raceWinner();
		for (int i = 0; i < cases.GetLength(0); i++) {
			ws.raceID = (int)cases[i, 0];
			ws.raceRank = (int)cases[i, 1];
			panel.initialize(ws);
			Assert.Equal(cases[i, 2], sprite("Anchor(Up)/raceTitle"));
			Assert.Equal(cases[i, 3], sprite("Anchor(Up)/raceClass"));
			Assert.Equal(cases[i, 4], sprite("Anchor(Bottom)/horseClass"));
		}
		// Pairs of path tail and expected text. Each tail is completed with the Anchor( prefix
		// when looked up.
		string[] labels = { "Up)/raceName_r", "Autumn Cup", "Bottom)/ownerName", "Ann", "Bottom)/jockeyName", "Kay", "Bottom)/sex", "F",
			"Bottom)/age", "3 Yrs", "Bottom)/winCount", "7 Races 3 Wins", "Bottom)/money", "1B 234M Ｇ" };
		for (int i = 0; i < labels.Length; i += 2) {
			Assert.Equal(labels[i + 1], text("Anchor(" + labels[i]));
		}
		Assert.Equal("Ann", panel.snsHash["ownerName"]);
		Assert.Equal("Autumn Cup", panel.snsHash["raceName"]);
		// The class badge sits at the left edge of the centred race name.
		Assert.Equal(-NGUISupport.getLabelWidth(GameObject.Find("Anchor(Up)/raceName")) / 2, GameObject.Find("Anchor(Up)/raceClass").transform.localPosition.x);
	}

	private static RaceCommentaryString table(string text)
	{
		TextAsset asset = new TextAsset();
		// TextAsset's text is set through its private _text field, so readFile parses exactly the
		// given string.
		typeof(TextAsset).GetField("_text", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(asset, text);
		RaceCommentaryString commentary = new RaceCommentaryString();
		commentary.readFile(asset);
		return commentary;
	}

	[Fact]
	public void theCommentaryTableIsReadIntoStateIfAndRandomBlocks()
	{
		RaceCommentaryString commentary = new RaceCommentaryString();
		commentary.readFile((TextAsset)Resources.Load("race/raceCommentary", typeof(TextAsset)));

		// The indices are state, if block and random block. In the shipped table the first state's
		// first if block has two random blocks.
		Assert.Equal(2, commentary.getRandBlockCount(0, 0));
		Assert.Equal(new ArrayList { "＜馬名＞ breaks well from gate ＜枠＞!", "And stays clear of the field." }, commentary.getString(0, 0, 0));
		Assert.Equal(new ArrayList { "＜馬名＞ is slow out of the gate." }, commentary.getString(0, 1, 0));
		Assert.Equal(3, commentary.getRandBlockCount(1, 0));
		Assert.Equal(new ArrayList { "＜先頭＞ sets the pace.", "The rest follow in a line." }, commentary.getString(1, 0, 1));
		Assert.Equal(new ArrayList { "＜馬名＞ wins it!", "＜騎手＞ stands up in the irons." }, commentary.getString(2, 0, 0));
		Assert.Empty(Player.errors);

		// Out of range: no blocks, and one empty line with an error.
		Assert.Equal(0, commentary.getRandBlockCount(3, 0));
		Assert.Equal(0, commentary.getRandBlockCount(0, 2));
		// Out-of-range indices give a block count of 0. For getString they give one empty line and
		// log one error.
		Assert.Equal(new ArrayList { string.Empty }, commentary.getString(1, 0, 3));
		Assert.Single(Player.errors);

		// Windows line ends read the same; a row of three fields ends the table, and a last row
		// with no newline is read.
		Assert.Equal(new ArrayList { "b", "c" }, table("h\r\nS,i,1,a\r\n,,2,b\r\n,,,c\r\n").getString(0, 0, 1));
		// The three-field row ,,2 ends the table, so b is never read.
		Assert.Equal(new ArrayList { "a" }, table("h\nS,i,1,a\n,,2\n,,,b\n").getString(0, 0, 0));
		Assert.Equal(new ArrayList { "a", "b" }, table("h\nS,i,1,a\n,,,b").getString(0, 0, 0));
	}

	[Fact]
	public void placeholdersAreReplacedWithTheirValues()
	{
		RaceCommentaryReplace replace = new RaceCommentaryReplace();
		replace.setKey("＜馬名＞", "Blue Storm");
		replace.setKey("＜先頭＞", "Red Sun");
		// Setting a key again replaces its value, so the second key now maps to the first
		// placeholder, which is itself replaced.
		replace.setKey("＜先頭＞", "＜馬名＞");
		replace.setKey("＜距離＞", "by two lengths");

		// A value may hold a placeholder of its own; each one is replaced everywhere it occurs.
		Assert.Equal("Blue Storm leads by two lengths; Blue Storm!", replace.replaceString("＜先頭＞ leads ＜距離＞; ＜馬名＞!"));
		Assert.Empty(Player.errors);
		// An unknown placeholder becomes empty, with an error.
		Assert.Equal("From gate !", replace.replaceString("From gate ＜枠＞!"));
		Assert.Single(Player.errors);
	}

	[Fact]
	public void theOnlineRaceStepsThroughItsPhasesAndGoesBackToTheFarm()
	{
		start("SceneTitle");
		SceneManager.Instance.disable();
		SceneManager.Instance.push("SceneOnlineRaceMain");
		Player.runFrames(2);
		// The top scene starts with message 0. Each button below moves to the next phase, shown by
		// the layer that phase builds.
		Assert.Equal("0", text("layerOnlineRaceSceneTop(Clone)/message"));

		Player.tap("Button(Watch)");
		Player.runFrames(2);
		Assert.Null(GameObject.Find("layerOnlineRaceSceneTop(Clone)"));
		Assert.Equal("101", text("layerOnlineRaceSceneGetData(Clone)/raceUniqueId"));
		// The data phase also puts a black layer over the screen, which the next tap removes.
		Assert.NotNull(GameObject.Find("layerBlack(Clone)"));

		Player.tap("Button(Next)");
		Player.runFrames(2);
		Assert.Null(GameObject.Find("layerBlack(Clone)"));
		Assert.NotNull(GameObject.Find("layerOnlineRaceSceneInformation(Clone)"));
		Player.tap("Button(Next)");
		Player.runFrames(2);
		Assert.Equal("False", text("layerOnlineRaceSceneRace(Clone)/initioLook"));
		Player.tap("Button(Next)");
		Player.runFrames(2);
		Assert.NotNull(GameObject.Find("layerOnlineRaceSceneResult(Clone)"));
		Player.tap("Button(Next)");
		Player.runFrames(2);
		Player.tap("Button(Entry)");
		Player.runFrames(2);
		Assert.Equal("1", text("layerOnlineRaceSceneEntry(Clone)/openId"));

		// Without popLayer the next phase goes over the current one; the top takes its message.
		LayerOnlineRaceMain main = GameObject.Find("layerOnlineRaceMain(Clone)").GetComponent<LayerOnlineRaceMain>();
		main.changePhaseTopScene(false, 5);
		main.changePhaseEntrySelect(true);
		Player.runFrames(2);
		// Entry select with true popped the top layer that had gone over the entry layer, leaving
		// the entry layer in place.
		Assert.Null(GameObject.Find("layerOnlineRaceSceneTop(Clone)"));
		Assert.NotNull(GameObject.Find("layerOnlineRaceSceneEntry(Clone)"));
		main.changePhaseTopScene(true, 5);
		Player.runFrames(2);
		// With popLayer true, the top replaces the entry layer and shows the message 5 it was
		// given.
		Assert.Equal("5", text("layerOnlineRaceSceneTop(Clone)/message"));

		Player.tap("Button(Farm)");
		Player.runFrames(2);
		// The farm button leaves the online race entirely and returns to the title scene.
		Assert.Null(GameObject.Find("SceneOnlineRaceMain(Clone)"));
		Assert.NotNull(GameObject.Find("SceneTitle(Clone)/layerTitle(Clone)"));
		Assert.Empty(Player.errors);
	}
}
