using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The hint button: the next step of the level from its saved state and the inventory, and its recharge.</summary>
public class HintTests : GameTest
{
	Scene0Manager Scene { get { return Find<Scene0Manager>("Scene0Manager"); } }

	/// <summary>The hints shown now, by the names of the points of the level they show over.</summary>
	static string[] Shown()
	{
		HintManager hints = Find<HintManager>("HintManagerScene0");
		return Object.FindObjectsOfType(typeof(ParticleSystem)).Cast<ParticleSystem>()
			.Select(p => hints.sceneHintPoints.FirstOrDefault(t => t.position == p.transform.position))
			.Select(t => t == null ? "item" : t.name).ToArray();
	}

	/// <summary>A player whose saved ww0 has played its video, with the scene state and open map levels given.</summary>
	void SavedWw0(StateList state, params string[] mapLevels)
	{
		Start();
		GSManager.Instance.AddNewUserAndSetCurrent("Bob");
		GSManager.Instance.ChangeCurrentPlayerName("Bob");
		state.Add("isVidoePlayed", true);
		GSManager.Instance.SetSceneState("0", state);
		StateList levels = new StateList();
		for (int i = 0; i < mapLevels.Length; i++) levels.Add("_" + i, mapLevels[i]);
		GSManager.Instance.SetOpenMapLevels(levels);
	}

	[Fact]
	public void TheHintShowsTheNextStepAndAfterItIsDoneTheFollowingOne()
	{
		SavedWw0(new StateList());
		Start("ww0");
		Run("wait 2", "press HUDManager ClickHint", "wait 1");
		Assert.Equal(new[] { "TakePoster" }, Shown());

		Run("wait 3", "press Scene0Manager TakePoster", "wait 1", "press predmetAdder PredmetMoveToJacheika", "wait 2");
		Run("press HUDManager ClickHint", "wait 1");
		Assert.Equal(new[] { "ClickDoor" }, Shown());
	}

	[Fact]
	public void AnItemsStepOpensItsWindowThenShowsTheItemAndItsTargetInTheWindow()
	{
		StateList state = new StateList();
		state.Add("isWallPosterPresent", false);
		state.Add("isDoorClickedFirstTime", true);
		SavedWw0(state);
		Start("ww0");
		HUDManager hud = Find<HUDManager>("HUDManager");
		hud.AddPredmetInsideMenu("P_B01Plakat", "obj0_poster");
		Run("wait 2", "press HUDManager ClickHint", "wait 1");
		Assert.Equal(new[] { "OpenUnderDoorWindow" }, Shown());

		Run("wait 3", "press Scene0Manager ClickOnUnderDoor", "wait 2", "press HUDManager ClickHint", "wait 1");
		Assert.Equal(new[] { "item", "PutPosterUnderDoor" }, Shown());
		Run("press Scene0Manager HideUnderDoorWindow", "wait 2");
		Assert.Empty(Shown());
	}

	[Fact]
	public void ASceneWithNothingLeftPointsToTheExitTowardTheSceneWithSomethingToDo()
	{
		StateList state = new StateList();
		state.Add("isWallPosterPresent", false);
		state.Add("isDoorOpenedOrClosed", true);
		SavedWw0(state, "ww0", "ww1");
		Start("ww0");
		Run("wait 2", "press HUDManager ClickHint", "wait 1");
		Assert.Equal(new[] { "ww1" }, Shown());
		Assert.Equal("RazbitSteklo", HintManager.GetHintScene1(new[] { "P_B02Kamen" }));
	}

	[Fact]
	public void TheHintButtonRechargesBeforeItCanBeUsedAgain()
	{
		SavedWw0(new StateList());
		Start("ww0");
		Run("wait 2", "press hintFiller ClickMe", "wait 1");
		Assert.Empty(Shown());

		Run("wait 33", "press hintFiller ClickMe", "wait 1");
		Assert.Equal(new[] { "TakePoster" }, Shown());
		Run("wait 3", "press hintFiller ClickMe", "wait 1");
		Assert.Empty(Shown());
		Assert.True(Find<HintFiller>("hintFiller").GetPercent() < 67);
	}
}
