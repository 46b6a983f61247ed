/*
 * Drives the shared dialog and message-box parts through simulated frames, taps and key presses.
 * Each test opens a part on the test host and then checks three things: the arguments its
 * callbacks delivered, in order, through receiver.got; what the screen shows; and that the touch
 * guard count drops back to zero once the part is gone. Dialogs answer through a named callback.
 * Message boxes report each page turn and their end through separate callbacks.
 */
using UnityEngine;
using Xunit;

public class DialogCommentTests : PartsTest
{
	/// <summary>
	/// Scene paths of the dialog's OK button and the message box's page button, which both tests
	/// tap by path.
	/// </summary>
	const string OK = "CommonDialog(Clone)/Panel/Button(OK)", PAGE = "CommonComment(Clone)/Panel/windowButton";

	[Fact]
	public void aDialogAnswersTheButtonTappedOnceItsFirstFramesPassAndCloses()
	{
		startOn();
		GameObject dialog = Dialog.start(host, -50f, Dialog.STYLE.OK_NG, "Sell the horse?", "onButton");
		// While a dialog is open on this host, a second start returns that same dialog instead of
		// opening another, so only one touch guard is held.
		Assert.Same(dialog, Dialog.start(host, -50f, Dialog.STYLE.OK, "Another"));
		Player.runFrames(1);
		Assert.Contains("\"Sell the horse?\"", Player.screen());
		Assert.Equal(1, DataManager.Instance.touchGuardCount);

		// The tap that opened it must not also answer it.
		Player.tap(OK);
		// Four more frames, five since opening, are enough for the dialog to take input, so the
		// next tap answers YES through onButton.
		Player.runFrames(4);
		Assert.Empty(receiver.got);
		Player.tap(OK);
		Assert.Equal(new object[] { Dialog.BUTTON.YES }, receiver.got);
		Assert.NotNull(GameObject.Find("SoundEffect(OK)"));
		// Answering renames the object with a close suffix. It is destroyed within the next ten
		// frames, and that releases its touch guard.
		Assert.Equal("CommonDialog(Clone)close", dialog.name);

		Player.runFrames(10);
		Assert.True(dialog == null);
		Assert.Equal(0, DataManager.Instance.touchGuardCount);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void dialogStylesEndAndTheAndroidBackKey()
	{
		startOn();
		Player.platform = RuntimePlatform.Android;
		Dialog.start(host, -50f, Dialog.STYLE.OK_NG, "Quit?", "onButton");
		Player.runFrames(5);
		// On Android the back key acts as the NG button of an OK_NG dialog once its first frames
		// have passed.
		Player.pressKey(KeyCode.Escape);
		Player.runFrames(10);
		Assert.Equal(new object[] { Dialog.BUTTON.NG }, receiver.got);

		Dialog one = Dialog.start(host, -50f, Dialog.STYLE.OK, "Saved.", "onButton").GetComponent<Dialog>();
		Player.runFrames(1);
		// An OK-style dialog builds no NG button.
		Assert.Null(GameObject.Find("CommonDialog(Clone)/Panel/Button(NG)"));
		one.clearBackGround();
		Assert.Equal(Vector3.zero, one.transform.FindChild("Button(Back)").localScale);
		Assert.Equal("12 horses", one.addLabel("12 horses", Vector3.zero, Vector3.one).GetComponent<UILabel>().text);
		// end closes the dialog without calling back, so the receiver still holds only the earlier
		// NG answer.
		Dialog.end(host);
		Player.runFrames(10);
		Assert.True(one == null);
		Assert.Single(receiver.got);

		// A NONE dialog has no buttons, and the back key does nothing to it, so it stays open.
		Dialog.start(host, -50f, Dialog.STYLE.NONE, "Please wait", null);
		Player.runFrames(6);
		Player.pressKey(KeyCode.Escape);
		Player.runFrames(1);
		Assert.Null(GameObject.Find(OK));
		Assert.NotNull(GameObject.Find("CommonDialog(Clone)"));
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void aMessageBoxTurnsItsPagesAndClosesAfterTheLast()
	{
		startOn();
		GameObject box = Comment.start(host, -10f, new[] { "Welcome.", "This is your farm.", "Good luck!" }, "common_message_face_2_0");
		Comment comment = box.GetComponent<Comment>();
		comment.setWaitMode(Comment.WAIT_MODE.MESSAGE_BOX);
		comment.setCallBack(host, "onEnd");
		comment.setNextPageCallBack(host, "onPage");
		Assert.Contains("[common_message_face_2_0]", Player.screen());
		comment.setCharacterAry(new[] { "face_a", "face_b" });

		// Taps are ignored while the box grows.
		Player.tap(PAGE);
		Player.runFrames(6);
		Assert.Empty(receiver.got);
		Assert.Equal(1, DataManager.Instance.touchGuardCount);
		// Six frames after opening the box has finished growing, so this tap turns to the second
		// page and shows the second face set by setCharacterAry.
		Player.tap(PAGE);
		Assert.Contains("Label \"This is your farm.\"", Player.screen());
		Assert.Contains("face [face_b]", Player.screen());
		// In message-box mode the background button turns pages as well as the page button does.
		Player.tap("CommonComment(Clone)/bgButton");
		Assert.Contains("Label \"Good luck!\"", Player.screen());
		Player.tap(PAGE);
		Player.runFrames(1);
		// Each turn, including the tap past the last page, calls onPage once. Then onEnd fires and
		// the box is destroyed within a frame.
		Assert.Equal(new object[] { "page 0", "page 1", "page 2", "end" }, receiver.got);
		Assert.True(box == null);
		Assert.Equal(0, DataManager.Instance.touchGuardCount);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void aWindowStaysOnItsLastPageAndAOnePageWindowEndsAtOnce()
	{
		startOn();
		Comment window = Comment.start(host, -10f, new[] { "Choose a name.", "Tap OK." }, "", false).GetComponent<Comment>();
		window.setWaitMode(Comment.WAIT_MODE.WINDOW);
		window.setCallBack(host, "onEnd");
		window.clearBackGround();
		Assert.Equal(Vector3.zero, window.transform.FindChild("bgButton/Background").localScale);
		Player.runFrames(1);
		// In window mode a tap counts one frame after opening. The tap on the last page calls
		// onEnd but leaves its text up, and the window stops taking touches.
		Player.tap(PAGE);
		Player.tap(PAGE);
		Player.runFrames(1);
		Assert.Equal(new object[] { "end" }, receiver.got);
		Assert.False(window.isTouchState());
		Assert.Contains("Label \"Tap OK.\"", Player.screen());

		// A one-page window opened under the first ends by itself within six frames with no tap,
		// and its object is not destroyed.
		Comment one = Comment.start(window.gameObject, -10f, new[] { "Only page" }).GetComponent<Comment>();
		one.setWaitMode(Comment.WAIT_MODE.WINDOW);
		one.setCallBack(host, "onEnd");
		Player.runFrames(6);
		Assert.Equal(new object[] { "end", "end" }, receiver.got);
		Assert.True(one != null);
		Assert.Empty(Player.errors);
	}
}
