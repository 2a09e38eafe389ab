/*
 * Each test continues a saved game at one level with the named item in the inventory, drives the
 * scene with Player commands, and then checks that a drag to the wrong place left the item in the
 * inventory, or that a drop place is absent.
 */
using UnityEngine;
using Xunit;

/// <summary>A drop place takes only its own items (the scene file's predmetNames), and only once its step shows it.</summary>
public class DropPlaceTests : GameTest
{
	[Fact]
	public void AnItemDroppedOnAnotherItemsPlaceGoesBack()
	{
		GSManager.Instance.AddNewUserAndSetCurrent("Bob");
		GSManager.Instance.ChangeCurrentPlayerName("Bob");
		GSManager.Instance.SetMG2ForScene9Done();
		Continue("ww9", "P_B9Kanestra");
		Run("drag P_B9Kanestra leikaDragHandler", "wait 2");
		Assert.True(InInventory("P_B9Kanestra"));

		// Each Continue saves a fresh inventory holding only the named item and restarts the
		// program, so this stage does not depend on the stage before it.
		Continue("ww5_1", "P_B5-1ChastStat2");
		Run("drag P_B5-1ChastStat2 karonaHandler", "wait 2");
		Assert.True(InInventory("P_B5-1ChastStat2"));

		Continue("ww42", "P_B42Karandash");
		Run("press Scene42Manager ClickDoskaWindow", "wait 2", "drag P_B42Karandash listokDragHandler", "wait 3");
		Assert.True(InInventory("P_B42Karandash"));

		Continue("ww44", "P_B44Skotch");
		Run("press Scene44Manager ClickNojWindow", "wait 2", "drag P_B44Skotch nojDraghandler", "wait 3");
		Assert.True(InInventory("P_B44Skotch"));

		Continue("ww48", "P_B48Molotok");
		Run("press Scene48Manager ClickZamokWindow", "wait 2", "drag P_B48Molotok azotDragHandler", "wait 4");
		Assert.True(InInventory("P_B48Molotok"));
		// The lock stays shut, so the wrong drop changed nothing in the scene's state.
		Assert.False(Find<Scene48Manager>("Scene48Manager").isZamokOtkrit);
	}

	[Fact]
	public void APlaceThatTheCodeShowsAtItsStepIsNotThereBefore()
	{
		Continue("ww35", "P_B35Maslo");
		Run("press Scene35Manager ClickSvechiWindow", "wait 2");
		// Player.Find gives null: opening the window alone does not bring this drop place into the
		// scene.
		Assert.Null(Player.Find("butilkaDragHandler"));

		Continue("ww21", "P_B22Steklo");
		Run("press Scene21Manager ClickZerkaloWindow", "wait 2");
		Assert.Null(Player.Find("stekloDragHandler"));

		Continue("ww48", "P_B48Molotok");
		Run("press Scene48Manager ClickZamokWindow", "wait 2");
		Assert.Null(Player.Find("molotokDragHandler"));
	}
}
