// Stand-in for the ad banner service: there is no ad network here, so no banner is ever shown.
// Built with the game's scripts (src/NinjaJump.csproj), as it reads PersistentManager.
using UnityEngine;

public class AdManager : MonoBehaviour
{
	public static bool ADS_ENABLED;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		ADS_ENABLED = PersistentManager.GetAdEnabled();
	}

	// no banner to hide or show
	public static void HideAd(bool hide)
	{
	}

	// the height of the banner shown: none here
	public static float GetAdHeight()
	{
		return 0;
	}
}
