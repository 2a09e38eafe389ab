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

		// ww4 saved: the sword taken, the boards on the door; the crowbar takes them off, then the saw is there
		StateList scene4 = new StateList();
		scene4.Add("isMechPresent", false);
		GSManager.Instance.SetSceneState("4", scene4);
		Assert.Equal("PutLom", HintManager.GetHintScene4(new[] { "P_B4Lom" }));
		scene4.Add("isDoskiNaDvere", false);
		GSManager.Instance.SetSceneState("4", scene4);
		Assert.Equal("GetNajovka", HintManager.GetHintScene4(new string[0]));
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

		// the mini-game MG0 wants its planet only while it is missing
		Assert.Equal("PutPlaneta", HintManager.GetHintMG0(new[] { "P_B2Planeta" }));
		StateList mg0 = new StateList();
		mg0.Add("isMissingPlanetPresent", true);
		GSManager.Instance.SetMGState(0, mg0);
		Assert.Equal(string.Empty, HintManager.GetHintMG0(new[] { "P_B2Planeta" }));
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

		// ww1 done too: the way leads through it to ww2, where the wings wait; with ww2 closed there is no way
		StateList scene1 = new StateList();
		scene1.Add("isOgnetushitelOnWall", false);
		scene1.Add("isStekloRazbita", true);
		scene1.Add("gameDone", true);
		GSManager.Instance.SetSceneState("1", scene1);
		HintManager hints = Find<HintManager>("HintManagerScene0");
		Assert.Null(hints.GetNavigatePairScene(new string[0], "0"));
		Find<HUDManager>("HUDManager").OpenMapLevel("ww2");
		Assert.Equal("1", hints.GetNavigatePairScene(new string[0], "0"));
		Assert.Equal("Krilya", HintManager.GetHintScene2(new string[0]));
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

	[Fact]
	public void AHiddenObjectLevelsHintShowsAnObjectStillToFindAndAMiniGamesItsNextMove()
	{
		Start();
		Run("wait 1", "type Bob", "press CreatePlayerWindow ClickOkBtn", "wait 1");
		GSManager.Instance.SetHOGCaseActive(1, 1);
		Start("HOG1");
		Run("wait 2", "click hog1_case0_0", "wait 1", "press HUDManager ClickHint", "wait 1");
		BaseHOGManager hog = Find<BaseHOGManager>("HOG1Manager");
		Vector3 shown = ((ParticleSystem)Object.FindObjectOfType(typeof(ParticleSystem))).transform.position;
		Assert.Contains(hog.cases[0].objects.Skip(1), o => o.collider.transform.position == shown);

		log.Clear();
		Start("MG0");
		Run("wait 2", "press HUDManager ClickHint", "wait 1");
		Assert.Matches("hint >>\\w+", log.ToString());
		Assert.NotNull(Object.FindObjectOfType(typeof(ParticleSystem)));

		// MG13 has no step to show: the hint points back
		log.Clear();
		Start("MG13");
		Run("wait 2", "press HUDManager ClickHint", "wait 1");
		Assert.Contains("hint >>Back", log.ToString());
	}
}
