using UnityEngine;
using Analytics;
using System.Collections.Generic;
/// <summary>
/// Keeps one analytics helper per scene and prefixes every event it logs with the app's short name.
/// </summary>
public class LANRIDORFlurry : MonoBehaviour {
    static LANRIDORFlurry _instance;
	[Header("Flurry Settings")]
	public AppType appType;
    //Flurry Application keys. You can generate unique application keys for your apps
	//in the Flurry Dashboard (http://www.flurry.com).

	// Returns a singleton instance.
    public static LANRIDORFlurry Instance {
		get {
            if (_instance == null) {
                _instance = GameObject.FindObjectOfType(typeof(LANRIDORFlurry)) as LANRIDORFlurry;
                if (_instance == null) 
                {
                    GameObject go = new GameObject("LANRIDORFlurry");
                    _instance = (LANRIDORFlurry) go.AddComponent(typeof(LANRIDORFlurry));
                } 
            }
            return _instance;
		}
	}
	private string appname;

	[SerializeField]
	private string _androidGooglePlayApiKey = string.Empty;
	
	[SerializeField]
	private string _iosFreeApiKey = string.Empty;
	
	private string _androidAmazonApiKey = string.Empty;
	private string _iosFullApiKey = string.Empty;

	void Awake() {
        IAnalytics analytics = MonoSingleton<Flurry>.Instance;
		
		analytics.SetLogLevel(LogLevel.All);
        // GooglePlay_iOsFree pairs the free iOS key with the Google Play key. Any other type pairs the full iOS
        // key with the Amazon key.
        if (appType == AppType.GooglePlay_iOsFree) {	
            analytics.StartSession(_iosFreeApiKey, _androidGooglePlayApiKey);
        }
		else {
			analytics.StartSession(_iosFullApiKey, _androidAmazonApiKey);
		}

        appname = Application.bundleIdentifier;
        
        // The bundle identifier needs at least three dot-separated parts, or split[2] throws. For
        // example, "com.studio.crane" gives the prefix "crane ".
        string[] split = appname.Split('.');
        appname = split[2]+" ";
        Debug.Log("FlurryPrefix: "+appname);
	}


	/// <summary>
	/// Until Awake has set appname, it is null and events are logged without a prefix.
	/// </summary>
	public void pSetEventNameKeyVal(string name,string key,string val)
	{
		Flurry flurry = MonoSingleton<Flurry>.Instance;
        name = appname + name;
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		// Holds a single pair, so a duplicate key cannot arise. A null key throws.
		parameters.Add(key,val);
		flurry.LogEvent(name, parameters);
	}


	/// <summary>
	/// The event is named prefix+key, but its parameter uses the bare key.
	/// </summary>
	public void pSetEventKeyVal(string key,string val)
	{
        Flurry flurry = MonoSingleton<Flurry>.Instance;
        string eventName = appname + key;
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add(key,val);
		flurry.LogEvent(eventName, parameters);
	}

	public void pSetEventStr(string str)
	{		
        Flurry flurry = MonoSingleton<Flurry>.Instance;
        string eventName = appname + str;
		Dictionary<string,string> parameters = new Dictionary<string,string>();
		parameters.Add(str,str);
		flurry.LogEvent(eventName, parameters);
	}

	/// <summary>
	/// Begin and end use the same prefixed name, so a timed event must be ended with exactly the
	/// string it was begun with.
	/// </summary>
	public void pBeginTimedEvent(string str){
        MonoSingleton<Flurry>.Instance.BeginLogEvent(appname + str);
	}
	
	public void pEndTimedEvent(string str){
        MonoSingleton<Flurry>.Instance.EndLogEvent(appname + str);
	}

	void Start()
		{	
		FlurryAndroid.SetLogEnabled (true);
        // This event gets no prefix and is begun only in the scene named "game".
        if (Application.loadedLevelName == "game") { 
            MonoSingleton<Flurry>.Instance.BeginLogEvent("timed-event");
        }
	}
	
	/// <summary>
	/// Calls to these are compiled in only for the editor.
	/// </summary>
	[System.Diagnostics.ConditionalAttribute("UNITY_EDITOR")]
	void Assert(bool condition, string message, Object context)
	{
		if (!condition)
		{
			UnityEngine.Debug.LogError(message, context);
		}
	}
	
	[System.Diagnostics.ConditionalAttribute("UNITY_EDITOR")]
	void AssertNotNull(object target, string message, Object context)
	{
	}
}
namespace Analytics
{
    /// <summary>
    /// Be aware that this is not a thread safe singleton.
    /// You may want to refactor this thing for your own solution
    /// before doing something too complex.
    /// </summary>
    public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour {

        private static T s_Instance = null;

        private static bool s_IsDestroyed;


        public static T Instance {
            get {
            //if we are destroyed we should not get back the instance
            //it means we should be destroyed or are destroyed already
                if (s_IsDestroyed)
                    return null;
            
            //no need to find if we have it already
                if (s_Instance == null) {

                    s_Instance = FindObjectOfType(typeof(T)) as T;

                    if (s_Instance == null) {
                        var obj = new GameObject(typeof(T).Name);
                        // Only an instance created here survives scene loads. One found in the
                        // scene does not.
                        GameObject.DontDestroyOnLoad(obj);

                        s_Instance = obj.AddComponent(typeof(T)) as T;
                    }
                }

                return s_Instance;
            }
        }

        protected virtual void OnDestroy() {
            if (s_Instance) {
                Destroy(s_Instance);
            }

            s_Instance = null;
            s_IsDestroyed = true;
        }
    }
}
