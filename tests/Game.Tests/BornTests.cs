using System.IO;
using UnityEngine;
using Xunit;

public class BornTests : GameTest
{
	/// <summary>
	/// A pony-info reply with extension_flag 0 and rank_capacity 52. With it a full stable goes
	/// straight to the sale page, with no extension offer.
	/// </summary>
	const string WHITE_COLT = "{\"mother_name\":\"Snow Queen\",\"father_name\":\"Frost\",\"owner_name\":\"Me\",\"eponym\":\"\",\"eponym_pos\":\"0\",\"extension_flag\":\"0\","
		+ "\"horse\":[{\"horse_id\":\"7\",\"sex\":\"0\",\"age\":\"0\",\"rank_capacity\":\"52\",\"hair_color\":\"8\"}]}";

	/// <summary>
	/// Returns once the first comment is up. Every test here reads that comment's text or taps past
	/// it.
	/// </summary>
	void startBorn()
	{
		start("SceneBorn");
		Assert.True(Player.runUntil(() => GameObject.Find("CommonComment(Clone)") != null, 300));
	}

	// Taps through the birth and rank comments to the name panel.
	void toNamePanel()
	{
		Player.runFrames(10);
		Player.tap("bgButton");
		Player.runFrames(10);
		Player.tap("bgButton");
		Assert.True(Player.runUntil(() => GameObject.Find("BornInput(Clone)") != null, 30));
		Player.runFrames(2);
	}

	// Types a name and presses OK; with yes, confirms it and waits for the server's answer.
	void sendName(string name, bool yes = true)
	{
		Player.type("Input", name);
		Player.tap("BornInput(Clone)/Button(OK)");
		Player.runFrames(10);
		if (yes) {
			// Counted before OK is tapped, so the wait below needs a new setname entry. A line
			// logged by an earlier attempt in the same test does not count.
			int answered = Player.log.FindAll(l => l.Contains("pony/setname")).Count;
			Player.tap("CommonDialog(Clone)/Panel/Button(OK)");
			// 300 frames leaves room for the server's answer before the next step reads the
			// screen.
			Assert.True(Player.runUntil(() => Player.log.FindAll(l => l.Contains("pony/setname")).Count > answered, 300));
			Player.runFrames(15);
		}
	}

	// Past the congratulations and the stable dialog (No), to the full-stable handling.
	void pastTheStableDialog()
	{
		Player.tap("bgButton");
		Player.runFrames(3);
		Player.tap("Button(NO)");
		Player.runFrames(10);
	}

