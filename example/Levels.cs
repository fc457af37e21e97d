// The engine's part, with Program.cs: builds each level's objects in code as its scene holds them.
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Level 0 is the menu, 1 the endless race, 2 the timed race.
/// </summary>
public static class Levels {

	/// <summary>
	/// Host.Load calls this while root is inactive, so no Awake runs yet; turning root on then
	/// wakes objects in creation order, parent before children, which is why Data comes first and
	/// sets Data.self before any other script's Awake.
	/// </summary>
	public static void Build(int level,GameObject root){
		Add<Data>("Data",root);
		if(level==0){
			Menu(root);
		}else{
			Race(level,root);
		}
		// Every level gets this panel; the dialog is switched off here, so it stays off when root
		// turns on.
		Fill(Add<MoreMoneyPanel>("MoreMoneyPanel",root)).dialog.SetActive(false);
	}

	static void Menu(GameObject root){
		var camera=Add<Animation>("UICamera",root);
		// The clip names must match the ones UICameraController plays; each clip is one second
		// long.
		foreach(string move in new[]{"MainToCharacter","CharacterToMain","CharacterToCar","CarToCharacter"}){
			camera.AddClip(move,1);
		}
		camera.gameObject.AddComponent<UICameraController>();
		// Fill runs before the panels are touched, so each unset public field of UIManager already
		// has its child object here.
		var ui=Fill(Add<UIManager>("UIManager",root));
		// m_MainPanel is the only one of these left out of the hide list below, so it is the panel
		// showing at start.
		foreach(var panel in new[]{ui.m_MainPanel,ui.m_CharacterPanel,ui.m_CarPanel,ui.m_OptionPanel,ui.m_ShopPanel,ui.m_ChanllengePanel,ui.m_statPanel}){
			panel.AddComponent<UIPanel>();
		}
		Fill(ui.m_OptionPanel.AddComponent<OptionPanel>());
		Fill(ui.m_statPanel.AddComponent<StatPanel>());
		ui.exitPanel.AddComponent<ExitPanel>();
		Fill(ui.m_CharacterPanel.AddComponent<CharacterPanel>()).unlockPanel.SetActive(false);
		// Only riders 4 to 7 get a lock, priced 100*i: for example, Rider5Lock costs 500.
		for(int i=4;i<8;i++){
			var locked=Add<CharacterUnlock>("Rider"+i+"Lock",ui.m_CharacterPanel);
			locked.index=i;
			locked.price=100*i;
		}
		Items<MissionItem>(ui.m_ChanllengePanel);
		// Switched off while root is still inactive, these never become live when root turns on,
		// so their scripts' Awake waits until they are shown.
		foreach(var hidden in new[]{ui.m_CharacterPanel,ui.m_CarPanel,ui.m_OptionPanel,ui.m_ShopPanel,ui.m_ChanllengePanel,ui.m_statPanel,ui.exitPanel,ui.m_LoadingPanel,ui.carBox,ui.characterBox}){
			hidden.SetActive(false);
		}
	}

	static void Race(int level,GameObject root){
		// The bike is built before Tracks, so MotorbikeSimu.Awake sets MotorbikeSimu.self before
		// FixedRaceSceneManager.Awake calls Resurrect on it.
		var bike=Add<MotorbikeSimu>("Motorbike",root);
		var rider=bike.m_CharacterUtils=Add<CharacterUtils>("Rider",bike.gameObject);
		// Fill skips array fields, so both arrays are set by hand.
		rider.m_CharacterAnimations=new[]{Rig("ManRig","ani_man_moto0",rider),Rig("WomanRig","ani_woman_moto0",rider)};
		rider.m_CharacterModels=Enumerable.Range(0,8).Select(i=>Obj("RiderModel"+i,rider.gameObject)).ToArray();
		Fill(rider);
		Add<Renderer>("Flame",bike.gameObject).gameObject.AddComponent<AccelerateFireController>();
		Add<WheelRotate>("FrontWheel",bike.gameObject);
		Add<WheelRotate>("RearWheel",bike.gameObject);
		// Fill makes self a child object; it is tilted 15 degrees about Z.
		Fill(Add<QuaternionTest>("QuaternionTest",bike.gameObject)).self.eulerAngles=new Vector3(0,0,15);
		if(level==2){
			Tracks(root);
		}
		var intro=Add<Animation>("Camera3",root);
		// The clips are Camera 3, Camera 2 and Camera 1. Each event fires when the clip time
		// reaches 1; at timeScale 1 that is the 32nd frame of Program.Step.
		for(int shot=3;shot>0;shot--){
			intro.AddClip("Camera "+shot,1,new AnimationEvent{time=1,functionName="Camera"+shot+"Over"});
		}
		intro.gameObject.AddComponent<Camera3>();
		UICamera.currentCamera=Add<Camera>("UICamera",root);

		var ui=Add<RaceUIManager>("RaceUIManager",root);
		// These are set before Fill so Fill keeps them; m_CountdownSprite then sits under its
		// panel, not directly under the manager.
		ui.challengePanel=Obj("challengePanel",ui.gameObject);
		ui.challengeBackMessage=Add<UIButtonMessage>("ChallengeBack",ui.challengePanel);
		ui.challengeBackMessage.target=ui.gameObject;
		ui.challengeBackMessage.functionName="ChallengeToComplete";
		ui.m_CountdownPanel=Obj("m_CountdownPanel",ui.gameObject);
		ui.m_CountdownSprite=Add<UISprite>("m_CountdownSprite",ui.m_CountdownPanel);
		Fill(ui).teachPanel.AddComponent<TeachPanel>();
		foreach(var panel in new[]{ui.m_RunningPanel,ui.m_FailPanel,ui.challengePanel,ui.missionCompletePanel}){
			panel.AddComponent<UIPanel>();
		}
		if(level==1){
			var running=Fill(ui.m_RunningPanel.AddComponent<RunningPanel>());
			running.coinScaleLength=0.5f;
			running.coinScaleSize=0.3f;
			running.carObj.SetActive(false);
			Fill(ui.m_FailPanel.AddComponent<FailPanel>());
			Fill(ui.m_PausePanel.AddComponent<PausePanel>());
		}else{
			Fill(ui.m_RunningPanel.AddComponent<FixedRaceRunningPanel>());
			Fill(ui.m_FailPanel.AddComponent<FixedRaceFailPanel>());
			Fill(ui.m_PausePanel.AddComponent<FixedRacePausePanel>());
			var complete=ui.missionCompletePanel.AddComponent<MissionCompletePanel>();
			// The medals are made by hand so they sit under winObj; Fill would place them directly
			// under the panel.
			complete.winObj=Obj("winObj",ui.missionCompletePanel);
			complete.goldObj=Obj("goldObj",complete.winObj);
			complete.silverObj=Obj("silverObj",complete.winObj);
			complete.bronzeObj=Obj("bronzeObj",complete.winObj);
			Fill(complete).winObj.AddComponent<AudioSource>();
			complete.winObj.AddComponent<WinSound>();
			Items<FixedRaceMissionItem>(ui.challengePanel);
		}
		foreach(var hidden in new[]{ui.m_FailPanel,ui.m_PausePanel,ui.challengePanel,ui.teachPanel,ui.missionCompletePanel,ui.m_CountdownPanel}){
			hidden.SetActive(false);
		}
	}

