/*
 * Tests for shared NGUI screen parts, all run on the farm through PartsTest.startOn: a scroll
 * list, effects, fades, swipes, blinking, the status bar, sound effects, button enabling and the
 * 3D camera. Callbacks by name go to the Receiver on host and are read from receiver.got. The
 * other results are read from object state after a counted number of frames. The alias E shortens
 * EffectManager and its nested types.
 */
using UnityEngine;
using Xunit;
using E = EffectManager;

public class ScreenPartsTests : PartsTest
{
	[Fact]
	public void aScrollListBuildsItsItemsOnTheGridAndReportsTheOneTapped()
	{
		startOn();
		// The panel and grid names match the last two initScrollView arguments, which name the
		// objects to build into.
		GameObject panel = new GameObject("ScrollPanel");
		UIDraggablePanel dragPanel = panel.AddComponent<UIDraggablePanel>();
		GameObject grid = new GameObject("ScrollGrid");
		grid.transform.parent = panel.transform;
		grid.AddComponent<UIGrid>().cellHeight = 100f;
		ScrollView list = panel.AddComponent<ScrollView>();
		// Three CommonScrollViewItem prefabs are laid out vertically, and taps are reported to
		// host as onItem.
		list.initScrollView(host, "onItem", ScrollView.SCROLLVIEW_DIRECTION_VERTICAL, 3, "prefabs/Common", "CommonScrollViewItem", "ScrollPanel", "ScrollGrid");

		Assert.Equal(3, grid.transform.childCount);
		Transform second = grid.transform.GetChild(1), third = grid.transform.GetChild(2);
		Assert.Equal("1", second.FindChild(ScrollView.OBJECT_NAME_INDEX).GetComponent<UILabel>().text);
		// Item 1 sits one cellHeight down: y = -1 × 100 = -100, with z at -1.
		Assert.Equal(new Vector3(0f, -100f, -1f), second.localPosition);
		Assert.Same(dragPanel, second.GetComponent<UIDragPanelContents>().draggablePanel);

		// What NGUI does on a tap: OnClick to the item's button, then to another item's body.
		second.FindChild("Button").gameObject.SendMessage("OnClick");
		// A tap on an item's Button and a tap on another item's Body each report their own item.
		third.FindChild("Body").gameObject.SendMessage("OnClick");
		Assert.Equal(new object[] { second.gameObject, third.gameObject }, receiver.got);
		// nPushIndex_ holds the last tapped index, which is 2 for the third item.
		Assert.Equal(2, list.nPushIndex_);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void effectsRunTheirFramesInEachModeUntilStopped()
	{
		startOn();
		Vector3 three = new Vector3(3f, 3f, 1f);
		E.Item wave = E.Instance.startEffect(E.TYPE.WAVE, Vector3.zero, Vector3.one, three, 1f, host.transform);
		E.Item pingpong = E.Instance.startEffect(E.TYPE.WAVE, Vector3.zero, Vector3.one, three, 0.5f, host.transform, E.MODE.PINGPONG);
		E.Item dust = E.Instance.startEffect(E.TYPE.DUST, Vector3.zero, Vector3.zero, Vector3.one, 0.5f, host.transform, E.MODE.LOOP);

		// At 15 frames the 1-second wave is halfway, 1 + (3 − 1) × 0.5 = 2, so a second is 30
		// frames. The 0.5-second ping-pong has just reached its end scale of 3.
		Player.runFrames(15);
		Assert.Equal(2f, wave.obj.transform.localScale.x, 3);
		Assert.Equal(0.4f, wave.sprObj.GetComponent<UISprite>().color.a, 3);
		Assert.Equal(3f, pingpong.obj.transform.localScale.x, 3);

		Player.runFrames(15);
		// The one-shot wave has ended and destroyed its object by frame 30, while the ping-pong is
		// back at 1.
		Assert.True(wave.obj == null);
		Assert.Equal(1f, pingpong.obj.transform.localScale.x, 3);
		Assert.Equal(0.1f, dust.obj.transform.localScale.y, 3);

		// The object is kept in a local so the check below covers the object itself after
		// stopping.
		GameObject dustObj = dust.obj;
		E.Instance.allStopEffect();
		Player.runFrames(1);
		Assert.True(dustObj == null && pingpong.obj == null);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void aFadeRunsItsDurationEachWayAndThenTellsItsEnd()
	{
		startOn();
		FadeEffect fade = host.AddComponent<FadeEffect>();
		int ends = 0;
		fade.FADE_END_EVENT += () => ends++;
		fade.direction = FadeEffect.FADE_DIREACTION_IN;
		fade.play();
		Player.runFrames(15);
		// An IN fade runs from 1 to 0 over 30 frames, so it is at 0.5 after 15.
		Assert.Equal(0.5f, fade.currentFade, 2);
		Player.runFrames(17);
		Assert.Equal(0f, fade.currentFade);
		Assert.Equal(1, ends);
		// The end event fires once at 0, and playing stops.
		Assert.False(fade.isPlaying);

		// Out to the limit and back in, with the one end event after the return.
		fade.direction = FadeEffect.FADE_DIREACTION_OUT;
		fade.maxLimit = 0.5f;
		// maxLimit caps the OUT fade at 0.5, and playAndReturn then turns it back IN.
		fade.playAndReturn();
		Player.runFrames(17);
		Assert.Equal(FadeEffect.FADE_DIREACTION_IN, fade.direction);
		// The direction has flipped, but the end event has not fired yet.
		Assert.Equal(1, ends);
		Player.runFrames(17);
		// The event fires only once the return fade finishes.
		Assert.Equal(2, ends);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void aSwipeInsideItsAreaSendsItsMessageOncePerTouch()
	{
		startOn();
		Stroke stroke = host.AddComponent<Stroke>();
		stroke.cbTarget = host;
		stroke.cbFuncName = "onStroke";
		// The two start points differ only in x (100 against 700); each drag moves +200 in x and
		// +20 in y over 10 frames.
		Vector3 inside = new Vector3(100f, 100f, 0f), outside = new Vector3(700f, 100f, 0f), step = new Vector3(200f, 20f, 0f);
		Player.drag(inside, inside + step, 10);
		// The 13 frames leave time for the 10-frame drag to finish and be handled.
		Player.runFrames(13);
		Assert.Equal(new object[] { "stroke" }, receiver.got);

		Player.drag(outside, outside + step, 10);
		// A drag starting at x 700 sends nothing.
		Player.runFrames(13);
		// With touchGuardCount raised, even an inside drag sends nothing, so got keeps its one
		// entry.
		DataManager.Instance.touchGuardCount++;
		Player.drag(inside, inside + step, 10);
		Player.runFrames(13);
		Assert.Single(receiver.got);
	}

	[Fact]
	public void blinkingStatusBarSoundsAndButtons()
	{
		startOn();
		GameObject blink = new GameObject("Blink");
		new GameObject("Cursor").transform.parent = blink.transform;
		blink.AddComponent<Blinkable>();
		Player.runFrames(21);
		// Blinkable hides its child after 21 frames and shows it again after 42.
		Assert.False(blink.transform.GetChild(0).gameObject.activeSelf);
		Player.runFrames(21);
		Assert.True(blink.transform.GetChild(0).gameObject.activeSelf);

		GameObject bar = new GameObject("StatusBar");
		new GameObject("Anchor(Up)").transform.parent = bar.transform;
		bar.AddComponent<StatusBarBase>();
		Player.runFrames(1);
		// After one frame a FarmDummy clone with a black sprite is under the bar's Anchor(Up).
		Assert.Equal(Color.black, GameObject.Find("StatusBar/Anchor(Up)/FarmDummy(Clone)/Sprite (CommonDummy)").GetComponent<UISprite>().color);

		SoundManager.playSe(SoundManager.SE.CLOSE);
		Player.runFrames(1);
		Assert.NotNull(GameObject.Find("SoundEffect(CLOSE)"));
		Player.runFrames(31);
		// The CLOSE sound object lasts past the first frame and is gone within 32.
		Assert.Null(GameObject.Find("SoundEffect(CLOSE)"));

		GameObject button = new GameObject("Button(Sell)");
		button.AddComponent<BoxCollider>();
		GameObject background = new GameObject("Background");
		background.transform.parent = button.transform;
		UISlicedSprite sprite = background.AddComponent<UISlicedSprite>();
		// The button is found by name; true gives its background white, false gray.
		UtilityNGUI.setEnableForButton("Button(Sell)", "Background", true);
		Assert.Equal(Color.white, sprite.color);
		UtilityNGUI.setEnableForButton("Button(Sell)", "Background", false);
		Assert.Equal(Color.gray, sprite.color);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void theCameraMovesToItsOrbitPointWhileItSticksAndIsLetGoByItsDefaults()
	{
		startOn();
		SuperCamera cam = GameObject.Find("Camera(3D)").GetComponent<SuperCamera>();
		GameObject world = GameObject.Find("World");
		// World is moved to z 100, so the target's world position is (10, 0, 105).
		world.transform.position = new Vector3(0f, 0f, 100f);
		GameObject target = new GameObject("target");
		target.transform.parent = world.transform;
		target.transform.localPosition = new Vector3(10f, 0f, 5f);
		cam.stickyDistance = 4f;
		cam.stickyHeight = 2f;
		cam.stickyOrbit = 0f;
		cam.targetObject = target.transform;
		cam.stickToObject = true;

		// A move while it sticks ends on the orbit point that the strict lock holds, 4 in front.
		cam.targetLocation = Vector3.zero;
		Assert.True(Player.runUntil(() => cam.stateReached, 400));
		Assert.True(Vector3.Distance(new Vector3(10f, 2f, 109f), cam.transform.position) < 0.1f);

		cam.restoreDefaults();
		// restoreDefaults unparents the camera.
		Assert.Null(cam.transform.parent);
		target.transform.localPosition = new Vector3(20f, 0f, 0f);
		Player.runFrames(1);
		// After the target moves, the camera stays at the zero targetLocation instead of
		// following.
		Assert.Equal(Vector3.zero, cam.transform.position);
		Assert.Empty(Player.errors);
	}
}
