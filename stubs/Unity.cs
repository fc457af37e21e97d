// Stand-in for the Unity engine (UnityEngine), which can't run here: a small host that keeps one
// level's objects, sends the engine's messages, runs frames, coroutines and animations, and keeps
// PlayerPrefs in a file. Nothing is drawn, there is no physics, and positions and rotations are
// not composed with the parent's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

/// <summary>
/// The host's side of the engine: builds the level that is loaded and runs the frames.
/// </summary>
public static class Host {
	public static Action<int,GameObject> build;
	public static bool quit;
	internal static KeyCode? key;
	internal static int frameCount, pending=-1;

	/// <summary>
	/// One frame of step seconds: the level load asked for, Start, Update, coroutines, animations.
	/// </summary>
	public static void Frame(float step,KeyCode? pressed=null){
		if(pending>=0){
			Load();
		}
		key=pressed;
		frameCount++;
		Time.deltaTime=step*Time.timeScale;
		var live=GameObject.all.Where(g=>g.live).SelectMany(g=>g.components).OfType<Behaviour>().ToArray();
		var scripts=live.OfType<MonoBehaviour>();
		foreach(var b in scripts.Where(b=>!b.started && b.enabled && b.gameObject.live)){
			b.started=true;
			b.Call("Start");
		}
		foreach(var b in scripts) if(b.enabled && b.gameObject.live) b.Call("Update");
		foreach(var c in Coroutine.all.ToArray()) c.Tick();
		foreach(var a in live.OfType<Animation>()) if(a.gameObject.live) a.Step(Time.deltaTime);
		key=null;
	}

	/// <summary>
	/// Leaves the level, its objects and coroutines, and has the host build the next one.
	/// </summary>
	static void Load(){
		Application.loadedLevel=pending;
		pending=-1;
		GameObject.all.Clear();
		Coroutine.all.Clear();
		var root=new GameObject("Level "+Application.loadedLevel);
		root.SetActive(false);
		build(Application.loadedLevel,root);
		root.SetActive(true);
	}
}

public class GameObject {
	internal static List<GameObject> all=new List<GameObject>();
	public string name;
	public Transform transform;
	internal List<Component> components=new List<Component>();
	internal bool live=true;
	bool active=true;

	public GameObject(string name){
		this.name=name;
		all.Add(this);
		transform=AddComponent<Transform>();
	}

	public bool activeSelf{ get{ return active; } }
	public bool activeInHierarchy{ get{ return active && (transform.parent==null || transform.parent.gameObject.activeInHierarchy); } }

	public void SetActive(bool value){
		active=value;
		Refresh();
	}

	/// <summary>
	/// Awake, OnEnable and OnDisable as the object turns on or off in the hierarchy; its children follow.
	/// </summary>
	internal void Refresh(){
		bool on=activeInHierarchy;
		if(live==on) return;
		live=on;
		if(!on) Coroutine.Stop(c=>c.owner.gameObject==this);
		foreach(var b in components.OfType<MonoBehaviour>().ToArray()){
			if(live!=on) return;
			if(on) Wake(b);
			else if(b.enabled) b.Call("OnDisable");
		}
		foreach(var t in transform.children.ToArray()) t.gameObject.Refresh();
	}

	void Wake(MonoBehaviour b){
		if(!b.awoke){
			b.awoke=true;
			b.Call("Awake");
		}
		if(b.enabled) b.Call("OnEnable");
	}

	public T AddComponent<T>() where T:Component { return (T)AddComponent(typeof(T)); }

	public Component AddComponent(Type type){
		var c=(Component)Activator.CreateInstance(type);
		c.gameObject=this;
		components.Add(c);
		if(live && c is MonoBehaviour b) Wake(b);
		return c;
	}

	public T GetComponent<T>() where T:Component { return (T)GetComponent(typeof(T)); }
	public Component GetComponent(Type type){ return components.FirstOrDefault(type.IsInstanceOfType); }
	public T[] GetComponents<T>() where T:Component { return components.OfType<T>().ToArray(); }

	/// <summary>
	/// The first active object of that name.
	/// </summary>
	public static GameObject Find(string name){ return all.Find(g=>g.live && g.name==name); }

