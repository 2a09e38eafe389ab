/*
 * Drives the main menu's player management: each test calls Start to load the menu, types a name
 * into the create-player window and presses its buttons, then checks the name the menu shows,
 * GSManager's player list and the save folders under dataPath. A later Start reloads the menu, so
 * the checks after it show what survived in the saved files rather than what was held in memory.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MainMenuTests : GameTest
{
	/// <summary>
	/// The menu's shown name of the current player, which is empty while no player exists.
	/// </summary>
	string PlayerName { get { return MainMenuManager.Instance.currentPlayerName.text; } }

	void CreatePlayer(string name)
	{
		// The first wait lets the create-player window come up before typing, and the second lets
		// it close after OK, before the caller's next press.
		Run("wait 1", "type " + name, "press CreatePlayerWindow ClickOkBtn", "wait 1");
	}

	[Fact]
	public void FirstRunAsksForAPlayerAndTheMenuShowsItAfterARestart()
	{
		Start();
		Assert.Equal(string.Empty, PlayerName);
		Assert.NotNull(Find<CreatePlayerWindow>("CreatePlayerWindow"));

		CreatePlayer("Bob");
		Assert.Equal("Bob", PlayerName);
		// Creating a player makes its own save folder and writes its name as entry _0 of
		// Players.xml.
		Assert.True(Directory.Exists(Path.Combine(dataPath, "GameSaves", "Bob")));
		Assert.Contains("<_0>Bob</_0>", File.ReadAllText(Path.Combine(dataPath, "GameSaves", "Players.xml")));
		Assert.Null(Find<CreatePlayerWindow>("CreatePlayerWindow"));

		Start();
		Assert.Equal("Bob", PlayerName);
		Assert.Null(Find<CreatePlayerWindow>("CreatePlayerWindow"));
	}

	[Fact]
	public void AnEmptyNameIsRefusedAndTheFirstPlayerCannotBeCancelled()
	{
		Start();
		// OK is pressed with nothing typed, then Cancel; afterwards the window must still be
		// showing and no player may be current.
		Run("wait 1", "press CreatePlayerWindow ClickOkBtn", "press CreatePlayerWindow ClickCancelBtn", "wait 1");
		Assert.True(Find<CreatePlayerWindow>("CreatePlayerWindow").IsShow);
		Assert.Equal(string.Empty, GSManager.Instance.CurrentPlayerName);
	}

	[Fact]
	public void TypedNameLosesTheCharactersThatANameCannotHold()
	{
		Start();
		// The space and the exclamation mark are dropped, which leaves Bob.
		CreatePlayer("Bo b!");
		Assert.Equal("Bob", PlayerName);
	}

	[Fact]
	public void ANameThatExistsOpensTheDublicateWindow()
	{
		Start();
		CreatePlayer("Bob");
		Run("press MainMenuManager ClickChangePlayer", "wait 1", "press ChangePlayerWindow ClickCreateBtn", "wait 1");
		CreatePlayer("Bob");
		Assert.True(Find<DublicatePlayerWindow>("DublicatePlayerWindow").IsShow);
		// The second Bob is not added, so the name list still holds one entry.
		Assert.Single(GSManager.Instance.GetUserNamesList().First);
	}

	[Fact]
	public void ChangePlayerListsThePlayersAndMakesTheChosenOneCurrent()
	{
		Start();
		CreatePlayer("Ann");
		Run("press MainMenuManager ClickChangePlayer", "wait 1", "press ChangePlayerWindow ClickCreateBtn", "wait 1");
		CreatePlayer("Bob");
		Run("wait 1");
		ChangePlayerWindow window = Find<ChangePlayerWindow>("ChangePlayerWindow");
		Assert.Equal("Ann", window.userNames[0].text);
		Assert.Equal("Bob", window.userNames[1].text);
		// Only two players exist, so the third name line stays hidden.
		Assert.False(window.userNames[2].gameObject.activeSelf);

		// ClickUserLine 0 picks the first line, Ann, and the restart that follows shows the choice
		// was saved.
		Run("press ChangePlayerWindow ClickUserLine 0", "press ChangePlayerWindow ClickOkBtn", "wait 1");
		Assert.Equal("Ann", PlayerName);
		Start();
		Assert.Equal("Ann", PlayerName);
	}

	[Fact]
	public void DeletePlayerRemovesThePlayerAndItsSaves()
	{
		Start();
		CreatePlayer("Ann");
		Run("press MainMenuManager ClickChangePlayer", "wait 1", "press ChangePlayerWindow ClickCreateBtn", "wait 1");
		CreatePlayer("Bob");
		// The newest player, Bob, is current, so Delete offers Bob.
		Run("wait 1", "press ChangePlayerWindow ClickDeleteBtn", "wait 1");
		Assert.Equal("Bob", Find<DeletePlayerWindow>("DeletePlayerWindow").userName.text);

		Run("press DeletePlayerWindow ClickOkBtn", "wait 1");
		Assert.False(Directory.Exists(Path.Combine(dataPath, "GameSaves", "Bob")));
		Assert.Equal(new[] { "Ann" }, GSManager.Instance.GetUserNamesList().First);
		Assert.Equal("Ann", PlayerName);
	}

	[Fact]
	public void PlayFadesToBlackAndLoadsTheSavedLevelOrTheFirstOne()
	{
		Start();
		CreatePlayer("Bob");
		Run("press MainMenuManager ClickPlay", "wait 2");
		Assert.Equal("ww0", Application.loadedLevelName);

		// Saving MainMenu as the current scene makes Play load the menu itself instead of a level.
		GSManager.Instance.SaveMeAsCurrentScene("MainMenu");
		Start();
		Run("press MainMenuManager ClickPlay", "wait 0.5");
		// Half a second in, the black fade is still running and nothing is loaded yet.
		Assert.True(SceneFaderBlack.Instance.isRunning);
		Run("wait 1");
		// Three MainMenu load lines are expected in the log, the last written by Play's reload
		// after the fade.
		Assert.Equal(3, Regex.Matches(log.ToString(), "Level: MainMenu").Count);
	}
}
