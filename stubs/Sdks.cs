// Stand-ins for the ad, offer-wall and analytics SDKs (AdMob, Waps, Chartboost, Leadbolt, Tapjoy,
// Flurry): no network; each call prints what it did.
using System;
using System.Collections.Generic;
using System.Linq;

public class AdMobController {
	static public AdMobController self=new AdMobController();
	public void CreateAd(){ Console.WriteLine("AdMob: banner shown"); }
}

public class WapsController {
	static public WapsController self=new WapsController();
	/// <summary>
	/// The stand-in always has a pop-up ready.
	/// </summary>
	public bool HasPopAd(){ return true; }
	public void ShowPopAd(){ Console.WriteLine("Waps: pop-up ad shown"); }
}

public static class ChartboostController {
	public static bool ready;
	public static bool isReady(){ return ready; }
	public static void init(){ Console.WriteLine("Chartboost: set up"); }
	public static void cache(){
		ready=true;
		Console.WriteLine("Chartboost: ad cached");
	}
	public static void show(){
		ready=false;
		Console.WriteLine("Chartboost: ad shown");
	}
}

public static class LeadboltAndroid {
	public static void showAd(){ Console.WriteLine("Leadbolt: ad shown"); }
}

public static class TapjoyPlugin {
	public static void ShowOffers(){ Console.WriteLine("Tapjoy: offers shown"); }
	public static void GetTapPoints(){ Console.WriteLine("Tapjoy: tap points asked for"); }
}

public class TapjoyController {
	static public TapjoyController self=new TapjoyController();
	/// <summary>
	/// The stand-in connects at once.
	/// </summary>
	public bool connected=true;
}

public static class FlurryUtil {
	public static void LogEvent(string name){ Console.WriteLine("Flurry: "+name); }
	public static void LogEvent(string name,Dictionary<string,string> parameters){
		Console.WriteLine("Flurry: "+name+" {"+string.Join(", ",parameters.Select(p=>p.Key+"="+p.Value))+"}");
	}
}