	/// <summary>
	/// Calls the method on every script of the object; values are converted to its parameters.
	/// </summary>
	public void SendMessage(string methodName,params object[] values){
		bool found=false;
		foreach(var b in components.OfType<MonoBehaviour>().ToArray()) found|=b.Call(methodName,values);
		if(!found) Console.WriteLine("SendMessage "+methodName+" has no receiver on "+name);
	}
}

public class Component {
	public GameObject gameObject{ get; internal set; }
	public Transform transform{ get{ return gameObject.transform; } }
	public T GetComponent<T>() where T:Component { return gameObject.GetComponent<T>(); }
	public Renderer renderer{ get{ return GetComponent<Renderer>(); } }
	public Animation animation{ get{ return GetComponent<Animation>(); } }
	public AudioSource audio{ get{ return GetComponent<AudioSource>(); } }
}

public class Behaviour : Component {
	public bool enabled=true;
}

public class MonoBehaviour : Behaviour {
	internal bool awoke, started;

	public Coroutine StartCoroutine(IEnumerator routine){ return new Coroutine(this,routine,null); }
	public Coroutine StartCoroutine(string methodName){ return new Coroutine(this,(IEnumerator)Method(methodName).Invoke(this,null),methodName); }
	public void StopCoroutine(string methodName){ Coroutine.Stop(c=>c.owner==this && c.name==methodName); }

	/// <summary>
	/// The method of that name, private ones included, on this class or the nearest base class.
	/// </summary>
	MethodInfo Method(string name){
		for(var t=GetType(); t!=typeof(MonoBehaviour); t=t.BaseType){
			var m=t.GetMethod(name,BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.DeclaredOnly);
			if(m!=null) return m;
		}
		return null;
	}

	internal bool Call(string name,params object[] values){
		var m=Method(name);
		if(m==null) return false;
		m.Invoke(this,m.GetParameters().Select((p,i)=>i<values.Length?Convert.ChangeType(values[i],p.ParameterType,CultureInfo.InvariantCulture):null).ToArray());
		return true;
	}
}

public class Coroutine {
	internal static List<Coroutine> all=new List<Coroutine>();
	internal MonoBehaviour owner;
	internal string name;
	internal bool done;
	IEnumerator routine;
	object wait;
	float left;
	int frame;

	internal Coroutine(MonoBehaviour owner,IEnumerator routine,string name){
		this.owner=owner;
		this.routine=routine;
		this.name=name;
		Next();
		all.Add(this);
	}

	internal static void Stop(Predicate<Coroutine> match){
		foreach(var c in all.FindAll(match)) c.done=true;
		all.RemoveAll(match);
	}

	/// <summary>
	/// Resumes once what it waits for is over; not in the frame it started or last resumed in.
	/// </summary>
	internal void Tick(){
		if(done || frame==Host.frameCount) return;
		if(wait is Coroutine c ? !c.done : (left-=Time.deltaTime)>0) return;
		Next();
	}

	void Next(){
		frame=Host.frameCount;
		if(!routine.MoveNext()){
			done=true;
			all.Remove(this);
			return;
		}
		wait=routine.Current;
		left=wait is WaitForSeconds w?w.seconds:0;
	}
}

public class WaitForSeconds {
	internal float seconds;
	public WaitForSeconds(float seconds){ this.seconds=seconds; }
}

public class Transform : Component, IEnumerable {
	Transform parentTransform;
	internal List<Transform> children=new List<Transform>();
	public Vector3 position;
	public Vector3 localScale=Vector3.one;
	public Quaternion rotation=Quaternion.identity;

	public Transform parent{
		get{ return parentTransform; }
		set{
			parentTransform=value;
			value.children.Add(this);
			gameObject.Refresh();
		}
	}
	public Vector3 eulerAngles{
		get{ return rotation.eulerAngles; }
		set{ rotation=Quaternion.Euler(value.x,value.y,value.z); }
	}
	public Vector3 localEulerAngles{ get{ return eulerAngles; } set{ eulerAngles=value; } }
	public IEnumerator GetEnumerator(){ return children.GetEnumerator(); }
}

