/*
 * Opens the web view by filling the shared DataManager.webView settings and pushing sceneWebView
 * over the disabled current scene. The tests check the loading animation, title and buttons, the
 * page's calls into the game through callBack, and a page asking for a scene, which opens over the
 * web view and hides it until that scene pops.
 */
using UnityEngine;
using Xunit;

public class WebViewTests : GameTest
{
	private DataManager.WebView open(string page, string postData = "")
	{
		// The settings are shared, so they must be set before the push reads them; the instance is
		// returned so callbacks can be attached before frames run.
		DataManager.WebView w = DataManager.Instance.webView;
		w.titlName = "Restore";
		w.apps = "web";
		w.page = page;
		w.postData = postData;
		w.buttonClose = true;
		w.buttonBack = false;
		// Disabling hides the current scene while the web view shows, and closing brings it back.
		SceneManager.Instance.disable();
		SceneManager.Instance.push("sceneWebView");
		return w;
	}

	[Fact]
	public void thePageShowsWithItsTitleAndButtonsAnswersAndCloses()
	{
		start("SceneTitle");
		startServer();
		// The shown text has the entity decoded, and Unity.call hands its JSON string to callBack
		// unchanged.
		serverFile("web/jmb/restore@uiid=42.html", "<html><head><title>x</title></head><body><p>Farm &amp; horses restored</p>"
			+ "<script>Unity.call('{\"data\":{\"connection_result\":1}}');</script></body></html>");
		string answer = null;
		bool closed = false;
		DataManager.WebView w = open("jmb/restore", "uiid=42&platform_id=1");
		w.callBack = s => answer = s;
		w.buttonCloseCallBack = () => closed = true;
		Player.runFrames(1);

		// The loading animation shows in the first frame and is gone three frames later.
		Assert.NotNull(GameObject.Find("layerWebView/NowLoading/Anchor(Up)/HorseWebAnimartion"));
		Assert.Null(GameObject.Find("SceneTitle(Clone)"));
		Player.runFrames(3);
		Assert.Null(GameObject.Find("layerWebView/NowLoading"));
		Assert.Equal("Farm & horses restored", text("layerWebView/WebViewObject"));
		Assert.Equal("Restore", text("layerWebView/Title"));
		Assert.NotNull(GameObject.Find("layerWebView/Button(Close)"));
		Assert.Null(GameObject.Find("layerWebView/Button(Back)"));
		Assert.Equal("{\"data\":{\"connection_result\":1}}", answer);

		Player.tap("layerWebView/Button(Close)");
		Player.runFrames(1);
		Assert.Null(GameObject.Find("sceneWebView(Clone)"));
		Assert.NotNull(GameObject.Find("SceneTitle(Clone)"));
		Assert.True(closed);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void aPageThatAsksForASceneOpensItOverTheWebViewWithItsArgument()
	{
		start("SceneTitle");
		startServer();
		// The page's scene request opens that scene, stores its argument as a JSON string, and
		// hides the web view object.
		serverFile("web/shop/top.html", "<script>Unity.call('{\"scene\":\"SceneTitle\",\"arg\":{\"horse_id\":5}}')</script>");
		open("shop/top");
		Player.runFrames(4);

		Assert.Equal("{\"horse_id\":5}", DataManager.Instance.webView.sceneChangeArg);
		Assert.NotNull(GameObject.Find("SceneTitle(Clone)/layerTitle(Clone)"));
		Assert.Null(GameObject.Find("layerWebView/WebViewObject"));

		// The scene ends as the gacha scenes do: pops itself and tells the page.
		SceneManager.Instance.changeScenePopWithEnable(true, true);
		new GameObject("layer").AddComponent<LayerBase>().webView.getWebViewObject().EvaluateJS("toggleDisplay();");
		Player.runFrames(1);
		Assert.NotNull(GameObject.Find("layerWebView/WebViewObject"));
		Assert.Contains("WebViewObject.EvaluateJS: toggleDisplay();", Player.log);
		Assert.Empty(Player.errors);
	}
}
