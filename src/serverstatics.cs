using UnityEngine;

/// <summary>
/// Hands ad requests on to the native Ads plugin.
/// </summary>
public class serverstatics : MonoBehaviour
{
	public void UpdateAds()
	{
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.crazy.craft.Ads");
		androidJavaClass.CallStatic("updateAds");
	}

	public static void ShowBaby()
	{
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.crazy.craft.Ads");
		androidJavaClass.CallStatic("showBaby");
	}
}
