/*
 * Tests for the setting and training scenes opened from the maintenance web view, for the rank
 * gadget, and for several debug animation levels. openFromTheWebView serves a top.html whose
 * script calls Unity.call with scene and arg, starts SceneMaintenance, and waits up to 30 frames
 * for that scene's clone. sprite and texture read sprite and texture names by object path. The
 * assertions compare these names and the labels after counted frames.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SettingTrainingTests : GameTest
{
	// The maintenance page (the web view the game opens from the start) asks for a scene.
	private void openFromTheWebView(string scene, string arg)
	{
		startServer();
		// arg goes in raw, so callers pass JSON: scene "SceneSetting" with arg "\"2\"" gives
		// {"scene":"SceneSetting","arg":"2"}.
		serverFile("web/maintenance/top.html", "<script>Unity.call('{\"scene\":\"" + scene + "\",\"arg\":" + arg + "}')</script>");
		start("SceneMaintenance");
		Assert.True(Player.runUntil(() => GameObject.Find(scene + "(Clone)") != null, 30));
	}

	private static string sprite(string path)
	{
		return GameObject.Find(path).GetComponent<UISprite>().spriteName;
	}

	private static string texture(string path, int material, string property)
	{
		// material indexes the renderer's materials array, and property is a shader texture name
		// such as _MainTex or _DecalTex.
		return GameObject.Find(path).renderer.materials[material].GetTexture(property).name;
	}

	[Fact]
	public void theWebViewOpensTheSettingPreviewWithTheLayerOfItsArgument()
	{
		// The argument "2" selects the harness layer.
		openFromTheWebView("SceneSetting", "\"2\"");

		Assert.NotNull(GameObject.Find("SceneSetting(Clone)/layerSettingChangeHarness(Clone)"));
		Assert.NotNull(GameObject.Find("/World/setting/choukyoStraight(Clone)"));
		Assert.NotNull(GameObject.Find("/World/setting/Sky"));
		Animation anim = GameObject.Find("/World/setting/horseJockeyHi").animation;
		Assert.True(anim.IsPlaying("horseJockeyGatein"));
		// The gate-in animation plays on a loop.
		Assert.Equal(WrapMode.Loop, anim["horseJockeyGatein"].wrapMode);
		// The scene's colours: menko 2, shadow roll 3, body 1 with bandage 4, dress 1/1 and 3, helmet 4.
		Assert.Equal("horse_menko_shadowroll_02_03", texture("horseJockeyHi/horse2", 0, "_DecalTex"));
		Assert.Equal("Horse_body_bandage_m_01_04", texture("horseJockeyHi/horse", 1, "_MainTex"));
		Assert.Equal("jockey_helmet_tops_03_04", texture("horseJockeyHi/jockey", 0, "_MainTex"));
		Assert.Equal("jockey_dress_01_01", texture("horseJockeyHi/jockey", 1, "_MainTex"));
		Assert.Equal("LightmapFar-3", LightmapSettings.lightmaps[3].lightmapFar.name);
		Assert.Empty(Player.errors);

		SceneManager.Instance.pop();
		Player.runFrames(2);
		Assert.Null(GameObject.Find("/World/setting"));
		// Popping removes the setting world but leaves /World.
		Assert.NotNull(GameObject.Find("/World"));

		// 1 the dress layer; 0 and what is no number the farm name's.
		string[,] cases = { { "1", "layerSettingChangeDress" }, { "0", "layerSettingFarmName" }, { "x", "layerSettingFarmName" } };
		for (int i = 0; i < cases.GetLength(0); i++) {
			// The argument is read from DataManager's webView at push time, so no page load is
			// needed here.
			DataManager.Instance.webView.sceneChangeArg = cases[i, 0];
			SceneManager.Instance.push("SceneSetting");
			Assert.NotNull(GameObject.Find("SceneSetting(Clone)/" + cases[i, 1] + "(Clone)"));
			SceneManager.Instance.pop();
			// One frame after each pop lets the old scene be destroyed before the next push is
			// looked up by name.
			Player.runFrames(1);
		}
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void thePanePreviewsTheFarmsHorseAfterTheChosenTrainingsAndTheGaugesEase()
	{
		// Every field is a JSON string, numbers included.
		openFromTheWebView("SceneTraining", "{\"name\":\"Star\",\"mentality\":\"3\",\"weight\":\"480\",\"weight_best\":\"476\",\"tired\":\"20\","
			+ "\"min_age\":\"96\",\"fin_peak_age\":\"200\",\"total_max_percent\":\"455\",\"growth_gauge\":\"80\",\"rank_capacity\":\"31\",\"age\":\"100\"}");
		Player.runFrames(2);

		// Trainings 1_1_1: mentality -1 (falling), weight 0, fatigue +3%, growth +0.6%.
		Assert.Equal("Star", text("pane/titleinfo/name"));
		Assert.Equal("60", text("pane/condition/percent"));
		Assert.Equal("trainingConditionIconDown", sprite("pane/condition/icon"));
		Assert.Equal("TrainingSelectArrow10", sprite("pane/condition/arrow"));
		Assert.Equal("480", text("pane/weight/labelGroup/value"));
		// Weight 480 against best 476 shows +4 wrapped in red and white colour codes, and the
		// weight has no arrow.
		Assert.Equal("([FF0000]+4[FFFFFF])", text("pane/weight/labelGroup/deficit"));
		Assert.Equal(TrainingArrowEffect.ARROW_NONE, GameObject.Find("pane/weight").transform.FindChild("arrow").GetComponent<TrainingArrowEffect>().texture);
		Assert.Equal("23", text("pane/fatigue/percent"));
		Assert.Equal("TrainingSelectArrow7", sprite("pane/fatigue/arrow"));
		Assert.Equal("46", text("pane/growth/percent"));
		Assert.Equal(".1", text("pane/growth/decimal"));
		Assert.Equal("2 Yrs Jan", text("pane/gadge/startDate"));
		Assert.Equal("4 Yrs Mar", text("pane/gadge/endDate"));
		Assert.Equal("FarmStatusRankBPlus", sprite("layerTraining/rank"));

		// Trainings 1_2_2: mentality -2, weight -2, fatigue +9%, growth +1.2%.
		Player.tap("trainingSelect/slot2");
		Player.tap("trainingSelect/slot3");
		Player.runFrames(11);
		// After slot2 and slot3 are tapped, slot3's label shows 2.
		Assert.Equal("2", text("trainingSelect/slot3/Label"));
		Assert.Equal("55", text("pane/condition/percent"));
		Assert.Equal("TrainingSelectArrow11", sprite("pane/condition/arrow"));
		Assert.Equal("478", text("pane/weight/labelGroup/value"));
		// At +2 the deficit text has no colour codes.
		Assert.Equal("(+2)", text("pane/weight/labelGroup/deficit"));
		Assert.Equal("29", text("pane/fatigue/percent"));
		Assert.Equal("TrainingSelectArrow8", sprite("pane/fatigue/arrow"));
		Assert.Equal(".7", text("pane/growth/decimal"));

		// The light bar eases out from 60% to 55%, about half way in a tenth of its 100 steps.
		UISlider light = GameObject.Find("conditionGadge/gadgeContainer/light").GetComponent<UISlider>();
		// The range matches the ease-out: 0.60 − 0.05 × about 0.5 ≈ 0.575.
		Assert.InRange(light.sliderValue, 0.565f, 0.585f);
		Player.runFrames(100);
		Assert.Equal(0.55f, light.sliderValue);
		// The dark bar is at 0.65.
		Assert.Equal(0.65f, GameObject.Find("conditionGadge/gadgeContainer/dark").GetComponent<UISlider>().sliderValue);

		// conditionStateDecimal writes the condition pane's decimal.
		GameObject.Find("pane").GetComponent<TrainingPaneInfo>().conditionStateDecimal = ".5";
		Assert.Equal(".5", text("pane/condition/decimal"));
		// The fatigue decimal stays empty.
		Assert.Equal("", text("pane/fatigue/decimal"));
		Assert.Empty(Player.errors);

		// A second horse, in the tutorial: rising mentality, fatigue and growth at their caps; the slots stay.
		SceneManager.Instance.pop();
		Player.runFrames(1);
		// The tutorial flag is set before the reload; the new arg has no name, weight or ages.
		DataManager.Instance.webView.tutorialFlag = true;
		serverFile("web/maintenance/top.html", "<script>Unity.call('{\"scene\":\"SceneTraining\",\"arg\":{\"mentality\":\"8\",\"mentality_force\":\"1\","
			+ "\"tired\":\"99\",\"total_max_percent\":\"455\",\"growth_gauge\":\"40\"}}')</script>");
		// Reload reads the page again, now serving the new file.
		Player.tap("layerWebView/Button(Reload)");
		Assert.True(Player.runUntil(() => GameObject.Find("SceneTraining(Clone)") != null, 30));
		Player.tap("trainingSelect/slot1");
		Player.runFrames(2);
		Assert.Equal("1", text("trainingSelect/slot1/Label"));
		// Mentality 8 with mentality_force 1 gives 95, shown rising.
		Assert.Equal("95", text("pane/condition/percent"));
		Assert.Equal("trainingConditionIconUp", sprite("pane/condition/icon"));
		Assert.Equal("TrainingSelectArrow1", sprite("pane/condition/arrow"));
		// Tired 99 plus the training's fatigue is shown capped at 100.
		Assert.Equal("100", text("pane/fatigue/percent"));
		Assert.Equal("40", text("pane/growth/percent"));
		// Growth stays at 40.0.
		Assert.Equal(".0", text("pane/growth/decimal"));
		Assert.Equal("FarmStatusRankP", sprite("layerTraining/rank"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void theRankGadgetShowsTheSpriteOfItsCode()
	{
		GameObject go = new GameObject("rank");
		UISprite s = go.AddComponent<UISprite>();
		TrainingGadgeRank rank = go.AddComponent<TrainingGadgeRank>();
		rank.rank = 42;
		// The gadget writes its code's sprite to the UISprite on the same object: 42 gives AA.
		Assert.Equal("FarmStatusRankAA", s.spriteName);
		// A code with no sprite leaves the last one; the next rank goes up to the next code.
		rank.rank = 13;
		Assert.Equal("FarmStatusRankAA", s.spriteName);
		rank.rank = 11;
		rank.getNextRank();
		// getNextRank from 11 gives C.
		Assert.Equal("FarmStatusRankC", s.spriteName);
		rank.rank = 52;
		rank.getNextRank();
		// getNextRank leaves 52 unchanged.
		Assert.Equal(52, rank.rank);
	}

	[Fact]
	public void theAnimationLevelsCrossFadeByTheirButtonsAndTheRandomHorseGetsItsTextures()
	{
		DebugLevels.build("AnimationHokanHorseBaby", new Dictionary<string, string>());
		Player.runFrames(1);
		Player.pressGuiButton("sleepBaby");
		Player.runFrames(1);
		Animation anim = GameObject.Find("model").animation;
		Assert.True(anim.IsPlaying("sleepBaby"));
		// sleepBaby plays with ClampForever as its wrap mode.
		Assert.Equal(WrapMode.ClampForever, anim.wrapMode);
		Player.pressGuiButton("tailWhipBaby");
		Player.runFrames(1);
		Assert.True(anim.IsPlaying("tailWhipBaby"));
		// One frame after the next button, tailWhipBaby plays and sleepBaby has stopped.
		Assert.False(anim.IsPlaying("sleepBaby"));

		// Reset before building the next level.
		Player.reset();
		DebugLevels.build("AnimationHokanGuide", new Dictionary<string, string>());
		Player.runFrames(1);
		Player.pressGuiButton("walkKubiSitaGuide");
		Player.runFrames(1);
		Assert.True(GameObject.Find("model").animation.IsPlaying("walkKubiSitaGuide"));

		// Horse 3: its number, menko and shadow roll, body and bandage, and helmet in colour 3.
		DebugLevels.build("RandomTexHorse", new Dictionary<string, string>());
		// The patterns allow numbers 01 to 06 in colour 03, menko and shadow roll 01 to 12, and
		// body 01 to 08 with bandage 01 to 12.
		Assert.Matches("^horse_zekken_number_0[1-6]_03$", texture("mesh", 0, "_MainTex"));
		Assert.Matches("^horse_menko_shadowroll_(0[1-9]|1[0-2])_(0[1-9]|1[0-2])$", texture("mesh", 0, "_DecalTex"));
		string bandage = texture("mesh", 1, "_MainTex");
		Assert.Matches("^Horse_body_bandage_n_0[1-8]_(0[1-9]|1[0-2])$", bandage);
		// The helmet repeats the bandage's last two characters; for example, ..._n_05_07 gives
		// jockey_helmet_tops_03_07.
		Assert.Equal("jockey_helmet_tops_03_" + bandage.Substring(bandage.Length - 2), texture("mesh", 2, "_MainTex"));
		Assert.Empty(Player.errors);
	}
}