public class Renderer : Component {
	public bool enabled=true;
}

public class AudioSource : Behaviour {
	public bool isPlaying;

	public void Play(){
		isPlaying=true;
		Console.WriteLine("Audio: "+gameObject.name+" plays");
	}
}

public class AnimationEvent {
	public float time;
	public string functionName;
}

public class AnimationState {
	public string name;
	public float time, length;
	public bool enabled;
	internal AnimationEvent[] events;
}

public class Animation : Behaviour, IEnumerable {
	List<AnimationState> states=new List<AnimationState>();

	public AnimationState this[string name]{ get{ return states.Find(s=>s.name==name); } }
	public bool isPlaying{ get{ return states.Exists(s=>s.enabled); } }
	public IEnumerator GetEnumerator(){ return states.GetEnumerator(); }

	/// <summary>
	/// Adds a clip of that length whose events send their messages as it passes them.
	/// </summary>
	public void AddClip(string name,float length,params AnimationEvent[] events){
		states.Add(new AnimationState{name=name,length=length,events=events});
	}

	public void Play(string name){
		var s=this[name];
		if(s==null){
			Console.WriteLine("Animation: "+gameObject.name+" has no clip "+name);
			return;
		}
		Stop();
		s.enabled=true;
		s.time=0;
		Console.WriteLine("Animation: "+gameObject.name+" plays "+name);
	}

	public void Stop(){
		foreach(var s in states) s.enabled=false;
	}

	internal void Step(float deltaTime){
		foreach(var s in states.Where(s=>s.enabled).ToArray()){
			float from=s.time;
			s.time+=deltaTime;
			foreach(var e in s.events) if(s.enabled && e.time>from && e.time<=s.time) gameObject.SendMessage(e.functionName);
			if(s.time>=s.length) s.enabled=false;
		}
	}
}

public class Camera : Behaviour {
	public float orthographicSize=1;

	/// <summary>
	/// Orthographic: the camera's position is the screen's centre, orthographicSize half its height.
	/// </summary>
	public Vector3 WorldToScreenPoint(Vector3 p){
		float k=Screen.height/2f/orthographicSize;
		return new Vector3((p.x-transform.position.x)*k+Screen.width/2f,(p.y-transform.position.y)*k+Screen.height/2f,p.z);
	}

	public Vector3 ScreenToWorldPoint(Vector3 p){
		float k=Screen.height/2f/orthographicSize;
		return new Vector3((p.x-Screen.width/2f)/k+transform.position.x,(p.y-Screen.height/2f)/k+transform.position.y,p.z);
	}
}

public static class Application {
	public static int loadedLevel;
	public static RuntimePlatform platform=RuntimePlatform.LinuxPlayer;
	public static SystemLanguage systemLanguage{
		get{ return (Environment.GetEnvironmentVariable("LANG")??"").StartsWith("zh")?SystemLanguage.Chinese:SystemLanguage.English; }
	}

	/// <summary>
	/// The level is left and the next one built as the next frame begins.
	/// </summary>
	public static void LoadLevel(int level){
		Host.pending=level;
		Console.WriteLine("Application: load level "+level);
	}
	public static void LoadLevelAsync(int level){ LoadLevel(level); }
	public static void Quit(){
		Host.quit=true;
		Console.WriteLine("Application: quit");
	}
	public static void OpenURL(string url){ Console.WriteLine("Application: open "+url); }
}

public enum RuntimePlatform { LinuxPlayer, Android }
public enum SystemLanguage { English, Chinese }
public enum KeyCode { Escape }

public static class Input {
	public static bool GetKeyDown(KeyCode key){ return Host.key==key; }
}

public static class Time {
	public static float deltaTime, timeScale=1;
}

public static class Screen {
	public static int width=800, height=480, sleepTimeout;
}

public static class SleepTimeout {
	public const int NeverSleep=-1;
}

public static class AudioListener {
	public static float volume=1;
}

public static class Random {
	static System.Random random=new System.Random();
	public static int seed{ set{ random=new System.Random(value); } }
	public static int Range(int min,int max){ return random.Next(min,max); }
}

