// Stand-ins for the plug-ins that are not here: the AppsFlyer install tracker, the Google Analytics v4
// plug-in, the Spine animation runtime and DOTween. They keep and print what they are given; the
// tracker answers a launch with the conversion data of an organic install.
using UnityEngine;

/// <summary>
/// No call leaves the process: launch tracking logs, then sends its fixed reply straight away to
/// active objects named as in loadConversionData.
/// </summary>
public static class AppsFlyer
{
	static string key, appId, callbackObject, callbackMethod;
	public static void setAppsFlyerKey(string devKey) { key = devKey; }
	public static void setAppID(string id) { appId = id; }
	public static void setIsDebug(bool debug) { }
	public static void createValidateInAppListener(string objectName, string success, string failure) { }
	public static void loadConversionData(string objectName, string method, string errorMethod)
	{
		callbackObject = objectName;
		callbackMethod = method;
	}
	public static void trackAppLaunch()
	{
		Debug.Log("AppsFlyer launch tracked, key " + key + ", app " + appId);
		foreach (GameObject go in Engine.Scene())
			if (go.name == callbackObject && go.activeInHierarchy)
				go.SendMessage(callbackMethod, "{\"af_status\":\"Organic\",\"app_id\":\"" + appId + "\"}");
	}
}

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
	{
		Debug.Log("Analytics event " + eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value);
	}
}

public class Skeleton
{
	public float R = 1, G = 1, B = 1;
}

public class TrackEntry { }

public class AnimationState
{
	public readonly System.Collections.Generic.Dictionary<int, string> tracks = new System.Collections.Generic.Dictionary<int, string>();
	/// <summary>
	/// Any name is accepted and stored for its track, whereas the Spine runtime throws for an
	/// animation the skeleton lacks.
	/// </summary>
	public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
	{
		tracks[trackIndex] = animationName;
		return new TrackEntry();
	}
}

public class SkeletonAnimation : MonoBehaviour
{
	public AnimationState state;
	public Skeleton skeleton;
	void Awake()
	{
		state = new AnimationState();
		skeleton = new Skeleton();
	}
	public float timeScale = 1;
	public bool loop;
	public string AnimationName;
}

public class BoneFollower : MonoBehaviour { }

public class SkeletonData { }

public class SkeletonDataAsset : Object
{
	public SkeletonData GetSkeletonData(bool quiet) { return new SkeletonData(); }
}

[System.AttributeUsage(System.AttributeTargets.Field)]
public class SpineAnimation : System.Attribute
{
	public SpineAnimation(string startsWith, string dataField) { }
}

namespace Spine { }
namespace Spine.Unity { }
namespace Spine.Unity.Examples { }
namespace DG.Tweening { }
