/*
 * Holds two addresses and opens each through Application.OpenURL. The tests look for these exact
 * addresses in the log.
 */
using UnityEngine;

public class AGameUtils {
	
	public static string moreAppsUrl = "market://search?q=pub:Developer";
	public static string feedbackMailUrl = "mailto:feedback@example.com?subject=Feedback";
	
	public static void moreAppsLink()
	{
		Application.OpenURL(moreAppsUrl);
	}
	
	public static void SendFeedbackMail()
	{
		Application.OpenURL(feedbackMailUrl);
	}
}
