using UnityEngine;

/// <summary>
/// Hands ad requests on to the native Ads plugin.
/// </summary>
public class serverstatics : MonoBehaviour
{
	public void UpdateAds()
	{
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.crazy.craft.Ads");
		androidJavaClass.CallStatic("updateAds", new object[0]);
	}

	public static void ShowBaby()
	{
		AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.crazy.craft.Ads");
		androidJavaClass.CallStatic("showBaby", new object[0]);
	}
}