public static class Mathf {
	public const float Deg2Rad=(float)Math.PI/180;
	public static int RoundToInt(float f){ return (int)Math.Round(f); }
	public static float Clamp(float value,float min,float max){ return value<min?min:value>max?max:value; }
	public static float PingPong(float t,float length){
		float r=t-(float)Math.Floor(t/(2*length))*2*length;
		return length-Math.Abs(r-length);
	}
}

public struct Vector3 {
	public float x, y, z;
	public static Vector3 one=new Vector3(1,1,1);
	public Vector3(float x,float y,float z){
		this.x=x;
		this.y=y;
		this.z=z;
	}
	public static Vector3 operator*(Vector3 v,float k){ return new Vector3(v.x*k,v.y*k,v.z*k); }
	public override string ToString(){ return string.Format(CultureInfo.InvariantCulture,"({0:0.0}, {1:0.0}, {2:0.0})",x,y,z); }
}

/// <summary>
/// Rotations in degrees, applied in Unity's order: about Z, then X, then Y.
/// </summary>
public struct Quaternion {
	public float x, y, z, w;
	public static Quaternion identity=new Quaternion(0,0,0,1);
	public Quaternion(float x,float y,float z,float w){
		this.x=x;
		this.y=y;
		this.z=z;
		this.w=w;
	}

	public static Quaternion operator*(Quaternion a,Quaternion b){
		return new Quaternion(a.w*b.x+a.x*b.w+a.y*b.z-a.z*b.y,a.w*b.y-a.x*b.z+a.y*b.w+a.z*b.x,
			a.w*b.z+a.x*b.y-a.y*b.x+a.z*b.w,a.w*b.w-a.x*b.x-a.y*b.y-a.z*b.z);
	}

	public static Quaternion Euler(float x,float y,float z){ return Turn(y,0,1,0)*Turn(x,1,0,0)*Turn(z,0,0,1); }

	static Quaternion Turn(float degrees,float ax,float ay,float az){
		float s=(float)Math.Sin(degrees*Mathf.Deg2Rad/2);
		return new Quaternion(ax*s,ay*s,az*s,(float)Math.Cos(degrees*Mathf.Deg2Rad/2));
	}

	public Vector3 eulerAngles{
		get{
			return new Vector3(Degrees(Math.Asin(Mathf.Clamp(2*(w*x-y*z),-1,1))),
				Degrees(Math.Atan2(2*(x*z+w*y),1-2*(x*x+y*y))),Degrees(Math.Atan2(2*(x*y+w*z),1-2*(x*x+z*z))));
		}
	}

	static float Degrees(double radians){ return (float)((radians*180/Math.PI+360)%360); }
}

/// <summary>
/// Saved values, kept in a file so that they last from one start to the next.
/// </summary>
public static class PlayerPrefs {
	public static string path=Path.Combine(Path.GetTempPath(),"PlayerPrefs.txt");
	static string loadedPath;
	static Dictionary<string,string> values;

	/// <summary>
	/// The saved values, read from the file once per path.
	/// </summary>
	static Dictionary<string,string> Values(){
		if(loadedPath!=path){
			loadedPath=path;
			values=File.Exists(path)?File.ReadAllLines(path).Select(l=>l.Split('=',2)).ToDictionary(p=>p[0],p=>p[1]):new Dictionary<string,string>();
		}
		return values;
	}

	static void Set(string key,string value){
		Values()[key]=value;
		File.WriteAllLines(path,values.Select(p=>p.Key+"="+p.Value));
	}

	public static int GetInt(string key,int defaultValue=0){
		string value;
		return Values().TryGetValue(key,out value)?int.Parse(value):defaultValue;
	}
	public static float GetFloat(string key,float defaultValue=0){
		string value;
		return Values().TryGetValue(key,out value)?float.Parse(value,CultureInfo.InvariantCulture):defaultValue;
	}
	public static void SetInt(string key,int value){ Set(key,value.ToString()); }
	public static void SetFloat(string key,float value){ Set(key,value.ToString(CultureInfo.InvariantCulture)); }
}

}
