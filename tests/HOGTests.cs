using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The hidden-object levels: the list of objects to find, missed clicks and their penalty, the camera
/// gestures, leaving and coming back, and the reward that a finished case hands to the scene.</summary>
public class HOGTests : GameTest
{
	/// <summary>
	/// The first BaseHOGManager in the loaded level.
	/// </summary>
	static BaseHOGManager Hog { get { return (BaseHOGManager)Object.FindObjectOfType(typeof(BaseHOGManager)); } }

	static string[] Listed()
	{
		// Only enabled text slots count, in their slot order.
		return Find<HOGTextContainer>("HOGTextContainer").textObjects.Where(t => t.enabled).Select(t => t.text).ToArray();
	}

	/// <summary>
	/// Example: hog 1, case 0, object 2 gives hog1_case0_2.
	/// </summary>
	static string Key(int hog, int caseIndex, int j) { return "hog" + hog + "_case" + caseIndex + "_" + j; }

	/// <summary>A player is made on the main menu, the scene activates the case (as its code does), and the level opens.</summary>
	void Open(int hog, int activatedCase)
	{
		Start();
		Run("wait 1", "type Bob", "press CreatePlayerWindow ClickOkBtn", "wait 1");
		GSManager.Instance.SetHOGCaseActive(hog, activatedCase);
		// Start forgets the GSManager singleton; the level reads the case through the new
		// instance.
		Start("HOG" + hog);
		Run("wait 2");
	}

	[Theory]
	[InlineData(1, 1)]  // ww1, after its video
	[InlineData(2, 1)]  // ww22
	[InlineData(3, 3)]  // ww9
	[InlineData(4, 1)]  // ww0
	[InlineData(5, 1)]  // ww0
	[InlineData(6, 3)]  // ww0
	[InlineData(7, 1)]  // ww19
	[InlineData(8, 1)]  // ww0
	[InlineData(9, 1)]  // ww6
	[InlineData(10, 1)] // ww24
	[InlineData(11, 2)] // ww31
	[InlineData(12, 2)] // ww33
	[InlineData(42, 1)] // ww42
	[InlineData(43, 2)] // ww43
	[InlineData(46, 1)] // ww46
	[InlineData(49, 1)] // ww48
	public void TheLevelListsTheActiveCaseAndAClickOnAListedObjectFindsIt(int hog, int activatedCase)
	{
		Open(hog, activatedCase);
		// activatedCase counts from 1; cases and keys count from 0.
		int c = activatedCase - 1;
		// Eight objects are listed at a time: 0 to 7.
		Assert.Equal(Enumerable.Range(0, 8).Select(j => Key(hog, c, j)), Listed());

		Run("click " + Key(hog, c, 2), "wait 1");
		Assert.DoesNotContain(Key(hog, c, 2), Listed());
		// A found object's slot takes the next unlisted one, index 8.
		Assert.Contains(Key(hog, c, 8), Listed());
		Assert.False(Hog.cases[c].objects[2].go.activeSelf);
		bool present;
		// The saved state keeps case{c}_{j} as false once the object is found.
		Assert.True(GSManager.Instance.GetHOGState(hog).TryGetBoolValue("case" + c + "_2", out present));
		Assert.False(present);
	}

	[Fact]
	public void EnoughMissesBlockClicksForThePenaltyTime()
	{
		Open(1, 1);
		// an object that is not listed yet is a miss like the background
		Run("click background", "click background", "click background", "click " + Key(1, 0, 12));
		// Four misses do not block yet: object 0 is still found.
		Run("click " + Key(1, 0, 0));
		Assert.DoesNotContain(Key(1, 0, 0), Listed());

		// The fifth miss starts the penalty; a click on a listed object then finds nothing.
		Run("click background");
		Assert.True(Shtraf.Instance.IsInShtraf);
		Run("click " + Key(1, 0, 1));
		Assert.Contains(Key(1, 0, 1), Listed());

		// After the penalty the same click finds it.
		Run("wait 5", "click " + Key(1, 0, 1));
		Assert.False(Shtraf.Instance.IsInShtraf);
		Assert.DoesNotContain(Key(1, 0, 1), Listed());
	}

	[Fact]
	public void PinchZoomsAndDragPansThePicture()
	{
		Open(1, 1);
		Run("pinch 2000");
		// Checked to one decimal place.
		Assert.Equal(344f, Camera.main.orthographicSize, 1);
		Vector3 before = Camera.main.transform.position;

		Run("drag " + Key(1, 0, 12) + " " + Key(1, 0, 0), "wait 1");
		Assert.True(Camera.main.transform.position.x > before.x);
		Assert.True(Camera.main.transform.position.y > before.y);
		// All 15 objects still present: the drag found nothing.
		Assert.Equal(15, Hog.cases[0].objectState.Count(s => s));
	}

	[Fact]
	public void FindingTheLastObjectFinishesTheCaseAndTheSceneOffersTheReward()
	{
		Open(1, 1);
		Run("drag spichkiCollider spichkaDragHandler");
		// A case holds 15 objects, indices 0 to 14.
		for (int j = 0; j < 15; j++) Run("click " + Key(1, 0, j));
		Run("wait 15");
		Assert.Equal("ww1", Application.loadedLevelName);

		// the scene's HUD reads the reward back after its fade and offers it
		Run("wait 3", "press predmetAdder PredmetMoveToJacheika", "wait 2");
		Assert.Contains(Object.FindObjectsOfType(typeof(Jacheika)).Cast<Jacheika>(), j => j.predmetName == "P_B02Kamen");
		// The finished case can no longer be made active.
		Assert.False(GSManager.Instance.SetHOGCaseActive(1, 1));
	}

	[Fact]
	public void TheKeyDraggedOntoTheBriefcaseBringsItsObjectAndTheCaseFinishes()
	{
		Open(2, 1);
		// Earned so that the way back to ww16_2 is not stopped at the Cluster level.
		EarnClusters();
		// Read from the case, so the test follows the scene's data.
		string reward = Hog.cases[0].predmetName;
		// the key falls back when let go anywhere else; the briefcase it opens holds the last object listed
		Run("click kluchCollider", "wait 1", "drag kluchCollider kluchDragHandler", "wait 5");
		Assert.True(Hog.cases[0].isActionActive);
		for (int j = 0; j < 15; j++) Run("click " + Key(2, 0, j));
		// Every object found: no state is still true.
		Assert.DoesNotContain(true, Hog.cases[0].objectState);
		Run("wait 15");
		Assert.Equal("ww16_2", Application.loadedLevelName);
		Run("wait 3", "press predmetAdder PredmetMoveToJacheika", "wait 2");
		Assert.True(InInventory(reward));
	}

	[Fact]
	public void LeavingBeforeTheEndKeepsTheFoundObjects()
	{
		Open(6, 3);
		Run("click " + Key(6, 2, 0), "click " + Key(6, 2, 1), "press HOG6Manager GoToMainMenu", "wait 2");
		Assert.Equal("MainMenu", Application.loadedLevelName);

		Run("press MainMenuManager ClickPlay", "wait 3");
		Assert.Equal("HOG6", Application.loadedLevelName);
		// Found objects 0 and 1 keep their slots, now showing 8 and 9; the others stay in place.
		Assert.Equal(new[] { 8, 9, 2, 3, 4, 5, 6, 7 }.Select(j => Key(6, 2, j)), Listed());
		Assert.False(Hog.cases[2].objects[0].go.activeSelf);
		// 15 objects, 2 found, leaves 13.
		Assert.Equal("lefttofind13", Find<HOGTextContainer>("HOGTextContainer").findLeftText.text);
	}
}
