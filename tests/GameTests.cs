/*
 * Drives the whole game through a scripted host. Load switches scenes, and Run types text commands
 * such as send, wait, key and set through Program.Run. Checks then read scene objects by name,
 * label text, saved Data fields and the lines the game writes to the captured console. Console
 * output, time scale, volume, the saved-prefs path and the host flags are all global, so the
 * constructor resets them for every test and the assembly attribute stops tests from running in
 * parallel. Race builds on Load to reach a running race with chosen saved data.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization=true)]

/// <summary>
/// Each test loads its levels as the program does, with its own saved data, and types its commands.
/// </summary>
public class GameTests {

	/// <summary>
	/// Collects everything the game logs. Some tests clear its builder so that later asserts only
	/// see output written after that point.
	/// </summary>
	StringWriter output=new StringWriter();

	/// <summary>
	/// xUnit makes a new instance for every test, so this runs before each one. A fresh temp file
	/// for PlayerPrefs starts every test with empty saved data, while later Load calls in the same
	/// test keep it. LANG set to en_US puts the game on the ad branch that most tests expect.
	/// </summary>
	public GameTests(){
		PlayerPrefs.path=Path.GetTempFileName();
		Console.SetOut(output);
		Environment.SetEnvironmentVariable("LANG","en_US.UTF-8");
		Time.timeScale=1;
		AudioListener.volume=1;
		ChartboostController.ready=false;
		TapjoyController.self.connected=true;
		Host.quit=false;
		Host.build=Levels.Build;
	}

	/// <summary>
	/// LoadLevel is followed by one host frame, so the scene change has taken effect and its
	/// objects exist before the next step looks for them.
	/// </summary>
	static void Load(int level){
		Application.LoadLevel(level);
		Host.Frame(Program.Step);
	}

	/// <summary>
	/// A race past its tutorial and countdown, with what save sets saved first.
	/// </summary>
	static void Race(int level,Action<Data> save=null){
		// The order matters. The menu must load first so Data.self exists. The save callback must
		// run before the race level loads, because the level reads those values on load;
		// SavedRiderRidesTheSavedCar sees the saved rider in the scene. Clearing IsFirstPlay skips
		// the tutorial.
		Load(0);
		Data.self.IsFirstPlay=false;
		save?.Invoke(Data.self);
		Load(level);
		Run("wait 3");
	}

	/// <summary>
	/// Commands run one after another, and wait advances game time. A sequence such as "wait 2.9"
	/// then "wait 0.1" therefore checks the state at exact moments.
	/// </summary>
	static void Run(params string[] commands){
		foreach(string command in commands){
			Program.Run(command);
		}
	}

	static GameObject Find(string name){
		return GameObject.Find(name);
	}

	static GameObject Child(string parent,string name){
		// Looks only at direct children of the parent. Several level entries have children with
		// the same names, such as bestTimeLabel, so a global Find could not tell them apart. First
		// throws if no child matches.
		return Find(parent).transform.Cast<Transform>().First(t=>t.gameObject.name==name).gameObject;
	}

	static string Text(string name){
		return Find(name).GetComponent<UILabel>().text;
	}

	/// <summary>
	/// Tests set score, distance, vital and energy on this object directly to put the HUD and the
	/// fail logic into a known state.
	/// </summary>
	static MotorbikeAttribute Bike{ get{ return MotorbikeSimu.self.m_Attribute; } }

	[Fact]
	public void MenuPanelsOpenCloseFadeInAndMoveTheCamera(){
		Load(0);
		// Each entry holds the command that opens a panel, the command that closes it, and the
		// panel's name. An opened panel starts almost transparent (alpha below 0.1) while the main
		// panel is gone, and closing it brings the main panel back.
		foreach(var (to,back,panel) in new[]{("MainToChallenge","ChallengeToMain","m_ChanllengePanel"),("MainToOption","OptionToMain","m_OptionPanel"),
			("MainToShop","ShopToMain","m_ShopPanel"),("MainToStat","StatToMain","m_statPanel"),("MainToCharacter","CharacterToMain","m_CharacterPanel")}){
			Run("send UIManager "+to);
			Assert.Null(Find("m_MainPanel"));
			Assert.True(Find(panel).GetComponent<UIPanel>().alpha<0.1f);
			Run("send UIManager "+back);
			Assert.Null(Find(panel));
			Assert.NotNull(Find("m_MainPanel"));
		}
		Run("send UIManager MainToCharacter","send UIManager CharacterToCar");
		Assert.NotNull(Find("carBox"));
		// Two seconds of waiting let the returning character panel fade fully in to alpha 1.
		Run("send UIManager CarToCharacter","wait 2");
		Assert.Equal(1,Find("m_CharacterPanel").GetComponent<UIPanel>().alpha);
		Assert.Equal(0,Data.self.GameMode);
		foreach(string move in new[]{"MainToCharacter","CharacterToMain","CharacterToCar","CarToCharacter"}){
			Assert.Contains("UICamera plays "+move,output.ToString());
		}
	}

	[Fact]
	public void RaceStartLoadsTheModesLevelAndLogsIt(){
		Load(0);
		Run("send UIManager MainToCharacter","send UIManager CharacterToCar");
		// With mode 0 the race start shows the loading panel at once, and the level switch to 1
		// completes only on the next frame. After Level0 OnPlay picks the timed mode, the same
		// start loads level 2.
		Find("UIManager").SendMessage("OnRaceStart");
		Assert.NotNull(Find("m_LoadingPanel"));
		Assert.Null(Find("m_CarPanel"));
		Assert.Contains("Flurry: play game state {current mode=0, current car=0, current character=0, current challenge level=0, current coin=0}",output.ToString());
		Host.Frame(Program.Step);
		Assert.Equal(1,Application.loadedLevel);
		Load(0);
		Run("send UIManager MainToChallenge","send Level0 OnPlay","send UIManager CharacterToCar","send UIManager OnRaceStart");
		Assert.Equal(2,Application.loadedLevel);
	}

	[Fact]
	public void MenuAdsFollowTheLanguageAndChartboost(){
		Load(0);
		Assert.Contains("Chartboost: set up\nChartboost: ad cached\nLeadbolt: ad shown",output.ToString().Replace("\r",""));
		// The fixed seed makes the 100 random ad choices repeatable. The 25 to 55 range still
		// allows for the random draw.
		UnityEngine.Random.seed=1;
		output.GetStringBuilder().Clear();
		for(int i=0;i<100;i++){
			UIManager.self.QuestAds();
		}
		Assert.InRange(output.ToString().Split("Chartboost: ad shown").Length-1,25,55);
		// Switching LANG to zh_CN makes the menu use the other provider's pop-up instead.
		Environment.SetEnvironmentVariable("LANG","zh_CN.UTF-8");
		output.GetStringBuilder().Clear();
		UIManager.self.QuestAds();
		Assert.Equal("Waps: pop-up ad shown",output.ToString().Trim());
		Run("send UIManager MainToCharacter");
		Assert.Contains("AdMob: banner shown",output.ToString());
	}

	[Fact]
	public void AdFreeDayShowsNoAd(){
		Load(0);
		// Setting today's day of year marks an ad-free day. Output is cleared before the second
		// menu load, so the first load's ad lines do not count against the menu and race that
		// follow.
		Data.self.RemoveAdDay=DateTime.Now.DayOfYear;
		output.GetStringBuilder().Clear();
		Load(0);
		Run("send UIManager MainToChallenge","send UIManager ChallengeToMain","send UIManager MainToCharacter");
		Data.self.IsFirstPlay=false;
		Load(1);
		Assert.DoesNotMatch("AdMob|Chartboost|Leadbolt|Waps",output.ToString());
	}

	[Fact]
	public void EscapeTogglesTheExitPromptOnlyOnTheMainMenu(){
		Load(0);
		// On the main menu, escape opens the exit prompt and a second escape closes it. On the
		// options panel, escape opens nothing.
		Run("key escape");
		Assert.NotNull(Find("exitPanel"));
		Run("key escape");
		Assert.Null(Find("exitPanel"));
		Run("key escape","send exitPanel OnCancel");
		Assert.Null(Find("exitPanel"));
		Run("send UIManager MainToOption","key escape");
		Assert.Null(Find("exitPanel"));
		Run("send UIManager OptionToMain","key escape","send exitPanel OnExit");
		Assert.True(Host.quit);
	}

	[Fact]
	public void LinksAndOffersOpenAndTapPointsWaitForTapjoy(){
		Load(0);
		// While the controller reports no connection, regaining focus must not ask for points.
		TapjoyController.self.connected=false;
		Run("send UIManager OnApplicationFocus true");
		Assert.DoesNotContain("tap points",output.ToString());
		TapjoyController.self.connected=true;
		Run("send UIManager OpenHomePage","send UIManager RateUs","send UIManager ShowTapjoyOffer","send UIManager OnApplicationFocus true");
		Assert.Contains("open http://www.obvanex.example\nApplication: open market://details?id=com.obvanex.motostriker\nTapjoy: offers shown\nTapjoy: tap points asked for",
			output.ToString().Replace("\r",""));
	}

	[Fact]
	public void OptionsSaveAndApplyTheVolume(){
		Load(0);
		Run("send UIManager MainToOption");
		Assert.Equal(1,Find("slider").GetComponent<UISlider>().sliderValue);
		Run("send m_OptionPanel OnSliderChange 0.4");
		Assert.Equal(0.4f,AudioListener.volume);
		// Resetting the live volume before reloading shows that 0.4 comes back from saved data and
		// is not left over.
		AudioListener.volume=1;
		Load(0);
		Assert.Equal(0.4f,AudioListener.volume);
		Run("send UIManager MainToOption");
		Assert.Equal(0.4f,Find("slider").GetComponent<UISlider>().sliderValue);
	}

	[Fact]
	public void RecordsShowWhatIsSaved(){
		Load(0);
		Data.self.MaxScore=120;
		Data.self.MaxDistance=900;
		Data.self.TotalDistance=5000;
		Data.self.DestroyCar=7;
		Run("send UIManager MainToStat");
		// Each saved record shows as plain integer text in its own label.
		Assert.Equal(new[]{"120","900","5000","7"},new[]{"maxScoreLabel","maxDistanceLabel","totalDistanceLabel","destroyCarLabel"}.Select(Text));
	}

	[Fact]
	public void LevelListShowsLevelsAndUnlocksForCoins(){
		Load(0);
		Data.self.CurrentCoin=250;
		Data.self.SetLevelStar(0,2);
		// A best time of 65.5 seconds shows as 00:01:05, so fractions of a second are dropped. A
		// level with no time shows dashes.
		Data.self.SetLevelBestTime(0,65.5f);
		Run("send UIManager MainToChallenge");
		Assert.True(Child("Level0","playButton").activeSelf);
		Assert.True(Child("Level0","silverStar").activeSelf);
		Assert.False(Child("Level0","goldStar").activeSelf);
		Assert.Equal("00:01:05",Child("Level0","bestTimeLabel").GetComponent<UILabel>().text);
		Assert.Equal("--:--:--",Child("Level1","bestTimeLabel").GetComponent<UILabel>().text);
		Assert.Equal("200",Child("Level1","priceLabel").GetComponent<UILabel>().text);
		// Playing a locked level does nothing and leaves the level list open.
		Run("send Level1 OnPlay");
		Assert.NotNull(Find("m_ChanllengePanel"));
		// Unlocking costs the listed price: 250 - 200 = 50. Level2 then cannot be afforded, so the
		// coins stay at 50 and the coins hint dialog appears instead.
		Run("send Level1 Unlock");
		Assert.Equal(50,Data.self.CurrentCoin);
		Assert.True(Child("Level1","playButton").activeSelf);
		Assert.False(Child("Level1","unlockButton").activeSelf);
		Run("send Level2 Unlock");
		Assert.Equal(50,Data.self.CurrentCoin);
		Assert.False(Data.self.GetLevelUnlocked(2));
		Assert.NotNull(Find("dialog"));
		Run("send Level1 OnPlay");
		Assert.Equal(1,Data.self.CurrentChallenageLevel);
		Assert.Equal(1,Data.self.GameMode);
		Assert.NotNull(Find("m_CharacterPanel"));
	}

	[Fact]
	public void LockedRiderUnlocksForGoodOrShowsTheCoinsHint(){
		Load(0);
		// 700 coins buy rider 5 at 500, leaving 200. That is not enough for rider 4, which shows
		// the hint and keeps the coins. Reloading the menu proves the unlock was saved.
		Data.self.CurrentCoin=700;
		Run("send UIManager MainToCharacter","send Rider5Lock OnClick");
		Assert.Equal("500",Text("priceLabel"));
		Run("send m_CharacterPanel OnCancel");
		Assert.Null(Find("unlockPanel"));
		Run("send Rider5Lock OnClick","send m_CharacterPanel OnUnlock");
		Assert.Equal(200,Data.self.CurrentCoin);
		Assert.Null(Find("Rider5Lock"));
		Assert.Null(Find("unlockPanel"));
		Run("send Rider4Lock OnClick","send m_CharacterPanel OnUnlock");
		Assert.Equal(200,Data.self.CurrentCoin);
		Assert.NotNull(Find("dialog"));
		Load(0);
		Run("send UIManager MainToCharacter");
		Assert.Null(Find("Rider5Lock"));
		Assert.NotNull(Find("Rider4Lock"));
	}

	[Fact]
	public void CoinsHintClosesAfterThreeSecondsOrOnClose(){
		Load(0);
		// The hint is still shown at 2.9 seconds and gone at 3.0.
		Run("send MoreMoneyPanel ShowDialog","wait 2.9");
		Assert.NotNull(Find("dialog"));
		Run("wait 0.1");
		Assert.Null(Find("dialog"));
		Run("send MoreMoneyPanel ShowDialog","wait 1","send MoreMoneyPanel OnClose");
		Assert.Null(Find("dialog"));
		// A fresh dialog after an early close is still shown at 2.5 seconds, so the timer restarts
		// with each dialog.
		Run("send MoreMoneyPanel ShowDialog","wait 2.5");
		Assert.NotNull(Find("dialog"));
	}

	[Fact]
	public void FirstRaceShowsTheTutorialThenCountsDownBehindTheIntro(){
		Load(0);
		Data.self.Volumn=0.5f;
		// The saved volume of 0.5 is applied when the race level loads.
		Load(1);
		Assert.Equal(0.5f,AudioListener.volume);
		Assert.Contains("AdMob: banner shown",output.ToString());
		Run("wait 1");
		Assert.NotNull(Find("teachPanel"));
		Assert.Equal(GameState.countdown,MotorbikeSimu.self.m_GameState);
		// The race stays in countdown while the tutorial is open. After OK, the countdown sprite
		// steps down and the race runs about three seconds later.
		Run("send teachPanel OnOK","wait 1");
		Assert.Equal("UI_2",Find("m_CountdownSprite").GetComponent<UISprite>().spriteName);
		Assert.Equal(GameState.countdown,MotorbikeSimu.self.m_GameState);
		Run("wait 2.1");
		Assert.Equal(GameState.running,MotorbikeSimu.self.m_GameState);
		Assert.Contains("Camera3 plays Camera 3\nAnimation: Camera3 plays Camera 2\nAnimation: Camera3 plays Camera 1",output.ToString().Replace("\r",""));
		// Loading the level again skips the tutorial, so finishing the first race has cleared the
		// first-play flag.
		Load(1);
		Assert.Null(Find("teachPanel"));
		Assert.NotNull(Find("m_CountdownPanel"));
	}

	[Fact]
	public void EndlessHudShowsTheRun(){
		Race(1,data=>data.CurrentCoin=12);
		// Score 120.7 and distance 55.2 show as 120 and 55, so HUD values are truncated. A vital
		// of 50 fills half the bar.
		Bike.score=120.7f;
		Bike.distance=55.2f;
		Bike.vital=50;
		Bike.energy=80;
		Run("send m_RunningPanel CoinAnimation","send m_RunningPanel ShowCarObj true 40 -1");
		Assert.Equal(new[]{"120","55","12"},new[]{"scoreLabel","distanceLabel","coinLabel"}.Select(Text));
		Assert.Equal(0.5f,Find("m_VitalSprite").GetComponent<UISprite>().fillAmount);
		Assert.NotNull(Find("warnObject"));
		Assert.True(Find("coinObject").transform.localScale.x>1);
		Assert.Equal(760,UICamera.currentCamera.WorldToScreenPoint(Find("carObj").transform.position).x,3);
		// The warning shows at energy 80 (and at 90 in the timed test) and is gone a second after
		// energy drops to 79.
		Bike.energy=79;
		Run("wait 1");
		Assert.Null(Find("warnObject"));
	}

	[Fact]
	public void PauseFreezesTimeAndResumeCountsDownBack(){
		// Both race modes pause the same way. Time stops, and on resume the running panel only
		// returns after the three-second countdown.
		foreach(int level in new[]{1,2}){
			Race(level);
			Run("send m_RunningPanel OnPause");
			Assert.Equal(0,Time.timeScale);
			Assert.Null(Find("m_RunningPanel"));
			Assert.Equal("SCORE   0",Text("scoreLabel"));
			Run("send m_PausePanel Resume");
			Assert.Equal(1,Time.timeScale);
			Assert.Null(Find("m_PausePanel"));
			Run("wait 3");
			Assert.NotNull(Find("m_RunningPanel"));
		}
		// Leaving for the menu from pause must restore the time scale to 1, or the menu would stay
		// frozen.
		Run("send m_RunningPanel OnPause","send m_PausePanel BackToMainScene");
		Assert.Equal(0,Application.loadedLevel);
		Assert.Equal(1,Time.timeScale);
	}

	[Fact]
	public void CrashOffersARevivalThatCostsMoreEachTimeThenSavesRecords(){
		// With 25 coins, the first revival costs 10 and leaves 15. The second costs 20, more than
		// 15, so it shows the coins hint and takes nothing.
		Race(1,data=>data.CurrentCoin=25);
		Bike.score=300;
		Bike.distance=1000;
		Run("set Motorbike m_Attribute.vital 0","wait 0.1");
		Assert.Equal(new[]{"300","1000","10"},new[]{"scoreLabel","distanceLabel","resurrectCoinLabel"}.Select(Text));
		Run("send m_FailPanel Resurrect","wait 3");
		Assert.Equal(15,Data.self.CurrentCoin);
		Assert.Equal(100,Bike.vital);
		Assert.Equal(GameState.running,MotorbikeSimu.self.m_GameState);
		Assert.NotNull(Find("m_RunningPanel"));
		Run("set Motorbike m_Attribute.vital 0","wait 0.1","send m_FailPanel Resurrect");
		Assert.Equal("20",Text("resurrectCoinLabel"));
		Assert.Equal(15,Data.self.CurrentCoin);
		Assert.NotNull(Find("dialog"));
		// If nothing is chosen, the revival offer gives way to the stats window after ten seconds.
		Run("wait 10");
		Assert.Null(Find("resurrectWindow"));
		Assert.NotNull(Find("statsWindow"));
		Run("wait 1");
		Assert.Null(Find("resurrectWindow"));
		Run("send m_FailPanel BackToMainScene");
		// Returning to the menu saves the run: best score 300, best distance 1000, and total
		// distance grows from 0 to 1000.
		Assert.Equal(new[]{300,1000,1000},new[]{Data.self.MaxScore,Data.self.MaxDistance,Data.self.TotalDistance});
	}

	[Fact]
	public void SavedRiderRidesTheSavedCar(){
		Race(1,data=>data.CurrentCharacter=5);
		Assert.True(Find("WomanRig").GetComponent<Animation>()["ani_woman_moto01"].enabled);
		Assert.NotNull(Find("RiderModel5"));
		Assert.Null(Find("RiderModel4"));
		// Tilting the car model 10 degrees should carry the rider's pitch with it for this rider
		// and car. The expected yaw of "other" is computed with Quaternion rather than written as
		// a number.
		Find("m_CarModel").transform.eulerAngles=new Vector3(10,0,0);
		Find("QuaternionTest").transform.eulerAngles=new Vector3(0,30,0);
		Assert.False(Find("Flame").GetComponent<Renderer>().enabled);
		Run("set Motorbike m_IsAccelerate true","wait 1");
		Assert.True(Find("Flame").GetComponent<Renderer>().enabled);
		Assert.Equal(10,Find("Rider").transform.eulerAngles.x,3);
		Assert.NotEqual(0,Find("FrontWheel").transform.eulerAngles.x);
		Assert.Equal((Quaternion.Euler(0,0,15)*Quaternion.Euler(0,30,0)).eulerAngles.y,Find("other").transform.eulerAngles.y,3);
		// With car 1 and rider 2, the rider keeps pitch 0 even when the car is tilted.
		Race(1,data=>{data.CurrentCar=1;data.CurrentCharacter=2;});
		Assert.True(Find("ManRig").GetComponent<Animation>()["ani_man_moto02"].enabled);
		Find("m_CarModel").transform.eulerAngles=new Vector3(10,0,0);
		Run("wait 1");
		Assert.Equal(0,Find("Rider").transform.eulerAngles.x);
	}

	[Fact]
	public void TimedHudCountsWhileRunning(){
		Race(2);
		Bike.energy=90;
		Run("wait 5");
		// The medal limits show as 30, 40 and 50 seconds.
		Assert.Equal(new[]{"00:00:05","00:00:30","00:00:40","00:00:50"},new[]{"timeElapseLabel","goldTimeLabel","silverTimeLabel","bronzeTimeLabel"}.Select(Text));
		Assert.NotNull(Find("warnObject"));
		// While paused, the track clock stays at 5 seconds through a further five-second wait.
		Run("send m_RunningPanel OnPause","wait 5");
		Assert.Equal(5,TrackController.self.timeElapse,1);
	}

	[Fact]
	public void FinishShowsTheMedalAndPaysIt(){
		Race(2);
		// Finishing at 35 seconds, between the 30 and 40 second limits, gives silver, 60 coins and
		// two stars for level 0.
		Run("wait 35","send Finish OnRaceEnd","wait 1");
		Assert.Equal(GameState.raceEnd,MotorbikeSimu.self.m_GameState);
		Assert.True(Find("EndCamera").GetComponent<Animation>()["RaceEndWander"].enabled);
		Assert.Equal(new[]{"00:00:35","60"},new[]{"winTimeLabel","awardCoinLabel"}.Select(Text));
		Assert.NotNull(Find("silverObj"));
		Assert.True(Find("winObj").GetComponent<AudioSource>().isPlaying);
		Assert.Equal(60,Data.self.CurrentCoin);
		Assert.Equal(2,Data.self.GetLevelStar(0));
		Assert.Equal(35,Data.self.GetLevelBestTime(0),1);
		Assert.Equal(35,TrackController.self.timeElapse,1);
	}

	[Fact]
	public void MedalsFollowTheLimitsAndTheLevelKeepsItsBest(){
		Race(2);
		var panel=RaceUIManager.self.missionCompletePanel;
		foreach(var (time,shown,coins) in new[]{(30f,"goldObj",100),(40f,"silverObj",60),(50f,"bronzeObj",30),(50.1f,"loseObj",0)}){
			TrackController.self.timeElapse=time;
			// Turning the panel off and on again makes it re-read the time. The limits are
			// inclusive: exactly 50 is still bronze and 50.1 loses. Redrawing the panel pays
			// nothing, as the final coin total shows.
			panel.SetActive(false);
			panel.SetActive(true);
			Assert.Equal(new[]{shown},new[]{"goldObj","silverObj","bronzeObj","loseObj"}.Where(n=>Find(n)!=null));
			Assert.Equal(""+coins,Text("awardCoinLabel"));
		}
		// Award pays 100 + 60 + 30 + 0 = 190 in total. The level keeps its best results, three
		// stars and 28 seconds, rather than the last ones.
		foreach(float time in new[]{28f,35f,45f,50.1f}){
			TrackController.self.timeElapse=time;
			TrackController.self.Award();
		}
		Assert.Equal(3,Data.self.GetLevelStar(0));
		Assert.Equal(28,Data.self.GetLevelBestTime(0));
		Assert.Equal(190,Data.self.CurrentCoin);
	}

	[Fact]
	public void RunAgainResetsTheTrackAndCountsDown(){
		Race(2);
		// Running again from the finish, the pause panel or the fail panel resets the clock and
		// counts down before the race runs again. From the fail panel it also restores full vital.
		Run("wait 10","send Finish OnRaceEnd","wait 1","send missionCompletePanel RunAgain");
		Assert.Equal(0,TrackController.self.timeElapse);
		Assert.Null(Find("EndCamera"));
		Assert.Equal(GameState.countdown,MotorbikeSimu.self.m_GameState);
		Run("wait 3.1");
		Assert.NotNull(Find("m_RunningPanel"));
		Run("wait 5","send m_RunningPanel OnPause","send m_PausePanel RunAgain","wait 3");
		Assert.Equal(1,Time.timeScale);
		Assert.Equal(0,TrackController.self.timeElapse,1);
		Run("wait 5","set Motorbike m_Attribute.vital 0","wait 0.1","send m_FailPanel RunAgain","wait 3");
		Assert.Equal(0.03,TrackController.self.timeElapse,1);
		Assert.Equal(100,Bike.vital);
		Assert.Equal(GameState.running,MotorbikeSimu.self.m_GameState);
	}

	[Fact]
	public void InRaceLevelListStartsUnlockedLevelsAndGoesBack(){
		// Level 1 is unlocked in the saved data before the race. Level 2 is not, so its play
		// button leaves the current level at 0.
		Race(2,data=>data.SetLevelUnlocked(1,true));
		Run("send Finish OnRaceEnd","wait 1","send RaceUIManager CompleteToChallenge");
		Assert.Null(Find("missionCompletePanel"));
		Run("send ChallengeBack OnClick");
		Assert.NotNull(Find("missionCompletePanel"));
		Run("send RaceUIManager CompleteToChallenge","send Level2 OnPlay");
		Assert.Equal(0,Data.self.CurrentChallenageLevel);
		// Playing an unlocked level from the race replaces the track in the same scene and runs
		// after the countdown.
		Run("send Level1 OnPlay","wait 3");
		Assert.Equal(1,Data.self.CurrentChallenageLevel);
		Assert.Null(Find("Track0"));
		Assert.Same(Find("Track1").GetComponent<TrackController>(),TrackController.self);
		Assert.Null(Find("challengePanel"));
		Assert.Null(Find("EndCamera"));
		Assert.Equal(GameState.running,MotorbikeSimu.self.m_GameState);
		Bike.score=500;
		// In this timed mode, the score of 500 is not written to the records on the way to the
		// menu, unlike the endless run in the crash test.
		Run("set Motorbike m_Attribute.vital 0","wait 0.1","send RaceUIManager FailToChallenge","send ChallengeBack OnClick");
		Assert.NotNull(Find("m_FailPanel"));
		Run("send m_FailPanel BackToMainScene");
		Assert.Equal(0,Application.loadedLevel);
		Assert.Equal(0,Data.self.MaxScore);
	}
	
}
