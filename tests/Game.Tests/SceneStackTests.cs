/*
 * Shared helpers for the screen-part tests, plus the scene stack tests. Receiver appends each
 * message it gets to got, in call order. PartsTest starts the farm and attaches a Receiver to its
 * stable-status layer, so parts under test can call back by method name. SceneStackTests checks
 * the scene manager's push, pop, disable and combined pop calls against the farm, and checks layer
 * pushing and clearing within one scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Hears the messages the shared screen parts send, in order.
/// </summary>
public class Receiver : MonoBehaviour
{
	/// <summary>
	/// Buttons are stored as Dialog.BUTTON values, pages as "page n", end and stroke as fixed
	/// strings, and items as the GameObject itself; tests compare the whole list.
	/// </summary>
	public List<object> got = new List<object>();

	/// <summary>
	/// The handlers are private, so they are reached only by name-based messaging such as
	/// SendMessage.
	/// </summary>
	void onButton(Dialog.BUTTON button) { got.Add(button); }
	void onPage(int index) { got.Add("page " + index); }
	void onEnd() { got.Add("end"); }
	void onItem(GameObject item) { got.Add(item); }
	void onStroke() { got.Add("stroke"); }
}

/// <summary>
/// Starts the game on the farm and puts a Receiver on its layer.
/// </summary>
public abstract class PartsTest : GameTest
{
	protected GameObject host;
	protected Receiver receiver;

	/// <summary>
	/// Call this first in a test; host and receiver stay null until it runs.
	/// </summary>
	protected void startOn()
	{
		start("SceneFarm");
		host = GameObject.Find("layerFarmStableStatus(Clone)");
		receiver = host.AddComponent<Receiver>();
	}
}

public class SceneStackTests : GameTest
{
	[Fact]
	public void aSceneOverTheFarmInterruptsItAndItsPopActivatesIt()
	{
		start("SceneFarm");
		GameObject farm = GameObject.Find("SceneFarm(Clone)");
		LayerFarmStableStatus layer = GameObject.Find("SceneFarm(Clone)/layerFarmStableStatus(Clone)").GetComponent<LayerFarmStableStatus>();
		// tabletSupport is on for the farm, off while SceneOption is on top, and back on after the
		// pop.
		Assert.True(ResolutionSupport.Instance().tabletSupport);

		SceneManager.Instance.push("SceneOption");
		Player.runFrames(1);
		// Pushing interrupts the layer below without destroying it.
		Assert.True(layer.interrupted);
		Assert.NotNull(GameObject.Find("SceneOption(Clone)/layerOption(Clone)"));
		Assert.False(ResolutionSupport.Instance().tabletSupport);

		SceneManager.Instance.pop();
		Player.runFrames(1);
		// Compared with == null because Unity's overloaded equality reports destroyed objects as
		// null, which Assert.Null does not see.
		Assert.True(GameObject.Find("SceneOption(Clone)") == null);
		Assert.False(layer.interrupted);
		Assert.True(ResolutionSupport.Instance().tabletSupport);

		// Hidden under a scene, the farm comes back only when enabled.
		SceneManager.Instance.disable();
		SceneManager.Instance.push("SceneRaceStart");
		// After disable, the push hides the farm at once, before any frame runs.
		Assert.False(farm.activeSelf);
		SceneManager.Instance.changeScenePopWithEnable(true, true);
		Player.runFrames(1);
		Assert.True(farm.activeSelf);
		Assert.False(layer.interrupted);
		Assert.True(GameObject.Find("SceneRaceStart(Clone)") == null);

		SceneManager.Instance.changeScenePopWithPush("SceneRaceStart", true, true);
		Player.runFrames(1);
		// changeScenePopWithPush replaces the farm, which is destroyed rather than hidden.
		Assert.True(farm == null);
		Assert.NotNull(GameObject.Find("SceneRaceStart(Clone)"));

		SceneManager.Instance.push("SceneOption");
		// popAll removes both pushed scenes in one call.
		SceneManager.Instance.popAll();
		Player.runFrames(1);
		Assert.True(GameObject.Find("SceneRaceStart(Clone)") == null && ResolutionSupport.Instance().tabletSupport);
		Assert.Empty(Player.errors);
	}

	[Fact]
	public void layersStackOnTheirSceneAndClearByTheRuleGiven()
	{
		start("SceneRaceStart");
		SceneBase scene = GameObject.Find("SceneRaceStart(Clone)").GetComponent<SceneBase>();
		GameObject first = scene.pushLayer("layerOption", true, 0f);
		// With a 0.5 delay, pushLayer returns null and the first layer stays on top; the layer
		// appears within 20 frames.
		Assert.Null(scene.pushLayer("layerFarm/layerFarmStableStatus", false, 0.5f));
		Assert.Same(first, scene.getPeekLayer());
		Assert.True(Player.runUntil(() => scene.getPeekLayer() != first, 20));
		GameObject second = scene.getPeekLayer();
		// The second layer sits at z -10.
		Assert.Equal(-10f, second.transform.localPosition.z);

		// popLayer shows the layer below again.
		first.SetActive(false);
		scene.popLayer();
		Player.runFrames(1);
		Assert.True(second == null);
		Assert.True(first.activeSelf);

		scene.pushLayer("layerOption", true, 0f);
		scene.pushLayer("layerOption", true, 0f);
		// With three layers stacked, CLEAR_REST_ONE leaves only the bottom one, first.
		scene.clearLayer(SceneBase.CLEAR_REST_ONE);
		Assert.Same(first, scene.getPeekLayer());
		scene.clearLayer(SceneBase.CLEAR_ALL);
		Player.runFrames(1);
		Assert.True(first == null);
		// With no layers left, getPeekLayer throws rather than returning null.
		Assert.Throws<InvalidOperationException>(() => scene.getPeekLayer());
		Assert.Empty(Player.errors);
	}
}