	// The scene has popped itself for the web page.
	void assertLeftFor(string page, string title)
	{
		Player.runFrames(5);
		Assert.Equal(page, DataManager.Instance.webView.page);
		Assert.Null(GameObject.Find("SceneBorn(Clone)"));
		Assert.Contains(title, text("layerWebView/WebViewObject"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void aFoalIsBornNamedAndSentToTheFarm()
	{
		startServer();
		startBorn();
		Assert.Equal(UtilityProject.SexString[1] + Localiz.str[234] + Localiz.str[233] + Localiz.str[234] + Localiz.str[679], text("Label(Name)"));
		Assert.StartsWith("Misty Meadow" + Localiz.str[236], text("CommonComment(Clone)/Panel/Label"));
		Player.runFrames(10);
		// The server's foal: hair colour 3, a white head and right foreleg.
		Material[] coat = GameObject.Find("born/horseBabyHi/Reference").renderer.materials;
		// Hair colour 3 picks the _04 body and hair textures. Each white spot adds its own mark
		// texture.
		Assert.Equal(new[] { "horsebaby_body_04", "horsebaby_hair_04", "horsebaby_head_01", "horsebaby_fr_01" },
			new[] { coat[0].mainTexture.name, coat[1].mainTexture.name, coat[0].GetTexture("_MarkHead").name, coat[0].GetTexture("_MarkFR").name });
		// No left-foreleg spot, so that mark slot stays empty.
		Assert.Null(coat[0].GetTexture("_MarkFL"));
		Player.tap("bgButton");
		Player.runFrames(10);
		string rankMessage;
		// Rank capacity 31 selects comment 31 and the green stars, the same band as in the star
		// test below.
		Assert.Equal(UtilityProject.getComment(31, out rankMessage), text("CommonComment(Clone)/Panel/Label"));
		Assert.Equal("starGreen", GameObject.Find("newBornParticleEffect/Stars").renderer.material.mainTexture.name);
		Player.tap("bgButton");
		Assert.True(Player.runUntil(() => GameObject.Find("BornInput(Clone)") != null, 30));
		Player.runFrames(2);

		// A random name: an adjective and a noun of text/HorseRandomName; Random gives another.
		string names = File.ReadAllText(Path.Combine(Player.resourcesPath, "Resources/text/HorseRandomName.csv"));
		string first = text("Input/Label");
		string[] words = first.Split(' ');
		// The trailing "\n" makes this a whole-field match. It holds only while the CSV uses LF
		// line ends.
		Assert.Contains(",A," + words[0] + "\n", names);
		Assert.Contains(",N," + words[1] + "\n", names);
		Assert.Equal(Localiz.str[250], text("Label(CrownName)"));
		Player.tap("Button(Random)");
		Assert.NotEqual(first, text("Input/Label"));

		sendName("Silver Comet");
		Assert.Equal("Silver Comet", text("CommonHorseNameBar(Clone)/Label(Name)"));
		Assert.StartsWith("[00FF00]Silver Comet", text("CommonComment(Clone)/Panel/Label"));
		Player.tap("bgButton");
		Player.runFrames(3);
		Assert.Contains("Silver Comet", text("CommonComment(Clone)/Panel/Label"));
		Player.tap("Button(YES)");
		Player.runFrames(10);
		Assert.Equal(Localiz.str[810], text("CommonDialog(Clone)/Panel/Label"));
		Player.tap("CommonDialog(Clone)/Panel/Button(OK)");
		Player.runFrames(3);
		Assert.Null(GameObject.Find("SceneBorn(Clone)"));
		Assert.Null(GameObject.Find("World/born"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void refusedNamesCanBeChangedAndAFullStableOffersTheExtension()
	{
		startServer();
		// The array answers successive setname requests one element at a time, in order. The first
		// five are refused and the sixth, 100, accepts the name.
		serverFile("game/pony/setname.json", "[{\"result_no\":\"1\"},{\"result_no\":\"3\"},{\"result_no\":\"4\"},{\"result_no\":\"5\"},{\"result_no\":\"9\"},{\"result_no\":\"100\"}]");
		startBorn();
		toNamePanel();
		// Results 1, 3, 4, 5 and 9 map in turn to messages 260, 262, 263, 264 and 265. Each
		// message shows inside the name panel and leaves it open, so the same name can be sent
		// again.
		foreach (int i in new[] { 260, 262, 263, 264, 265 }) {
			sendName("Brave Arrow");
			Assert.Equal(Localiz.str[i], text("BornInput(Clone)/CommonDialog(Clone)/Panel/Label"));
			Player.tap("CommonDialog(Clone)/Panel/Button(OK)");
			Player.runFrames(10);
		}
		sendName("Brave Arrow");
		// The sixth answer accepts the name, so the panel closes and the stable dialog follows.
		Assert.Null(GameObject.Find("BornInput(Clone)"));
		pastTheStableDialog();
		Assert.Equal(Localiz.str[244], text("CommonDialog(Clone)/Panel/Label"));
		Player.tap("CommonDialog(Clone)/Panel/Button(OK)");
		assertLeftFor("extension/farm", Localiz.str[245]);
	}

	[Fact]
	public void aFullStableWithNoExtensionGoesToTheSalePage()
	{
		startServer();
		serverFile("game/pony/getponyinfo.json", WHITE_COLT);
		serverFile("game/pony/setname.json", "{\"result_no\":\"100\"}");
		startBorn();
		Assert.Equal("Snow Queen" + Localiz.str[239] + " " + Localiz.str[231] + " " + Localiz.str[240], text("CommonComment(Clone)/Panel/Label"));
		toNamePanel();
		sendName("Mighty Storm");
		pastTheStableDialog();
		Assert.Equal(Localiz.str[243], text("CommonComment(Clone)/Panel/Label"));
		Player.tap("bgButton");
		assertLeftFor("horse/foal", Localiz.str[246]);
	}

	[Fact]
	public void theNameCheckTakesTwoToTwentyLatinLetters()
	{
		startServer();
		startBorn();
		toNamePanel();
		// Rejected names: empty, one letter, non-Latin, and 24 characters ("Swift Arrow of the
		// Hills"), which is over twenty.
		foreach (string name in new[] { "", "X", "名馬", "Swift Arrow of the Hills" }) {
			sendName(name, false);
			Assert.Equal(Localiz.str[258], text("CommonDialog(Clone)/Panel/Label"));
			Player.tap("CommonDialog(Clone)/Panel/Button(OK)");
			Player.runFrames(10);
		}
		// "Ç" counts as a Latin letter. The name passes the check and reaches the confirmation
		// dialog with the name quoted.
		sendName("Ça Va", false);
		Assert.Equal(Localiz.str[256] + "Ça Va" + Localiz.str[257], text("CommonDialog(Clone)/Panel/Label"));
		// Cancel sends nothing.
		Player.tap("CommonDialog(Clone)/Panel/Button(NG)");
		Player.runFrames(10);
		Assert.DoesNotContain(Player.log, l => l.Contains("pony/setname"));
		Assert.NotNull(GameObject.Find("BornInput(Clone)"));
	}

	[Fact]
	public void comingBackFromTheCrownNamePageRefreshesTheCrownName()
	{
		startServer();
		startBorn();
		toNamePanel();
		Player.tap("Button(Change)");
		Player.runFrames(5);
		Assert.Contains("Choose the crown name", text("layerWebView/WebViewObject"));
		Assert.Null(GameObject.Find("SceneBorn(Clone)"));

		Player.tap("layerWebView/Button(Close)");
		// The crown name is fetched again on return. Random then uses it as the first word.
		Assert.True(Player.runUntil(() => text("Label(CrownName)") == "Hill", 300));
		Player.tap("Button(Random)");
		Assert.StartsWith("Hill ", text("Input/Label"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void theStarsTakeTheColourOfTheRankCapacity()
	{
		GameObject effect = (GameObject)Object.Instantiate(Resources.Load("prefabs/effects/newBorn/particleEffect"));
		NewBornParticleEffect stars = effect.GetComponent<NewBornParticleEffect>();
		Renderer r = effect.transform.FindChild("Stars").renderer;
		// Below 12 the stars stay hidden.
		stars.colour = 11;
		Assert.False(r.gameObject.activeSelf);
		// Each value is the lowest or highest of its colour band.
		foreach (var band in new[] { (12, "starBlue"), (31, "starGreen"), (32, "starRed"), (51, "starYellow") }) {
			stars.colour = band.Item1;
			Assert.True(r.gameObject.activeSelf);
			Assert.Equal(band.Item2, r.material.mainTexture.name);
		}
		// 52 cycles the colours; above it hides the effect.
		stars.colour = 52;
		// Lets the cycle move before the colour is read back.
		Player.runFrames(30);
		// While cycling, the colour reads back as one of the band values.
		Assert.Contains(stars.colour, new[] { 21, 31, 42, 51 });
		stars.colour = 53;
		Assert.False(effect.activeSelf);
	}
}