	/// <summary>
	/// One track a level, each with its finish and the end camera.
	/// </summary>
	static void Tracks(GameObject root){
		var manager=Add<FixedRaceSceneManager>("FixedRaceSceneManager",root);
		manager.tracks=new TrackController[3];
		for(int i=0;i<manager.tracks.Length;i++){
			var track=manager.tracks[i]=Add<TrackController>("Track"+i,manager.gameObject);
			// Gold limits rise by 15 seconds per track, with silver 10 and bronze 20 seconds
			// later: track 1 gets 45, 55 and 65.
			track.timeLimitGold=30+15*i;
			track.timeLimitSilver=track.timeLimitGold+10;
			track.timeLimitBronze=track.timeLimitGold+20;
			track.goldCoin=100;
			track.silverCoin=60;
			track.bronzeCoin=30;
			var finish=Add<RaceEnd>("Finish",track.gameObject);
			finish.endCamera=Obj("EndCamera",finish.gameObject);
			// A five-second clip; the end camera stays hidden until the race end shows it.
			finish.endCamera.AddComponent<Animation>().AddClip("RaceEndWander",5);
			finish.endCamera.AddComponent<RaceEndCamera>();
			finish.endCamera.SetActive(false);
		}
	}

	/// <summary>
	/// The level list: three levels, level N for N*200 coins.
	/// </summary>
	static void Items<T>(GameObject list) where T:MissionItem {
		for(int i=0;i<3;i++){
			var item=Add<T>("Level"+i,list);
			item.levelIndex=i;
			// Level0 costs 0, Level1 200 and Level2 400.
			item.unlockPrice=200*i;
			Fill(item);
		}
	}

	static Animation Rig(string name,string clip,CharacterUtils rider){
		var rig=Add<Animation>(name,rider.gameObject);
		for(int car=1;car<=3;car++){
			// The clips are named clip plus 1 to 3, for example ani_man_moto01, and each is 3600
			// seconds long.
			rig.AddClip(clip+car,3600);
		}
		return rig;
	}

	static GameObject Obj(string name,GameObject parent){
		var obj=new GameObject(name);
		// Setting the parent refreshes the object, so under an inactive parent it stops being live
		// at once.
		obj.transform.parent=parent.transform;
		return obj;
	}

	static T Add<T>(string name,GameObject parent) where T:Component {
		// The parent is set before the component is added, so under an inactive root the
		// component's Awake is held back.
		return Obj(name,parent).AddComponent<T>();
	}

	/// <summary>
	/// Fills each unset GameObject or component field with a new child object named after the field.
	/// </summary>
	static T Fill<T>(T script) where T:Component {
		// Only public instance fields are filled; properties and private fields stay as they are.
		foreach(var field in script.GetType().GetFields(BindingFlags.Instance|BindingFlags.Public)){
			// Fields that are already set are kept, which is why hand-set fields come before each
			// Fill call.
			if(field.GetValue(script)!=null){
				continue;
			}
			if(field.FieldType==typeof(GameObject)){
				field.SetValue(script,Obj(field.Name,script.gameObject));
			}else if(field.FieldType.IsSubclassOf(typeof(Component))){
				var obj=Obj(field.Name,script.gameObject);
				// GetComponent comes first because a new object already carries a Transform, so a
				// Transform field gets that one instead of a second.
				field.SetValue(script,obj.GetComponent(field.FieldType)??obj.AddComponent(field.FieldType));
			}
		}
		return script;
	}
	
}
