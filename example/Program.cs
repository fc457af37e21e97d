// The engine's part, with Levels.cs: runs the frames and takes a user's taps as typed commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program {

	/// <summary>
	/// 1/32 is exact in binary, so 32 steps add up to exactly one second.
	/// </summary>
	public const float Step=1f/32;

	public static void Main(){
		Host.build=Levels.Build;
		// This only marks the level as pending; the frame below builds the menu.
		Application.LoadLevel(0);
		Host.Frame(Step);
		Console.WriteLine("Commands: send OBJECT MESSAGE [VALUE...], key escape, wait SECONDS, set OBJECT FIELD VALUE, show, quit");
		string line;
		// The loop stops after Application.Quit, at the end of input, or on quit.
		while(!Host.quit && (line=Console.ReadLine())!=null && line.Trim()!="quit"){
			try{
				Run(line);
			}catch(Exception e){
				// Methods invoked through reflection throw wrapped exceptions, so the inner
				// message is the script's own.
				Console.WriteLine((e.InnerException??e).Message);
			}
		}
	}

	/// <summary>
	/// One command; a tap, a key or a change is followed by one frame.
	/// </summary>
	public static void Run(string line){
		// A blank line splits into no words, giving the null case.
		string[] words=line.Split(' ',StringSplitOptions.RemoveEmptyEntries);
		switch(words.FirstOrDefault()){
		case null:
			return;
		case "show":
			Show(GameObject.Find("Level "+Application.loadedLevel),"");
			return;
		case "wait":
			// Runs frames until the total reaches the seconds given: wait 1 runs 32 frames, wait 0
			// runs none. No extra frame follows.
			for(float t=0;t<float.Parse(words[1],CultureInfo.InvariantCulture);t+=Step){
				Host.Frame(Step);
			}
			return;
		case "key":
			// Case is ignored, so "key escape" parses.
			Host.Frame(Step,Enum.Parse<KeyCode>(words[1],true));
			return;
		case "send":
			// Extra words go in as strings; Call converts them to the method's parameter types.
			Find(words[1]).SendMessage(words[2],words.Skip(3).ToArray<object>());
			break;
		case "set":
			Set(Find(words[1]),words[2],words[3]);
			break;
		default:
			Console.WriteLine("Unknown command: "+line);
			return;
		}
		Host.Frame(Step);
	}

	static GameObject Find(string name){
		return GameObject.Find(name)??throw new ArgumentException("No active object "+name);
	}

	/// <summary>
	/// Sets a public field or property of the object's scripts, along a dotted path.
	/// </summary>
	static void Set(GameObject obj,string path,string text){
		string[] names=path.Split('.');
		// Takes the last component with the first name, so scripts win over Transform: "set
		// Motorbike m_Attribute.vital 0" walks MotorbikeSimu's m_Attribute and sets vital.
		object owner=obj.GetComponents<Component>().Last(c=>Member(c,names[0])!=null);
		foreach(string name in names.Take(names.Length-1)){
			var member=Member(owner,name);
			owner=member is FieldInfo f?f.GetValue(owner):((PropertyInfo)member).GetValue(owner);
		}
		var last=Member(owner,names.Last());
		var type=last is FieldInfo field?field.FieldType:((PropertyInfo)last).PropertyType;
		// A Vector3 is written as 1,2,3 with no spaces, since the line is split on spaces.
		float[] xyz=type==typeof(Vector3)?text.Split(',').Select(n=>float.Parse(n,CultureInfo.InvariantCulture)).ToArray():null;
		object value=xyz!=null?new Vector3(xyz[0],xyz[1],xyz[2]):Convert.ChangeType(text,type,CultureInfo.InvariantCulture);
		if(last is FieldInfo lastField){
			lastField.SetValue(owner,value);
		}else{
			((PropertyInfo)last).SetValue(owner,value);
		}
	}

	static MemberInfo Member(object owner,string name){
		// A field wins over a property of the same name.
		return (MemberInfo)owner.GetType().GetField(name)??owner.GetType().GetProperty(name);
	}

	static void Show(GameObject obj,string indent){
		// An inactive object and all of its children are skipped.
		if(!obj.activeSelf){
			return;
		}
		Console.WriteLine(indent+obj.name+string.Concat(obj.GetComponents<Component>().Select(Describe)));
		foreach(Transform child in obj.transform){
			Show(child.gameObject,indent+"  ");
		}
	}

	static string Describe(Component c){
		switch(c){
		case Data d:
			return " coins "+d.CurrentCoin+", mode "+d.GameMode+", level "+d.CurrentChallenageLevel+", car "+d.CurrentCar+", rider "+d.CurrentCharacter+", volume "+Number(d.Volumn);
		case UILabel label:
			return " \""+label.text+"\"";
		case UISprite sprite:
			return " sprite "+sprite.spriteName+" fill "+Number(sprite.fillAmount);
		case UISlider slider:
			return " slider "+Number(slider.sliderValue);
		case UIPanel panel:
			return " alpha "+Number(panel.alpha);
		case Renderer renderer:
			return renderer.enabled?" shown":" hidden";
		case AudioSource audio:
			return audio.isPlaying?" sound playing":"";
		case Animation animation:
			return string.Concat(animation.Cast<AnimationState>().Where(s=>s.enabled).Select(s=>" playing \""+s.name+"\""));
		case Transform t:
			// Only values other than the defaults are printed.
			return (t.position.Equals(default(Vector3))?"":" at "+t.position)+(t.rotation.Equals(Quaternion.identity)?"":" rotated "+t.eulerAngles)
				+(t.localScale.Equals(Vector3.one)?"":" scaled "+t.localScale);
		}
		return "";
	}

	static string Number(float value){
		// At most two decimals: 1 gives "1" and 0.333 gives "0.33".
		return value.ToString("0.##",CultureInfo.InvariantCulture);
	}
	
}
