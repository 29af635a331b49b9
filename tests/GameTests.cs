/*
 * Each test drives an Example through the same typed commands that Main reads, then checks three
 * things: the text that Screen returns, the lines captured from the console, and the values in
 * PlayerPrefs. Time passes only in frames of 0.02 s, so a wait of N seconds stands for round(N /
 * 0.02) frames. Console output, PlayerPrefs, Application.quit and the script statics touched here
 * are static, so they outlive a test. For that reason the constructor resets them and the assembly
 * turns off parallel runs. Menu and Level create a fresh Example each time and wait past the
 * loading screen before running their commands.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization=true)]

/// <summary>
/// Each test runs the example program from its typed commands, as a player would, and reads the
/// screen, the saved prefs and the lines that the stand-ins print.
/// </summary>
public class GameTests {

	private readonly StringWriter printed=new StringWriter();
	private Example game;

	/// <summary>
	/// xUnit builds a new GameTests for each test, so these resets run before every test: no
	/// points, cars 2 to 5 locked, video ads report Finished.
	/// </summary>
	public GameTests() {
		Console.SetOut(printed);
		LoadingScreen.level2load=1;
		General.addchange=false;
		Advertisement.result=ShowResult.Finished;
		PlayerPrefs.SetFloat("SCORE",0f);
		for(int car=2; car<=5; car++){PlayerPrefs.SetInt("CAR"+car,0);}
	}

	/// <summary>
	/// Runs every command first and returns only the final screen, so nothing in between is
	/// checked.
	/// </summary>
	private string Run(params string[] commands) {
		foreach(string command in commands){game.Command(command);}
		return game.Screen();
	}

	/// <summary>Starts the program and waits out the loading screen into the menu.</summary>
	private string Menu(params string[] commands) {
		// 6.1 s is 305 frames. The first test shows the loading screen still up after 5.9 s (295
		// frames), so this wait crosses into the next scene.
		game=new Example();
		game.Command("wait 6.1");
		return Run(commands);
	}

	/// <summary>Starts the program as the menu leaves it after choosing a car: through the loading screen into the level.</summary>
	private string Level(int car, params string[] commands) {
		// The car index counts from 0: Level(0) plays Car1 and Level(1) plays Car2, as the active
		// lines below show.
		MainMenu.carcounter=car;
		LoadingScreen.level2load=2;
		return Menu(commands);
	}

	/// <summary>Frozen: time stopped, the panel shown, the controls hidden; else all three undone.</summary>
	private static void AssertLevel(string screen, string panel, bool frozen) {
		// A frozen level has timeScale 0, the panel at alpha 1 and no ControlsPanel among the
		// active objects. Unfrozen, all three are reversed.
		Assert.StartsWith(frozen ? "level 2, timeScale 0" : "level 2, timeScale 1",screen);
		Assert.Contains(panel+(frozen ? " 1" : " 0"),screen);
		Assert.Contains(frozen ? "active: MainCamera, Car1\n" : "active: ControlsPanel, MainCamera, Car1\n",screen);
	}

	[Fact]
	public void LoadingScreenStartsEveryAdNetworkThenLoadsTheMenu() {
		game=new Example();
		Assert.StartsWith("level 0",Run("wait 5.9"));
		// Only checks that each line appears somewhere in the output, not the order the lines came
		// in.
		foreach(string line in new[]{"[Unity Ads] initialized","[AdMob] initialized","[AdMob] Banner banner shown","[AdMob] interstitial ad shown","[Heyzap] started","[StartApp] initialized"}){
			Assert.Contains(line,printed.ToString());
		}
		Assert.StartsWith("level 1",Run("wait 0.2"));
	}

	[Fact]
	public void SpinnerTurnsFiveDegreesAboutZEachFrame() {
		game=new Example();
		// 0.2 s is 10 frames. A total turn of -50 degrees about z gives z = sin(-25°) ≈ -0.42 and
		// w = cos(25°) ≈ 0.91.
		Assert.Contains("spinner (0.00, 0.00, -0.42, 0.91)",Run("wait 0.2"));
	}

	[Fact]
	public void MenuPanelsSwapAndStoreLinksOpen() {
		Assert.Contains("MainMenuPanel 0, CarSelectionPanel 1",Menu("click PlayGameButton"));
		Assert.Contains("MainMenuPanel 1, CarSelectionPanel 0",Run("click BackToMainButton","click MoreGamesButton","click RateUSButton"));
		Assert.Contains("open URL https://store.example/apps/developer?id=Example%20Games%20Studio&hl=en",printed.ToString());
		Assert.Contains("open URL https://store.example/apps/details?id=com.example.car.drift.desert",printed.ToString());
	}

	[Fact]
	public void BrowsingShowsEachCarAndEasesTheCameraToIt() {
		// Unlocking the third car in advance lets the browse show a locked car (the second) and
		// then an unlocked one.
		PlayerPrefs.SetInt("CAR3",1);
		// The 2 s wait is 100 frames, enough for the camera to ease all the way to the second car
		// point, which Load placed at (20, 2, -6).
		string screen=Menu("click PlayGameButton","click NextCarButton","wait 2");
		Assert.Contains("labels: UnlockCar \"UNLOCK\", Cost \"20000\", CarName \"MACLAREN SWAMI\", Points \"0\"\nsprites: Next, Previous, Locked\n",screen);
		Assert.Contains("menu camera (20.00, 2.00, -6.00)",screen);
		Assert.Contains("labels: UnlockCar \"START\", CarName \"DODGE KHEERA MODIFIED\", Points \"0\"\nsprites: Next, Previous\n",Run("click NextCarButton"));
		Assert.Contains("Cost \"80000\", CarName \"MITSUBISHI BIRJU\"",Run("click NextCarButton"));
		screen=Run("click NextCarButton");
		Assert.Contains("Cost \"100000\", CarName \"LAMBORGINI MANTHAR\"",screen);
		// At the fifth and last car, the Next sprite is gone.
		Assert.Contains("sprites: Previous, Locked\n",screen);
		Assert.Contains("labels: UnlockCar \"START\", CarName \"Nissan JEERA\"",Run("click PreviousCarButton","click PreviousCarButton","click PreviousCarButton","click PreviousCarButton"));
	}

	[Fact]
	public void UnlockingSpendsThePriceAndDoesNotStartTheCar() {
		// The second car costs 20000, so 25000 leaves 5000 after the unlock.
		PlayerPrefs.SetFloat("SCORE",25000f);
		string screen=Menu("click PlayGameButton","click NextCarButton","click SelectButton");
		Assert.Equal(5000f,PlayerPrefs.GetFloat("SCORE"));
		Assert.Equal(1,PlayerPrefs.GetInt("CAR2"));
		Assert.StartsWith("level 1",screen);
		Assert.Contains("UnlockCar \"START\"",screen);
		Assert.Contains("Points \"5000\"",screen);
	}

	[Fact]
	public void UnlockingWithTooFewPointsShowsTheMessageBrieflyAndSpendsNothing() {
		// 19999 is one point below the 20000 price.
		PlayerPrefs.SetFloat("SCORE",19999f);
		Assert.Contains("NotEnoughCash",Menu("click PlayGameButton","click NextCarButton","click SelectButton"));
		// The message is still up after 0.9 s (45 frames) and gone after 1.1 s (55 frames).
		Assert.Contains("NotEnoughCash",Run("wait 0.9"));
		Assert.DoesNotContain("NotEnoughCash",Run("wait 0.2"));
		Assert.Equal(19999f,PlayerPrefs.GetFloat("SCORE"));
		Assert.Equal(0,PlayerPrefs.GetInt("CAR2"));
	}

	[Fact]
	public void StartingTheChosenCarGoesThroughTheLoadingScreenIntoTheLevel() {
		PlayerPrefs.SetInt("CAR3",1);
		Menu("click PlayGameButton","click NextCarButton","click NextCarButton");
		Assert.StartsWith("level 0",Run("click SelectButton"));
		// The drive command is given before the wait, so every frame of the level copies speed 80
		// onto the cars.
		string screen=Run("drive 80 0","wait 6.1");
		Assert.StartsWith("level 2, timeScale 1",screen);
		Assert.Contains("active: ControlsPanel, MainCamera, Car3\n",screen);
		Assert.Contains("Speed \"80\"",screen);
	}

	[Fact]
	public void FinishedRewardedVideoAddsFiveThousandPoints() {
		PlayerPrefs.SetFloat("SCORE",100f);
		// 100 plus the 5000 reward comes to 5100.
		Assert.Contains("Points \"5100\"",Menu("click ShowAD"));
		Assert.Equal(5100f,PlayerPrefs.GetFloat("SCORE"));
		Assert.Contains("[Unity Ads] rewardedVideoZone ad shown",printed.ToString());
	}

	[Fact]
	public void SkippedRewardedVideoAddsNothing() {
		PlayerPrefs.SetFloat("SCORE",100f);
		Advertisement.result=ShowResult.Skipped;
		Assert.Contains("Points \"100\"",Menu("click ShowAD"));
		Assert.Equal(100f,PlayerPrefs.GetFloat("SCORE"));
	}

	[Fact]
	public void DriftScoresWithAGrowingMultiplierAndIsBankedWhenItEnds() {
		PlayerPrefs.SetFloat("SCORE",1000f);
		// Drifts at speed 60 with slip 0.5 for 1.6 s (80 frames). That is past the 1.5 s at which
		// X 3 appears, as the threshold test shows.
		Assert.Contains("Multiplier \"X 3\"",Level(0,"drive 60 0.5","wait 1.6"));
		// Ending the slip and waiting 3 frames closes the drift. The banked amount is checked only
		// within a range, not as an exact number.
		string screen=Run("drive 60 0","wait 0.06");
		float banked=PlayerPrefs.GetFloat("SCORE")-1000f;
		Assert.InRange(banked,100f,200f);
		Assert.Contains("MainScore \""+(1000f+banked).ToString("0")+"\", Title \"GOOD\"",screen);
		Assert.DoesNotContain("Multiplier",screen);
		// About 2 s after the drift ends, the title is empty again.
		Assert.Contains("Title \"\"",Run("wait 2.1"));
		// A new drift starts the multiplier over at X 1.
		Assert.Contains("Multiplier \"X 1\"",Run("drive 60 0.5","wait 0.1"));
	}

	[Fact]
	public void DriftTitleAndMultiplierStartAtTheirExactThresholds() {
		Level(0,"drive 50 0.5","wait 1","drive 50 0");
		Assert.Contains("Title \"NICE\"",Run("wait 0.06"));
		// 1 s of drift at speed 50 banks exactly 50 points. The pause test's 30 from 0.5 s at
		// speed 60 fits the same product of speed and seconds.
		Assert.Equal(50f,PlayerPrefs.GetFloat("SCORE"));
		Run("drive 50 0.5","wait 0.1");
		// The drift is one frame short of 1.5 s.
		game.Find<SlowMotion>().timer=1.48f;
		// One more frame of 0.02 s brings the timer to 1.50, the threshold itself.
		Assert.Contains("Multiplier \"X 3\"",Run("wait 0.02"));
	}

	[Fact]
	public void DriftIsNotBankedWhilePaused() {
		// The drift stops while the game is paused (timeScale 0), so nothing is banked yet. Score
		// still shows the 30 earned before the pause.
		string screen=Level(0,"drive 60 0.5","wait 0.5","click PauseGameButton","drive 60 0","wait 1");
		Assert.Contains("Score \"30\"",screen);
		Assert.Equal(0f,PlayerPrefs.GetFloat("SCORE"));
		Run("click ResumeGameButton","wait 0.06");
		// The banked sum is compared to 3 decimal places, since it builds up from frame-by-frame
		// float steps.
		Assert.Equal(30f,PlayerPrefs.GetFloat("SCORE"),3);
	}

	[Fact]
	public void PauseShowsAnAdAndFreezesTheGameUntilResumed() {
		AssertLevel(Level(0,"click PauseGameButton"),"PauseGamePanel",true);
		Assert.Contains("[Unity Ads] ad shown",printed.ToString());
		AssertLevel(Run("click ResumeGameButton"),"PauseGamePanel",false);
	}

	[Fact]
	public void EscapeAsksToQuitAndYesQuits() {
		AssertLevel(Level(0,"key escape"),"QuitGamePanel",true);
		AssertLevel(Run("click QuitGameNo"),"QuitGamePanel",false);
		Assert.False(Application.quit);
		// Application.quit is static, so the next Example's constructor has to clear it again.
		Run("click QuitGameYes");
		Assert.True(Application.quit);
	}

	[Fact]
	public void GameOverShowsAnAdAndThePanelAfterTwoSeconds() {
		// Game over is raised directly, because no script in these scenes raises it. After 1.9 s
		// (95 frames) the panel is still hidden.
		Assert.Contains("GameOverPanel 0",Level(0,"gameover","wait 1.9"));
		AssertLevel(Run("wait 0.2"),"GameOverPanel",true);
		Assert.Contains("[StartApp] ad shown",printed.ToString());
	}

	[Fact]
	public void GameOverWaitsOutPausesAndAlternatesAdNetworks() {
		// 1 s before the pause plus 0.9 s after the resume comes to 1.9 s of unpaused time, and
		// the panel is still hidden. The 3 s spent paused don't count.
		Assert.Contains("GameOverPanel 0",Level(0,"gameover","wait 1","click PauseGameButton","wait 3","click ResumeGameButton","wait 0.9"));
		Assert.Contains("GameOverPanel 1",Run("wait 0.2"));
		Assert.DoesNotContain("[Heyzap] interstitial",printed.ToString());
		// The constructor resets General.addchange, so the first game over shows no interstitial
		// from the second network. After a restart, the second game over shows one.
		Run("click restartlevelbutton","gameover","wait 2.1");
		Assert.Contains("[Heyzap] interstitial ad shown",printed.ToString());
	}

	[Fact]
	public void LevelButtonsReloadOrGoThroughTheLoadingScreen() {
		// Restarting from the pause menu reloads level 2 with time running and the pause panel
		// hidden.
		Assert.Contains("PauseGamePanel 0",Level(0,"click PauseGameButton","click restartlevelbutton"));
		Assert.StartsWith("level 2, timeScale 1",game.Screen());
		Assert.StartsWith("level 0",Run("click NextLevelButton"));
		Assert.StartsWith("level 2",Run("wait 6.1"));
		Assert.StartsWith("level 0",Run("click MainMenuButton"));
		Assert.StartsWith("level 1",Run("wait 6.1"));
	}

	[Fact]
	public void ToggleCameraSwapsMainAndInnerCamera() {
		// Level(1) plays Car2. Toggling removes MainCamera and adds InnerCamera2, which is listed
		// after its car because it was created after it.
		Assert.Contains("active: ControlsPanel, Car2, InnerCamera2\n",Level(1,"click toggleCamera"));
		Assert.Contains("active: ControlsPanel, MainCamera, Car2\n",Run("click toggleCamera"));
	}

	[Fact]
	public void ControlsChoiceSetsTheSteeringFlags() {
		AssertLevel(Level(0,"click controlsselectionbutton"),"ControlsSelectionPanel",true);
		AssertLevel(Run("click SelectTiltControls"),"ControlsSelectionPanel",false);
		Assert.True(General.useAccelerometerForSteer && !General.steeringWheelControl);
		Run("click SelectSteeringControls");
		Assert.True(General.steeringWheelControl && !General.useAccelerometerForSteer);
		Run("click SelectButtonControls");
		Assert.False(General.steeringWheelControl || General.useAccelerometerForSteer);
	}

	[Fact]
	public void AdClickOpensTheStoreLink() {
		Level(0,"click AdClick");
		Assert.Contains("open URL https://store.example/apps/details?id=com.example.drive.snow.oil.truck",printed.ToString());
	}

	[Fact]
	public void BackKeyInTheMenuShowsTheLoadedAdThenQuits() {
		Menu("key escape");
		Assert.Contains("[StartApp] ad shown",printed.ToString());
		Assert.False(Application.quit);
		Run("key escape");
		Assert.True(Application.quit);
	}

	[Fact]
	public void CarCounterStaysWithinTheFiveCars() {
		// Previous on the first car stays there, so the following Next lands on the second car.
		Assert.Contains("CarName \"MACLAREN SWAMI\"",Menu("click PlayGameButton","click PreviousCarButton","click NextCarButton"));
		// Five Nexts from the second car would go past the end but stop at the fifth, so one
		// Previous shows the fourth car.
		Assert.Contains("CarName \"MITSUBISHI BIRJU\"",Run("click NextCarButton","click NextCarButton","click NextCarButton","click NextCarButton","click NextCarButton","click PreviousCarButton"));
	}
}
