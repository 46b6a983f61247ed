using UnityEngine;
using Xunit;

public class DialogCommentTests : GameTest
{
	private GameObject layer;
	private Receiver receiver;

	private void startFarm()
	{
		start("SceneFarm");
		layer = GameObject.Find("layerFarmStableStatus(Clone)");
		receiver = layer.AddComponent<Receiver>();
	}

	[Fact]
	public void aDialogAnswersTheButtonTappedOnceItsFirstFramesPassAndCloses()
	{
		startFarm();
		GameObject dialog = Dialog.start(layer, -50f, Dialog.STYLE.OK_NG, "Sell the horse?", "onButton");
		Assert.Same(dialog, Dialog.start(layer, -50f, Dialog.STYLE.OK, "Another"));
		Player.runFrames(1);
		Assert.Contains("\"Sell the horse?\"", Player.screen());
		Assert.Equal(1, DataManager.Instance.touchGuardCount);

		// The tap that opened it must not also answer it.
		Player.tap("CommonDialog(Clone)/Panel/Button(OK)");
		Player.runFrames(4);
		Assert.Empty(receiver.got);
		Player.tap("CommonDialog(Clone)/Panel/Button(OK)");
		Assert.Equal(new object[] { Dialog.BUTTON.YES }, receiver.got);
		Assert.NotNull(GameObject.Find("SoundEffect(OK)"));
		Assert.Equal("CommonDialog(Clone)close", dialog.name);

		Player.runFrames(10);
		Assert.True(dialog == null);
		Assert.Equal(0, DataManager.Instance.touchGuardCount);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void dialogStylesEndAndTheAndroidBackKey()
	{
		startFarm();
		Player.platform = RuntimePlatform.Android;
		Dialog.start(layer, -50f, Dialog.STYLE.OK_NG, "Quit?", "onButton");
		Player.runFrames(5);
		Player.pressKey(KeyCode.Escape);
		Player.runFrames(10);
		Assert.Equal(new object[] { Dialog.BUTTON.NG }, receiver.got);

		Dialog one = Dialog.start(layer, -50f, Dialog.STYLE.OK, "Saved.", "onButton").GetComponent<Dialog>();
		Player.runFrames(1);
		Assert.Null(GameObject.Find("CommonDialog(Clone)/Panel/Button(NG)"));
		one.clearBackGround();
		Assert.Equal(Vector3.zero, one.transform.FindChild("Button(Back)").localScale);
		Assert.Equal("12 horses", one.addLabel("12 horses", Vector3.zero, Vector3.one).GetComponent<UILabel>().text);
		Dialog.end(layer);
		Player.runFrames(10);
		Assert.True(one == null);
		Assert.Single(receiver.got);

		Dialog.start(layer, -50f, Dialog.STYLE.NONE, "Please wait", null);
		Player.runFrames(6);
		Player.pressKey(KeyCode.Escape);
		Player.runFrames(1);
		Assert.Null(GameObject.Find("CommonDialog(Clone)/Panel/Button(OK)"));
		Assert.NotNull(GameObject.Find("CommonDialog(Clone)"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void aMessageBoxTurnsItsPagesAndClosesAfterTheLast()
	{
		startFarm();
		GameObject box = Comment.start(layer, -10f, new[] { "Welcome.", "This is your farm.", "Good luck!" }, "common_message_face_2_0");
		Comment comment = box.GetComponent<Comment>();
		comment.setWaitMode(Comment.WAIT_MODE.MESSAGE_BOX);
		comment.setCallBack(layer, "onEnd");
		comment.setNextPageCallBack(layer, "onPage");
		Assert.Contains("face [common_message_face_2_0]", Player.screen());
		comment.setCharacterAry(new[] { "face_a", "face_b" });

		// Taps are ignored while the box grows.
		Player.tap("CommonComment(Clone)/Panel/windowButton");
		Player.runFrames(6);
		Assert.Empty(receiver.got);
		Assert.Equal(1, DataManager.Instance.touchGuardCount);
		Player.tap("CommonComment(Clone)/Panel/windowButton");
		Assert.Contains("Label \"This is your farm.\"", Player.screen());
		Assert.Contains("face [face_b]", Player.screen());
		Player.tap("CommonComment(Clone)/bgButton");
		Assert.Contains("Label \"Good luck!\"", Player.screen());
		Assert.Contains("face [face_b]", Player.screen());
		Player.tap("CommonComment(Clone)/Panel/windowButton");
		Player.runFrames(1);
		Assert.Equal(new object[] { "page 0", "page 1", "page 2", "end" }, receiver.got);
		Assert.True(box == null);
		Assert.Equal(0, DataManager.Instance.touchGuardCount);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void aWindowStaysOnItsLastPageAndAOnePageWindowEndsAtOnce()
	{
		startFarm();
		Comment window = Comment.start(layer, -10f, new[] { "Choose a name.", "Tap OK." }, "", false).GetComponent<Comment>();
		window.setWaitMode(Comment.WAIT_MODE.WINDOW);
		window.setCallBack(layer, "onEnd");
		window.clearBackGround();
		Assert.Equal(Vector3.zero, window.transform.FindChild("bgButton/Background").localScale);
		Player.runFrames(1);
		Player.tap("CommonComment(Clone)/Panel/windowButton");
		Player.tap("CommonComment(Clone)/Panel/windowButton");
		Player.runFrames(1);
		Assert.Equal(new object[] { "end" }, receiver.got);
		Assert.False(window.isTouchState());
		Assert.Contains("Label \"Tap OK.\"", Player.screen());

		Comment one = Comment.start(window.gameObject, -10f, new[] { "Only page" }).GetComponent<Comment>();
		one.setWaitMode(Comment.WAIT_MODE.WINDOW);
		one.setCallBack(layer, "onEnd");
		Player.runFrames(6);
		Assert.Equal(new object[] { "end", "end" }, receiver.got);
		Assert.True(one != null);
		Assert.Empty(Player.errors);
	}
}
