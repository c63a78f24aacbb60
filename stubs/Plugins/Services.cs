// Stand-ins for the Facebook share plug-in (the share data it is handed) and the Google Play
// game services component (achievement unlocks are printed).
using UnityEngine;

public static class Facebook
{
	public static string LinkName = "";
	public static string LinkURL = "";
	public static string Description = "";

	public static void Share() { Engine.Print("Facebook.Share(" + LinkName + ", " + LinkURL + ", " + Description + ")"); }
}

public class GooglePlayGameService : MonoBehaviour
{
	public void UnlockAchievement(string id, float progress)
	{
		Engine.Print("GooglePlayGameService.UnlockAchievement(" + id + ", " + progress + ")");
	}
}
