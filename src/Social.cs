/*
 * Sharing and store links: each public method logs an analytics event and then opens the matching
 * native share, store, Facebook or YouTube action.
 */
using UnityEngine;

public class Social : MonoBehaviour {
	
	public static string proId="com.briralix54.virtualudpro";
	public string proLink="http://links.example/pro";
	string liteLink="http://links.example/lite";
	string liteId="com.briralix54.virtualudlite";
	string publisher="Sample Publisher";
	string fbpageId="YOUR_FACEBOOK_PAGE_ID";
	
	
	public void fbShare(){
		
		SceneManager.gav.LogEvent("Social","Share","Facebook",0);
		
		NativeCalls.shareUrlOnFacebook(liteLink);
		
	}
	
	public void tweet(){
		
		SceneManager.gav.LogEvent("Social","Share","Twitter",0);


		// The localized share_convo text gets both store links filled into its placeholders.
		string text = Localization.Format("share_convo", new object[]{liteLink,proLink});
		
		NativeCalls.tweet(text);
		
	}
	
	public void share(){
		SceneManager.gav.LogEvent("Social","Share","Normal",0);
		
		string text = Localization.Format("share_convo", new object[]{liteLink,proLink});



		
		NativeCalls.openSharer("Sanal Ud 3D",text, "Share");
		
		
	}
	
	public void rate(){
		
		SceneManager.gav.LogEvent("Social","Rate","-",0);
		// The rating page follows the running build: the pro id for pro, otherwise the lite id.
		string id = SceneManager.isPro?proId : liteId;

		NativeCalls.openMarketApp(id);
		
	}
	
	public void fbpage(){
		SceneManager.gav.LogEvent("Social","Open","FacebookPage",0);

		NativeCalls.openFacebook (fbpageId);
		
	}
	
	public void other(){
		
		SceneManager.gav.LogEvent("Social","Other","-",0);

		NativeCalls.openMarketPublisher (publisher);
	}

	public void openTutVideo(){
		NativeCalls.openYoutube ("ziWvKxsjvbI");
	}

	
}
