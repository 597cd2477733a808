// Stand-ins for outside code that can't be had here, with only what the scripts name: the image
// effect of the standard assets and the push-notification and video-ads SDKs. None of them does
// anything.
namespace UnityStandardAssets.ImageEffects
{
	public class BlurOptimized : UnityEngine.MonoBehaviour
	{
	}
}

public class OneSignal
{
	public enum LOG_LEVEL
	{
	}

	public delegate void NotificationReceived (string jsonString);
}

public enum ADCVideoZoneType
{
}
