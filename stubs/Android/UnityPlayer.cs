// Stand-in for the Android device: Unity's Java player class com.unity3d.player.UnityPlayer, through which
// the SDK stand-ins answer the game (UnitySendMessage) and which hands them the current activity.
using UnityEngine;

namespace com.unity3d.player
{
	public static class UnityPlayer
	{
		public static AndroidJavaObject currentActivity = new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");

		// Delivers at once: GameObject.Find(objectName).SendMessage(methodName, message).
		public static void UnitySendMessage(string objectName, string methodName, string message)
		{
			GameObject go = GameObject.Find(objectName);
			if (go == null)
			{
				Debug.Log("UnitySendMessage: no GameObject named " + objectName + " for " + methodName + "(" + message + ")");
				return;
			}
			go.SendMessage(methodName, message);
		}
	}
}
