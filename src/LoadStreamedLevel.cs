/*
 * Downloads an asset bundle whose URL depends on ProVersion and BundleVersion, shows its progress,
 * and loads the "menu" scene when it finishes. Start clears the cache when the stored version
 * differs and starts the Download coroutine. Update then reads download.progress each frame and
 * builds MainText, which OnGUI draws with a progress bar. PostRegistration sends two escaped
 * strings as a logging request.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


[System.Serializable]
public class LoadStreamedLevel : MonoBehaviour { 

public string loadUrl;

 public string text;
 
 public Texture BackGround;
public float progress;

public Texture ColorDot;
 
 public float MG;
 
public string MainText;

public float BundleFileSize;

public Texture ButtonBackGround;
  
public GUISkin GUIcustomSkin;

public int BundleVersion;

public bool ProVersion;	

/// <summary>
/// Assigned inside Download before its first yield, so Start has set it by the time Update first
/// dereferences it.
/// </summary>
public WWW download;

/// <summary>
/// Frame count spent at full progress.
/// </summary>
public float FakeBundeVersionTimer;

public void Start () {
FakeBundeVersionTimer=0;
	int localbundlever=PlayerPrefs.GetInt("BundleVersion");
	
	// The stored version is written only after a successful download, so a failed attempt leads to
	// another cache clear on the next launch.
	if (localbundlever!=BundleVersion){ Caching.CleanCache();}
	
	
	
	// Font size follows screen width, for example 1920/60 = 32.
	GUIcustomSkin.label.fontSize=Screen.width/60;
	GUIcustomSkin.button.fontSize=Screen.width/60;
	StartCoroutine(Download());    
   	
}

public void OnGUI(){
	
	
 	float Bx=0.05f;	
	float By=0.35f;
	
	GUI.skin=GUIcustomSkin;
	
	GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),BackGround,ScaleMode.ScaleAndCrop);
	
	GUI.Label (new Rect (Screen.width*Bx, Screen.height*By, 1024, 200), MainText);
	
	Rect Dimensions;
           Dimensions=new Rect(Screen.width*Bx,Screen.height*0.70f,Screen.width*0.23f,Screen.width*0.10f);
              
             GUI.DrawTexture(Dimensions,ButtonBackGround,ScaleMode.ScaleAndCrop);
             
             if (GUI.Button (Dimensions, "Redownload")) {
                 // Sends the device identifier to the log, clears the cache and reloads the
                 // "downloader" scene.
                 StartCoroutine(PostRegistration("Drone17_Download.xml", "Redownload..Executed by "+SystemInfo.deviceUniqueIdentifier));
        		Caching.CleanCache();
        		Application.LoadLevel("downloader");
             }
		
		
		
		
	// Draws a thin track and a fill of 35% of screen width times progress, for example 17.5% of
	// the width at progress 0.5.
	if (progress<0.99f && progress>0){	
	float localY=Screen.height*(By*1.2f+0.059f);
	GUI.DrawTexture(new Rect(Screen.width*Bx,localY,Screen.width*0.35f,Screen.height*0.003f),ColorDot);	
	GUI.DrawTexture(new Rect(Screen.width*Bx,localY+Screen.height*0.002f,Screen.width*0.35f*progress,Screen.height*0.015f),ColorDot);
	}
}

public void Update () {

	 
	progress=download.progress;
	
	 MG=BundleFileSize*progress;
	text =  (progress*100).ToString("F1") + "%";
	
	if (progress<0.99f && progress>0){	
	MainText="Asset package download.\n"+" [ " +MG.ToString("F1")+" / "+BundleFileSize + " Mb ] "+text;
	}else 
	{
	MainText="Assets package download is complette.\nLoading Game...";
	}
	
	// Progress of exactly 0 shows the error text with download.error.
	if (progress ==0){
	MainText="Assets Download Error.\nNo Internet connection or server failture.\n"+download.error;
	}
	
	if (progress ==1){
	MainText="Please wait game is loading... \n";
		// After more than 1000 frames at full progress without leaving the scene, this logs,
		// clears the cache, restarts the download and loads the menu.
		if (FakeBundeVersionTimer>1000){
		StartCoroutine(PostRegistration("Drone17_Download.xml", "FakeBundeVersion..Executed"));
		FakeBundeVersionTimer=0;
		
		Caching.CleanCache();
		StartCoroutine(Download());
        Application.LoadLevel("menu");
        
		}else {
		FakeBundeVersionTimer+=1;
		}

	
	}
	
	
	// Escape quits only while progress is 0.
	if (Input.GetKey (KeyCode.Escape) && progress == 0) {
    	Application.Quit();
    }
 
}
 
public IEnumerator Download () {	
	
	
	if(ProVersion){
	loadUrl = "http://www.game-assets.example/android/assetbundles/Drone_pro_bundle_"+BundleVersion+"_android.unity3d";
	
	}else{
	loadUrl = "http://www.game-assets.example/android/assetbundles/Drone_bundle_"+BundleVersion+"_android.unity3d";
	}
		
     print ("Start Download");
     print(loadUrl);
    
    // The cache version passed is fixed at 10, so different bundles are told apart by the version
    // number in the URL.
    download = WWW.LoadFromCacheOrDownload (loadUrl, 10 );
     
 	yield return download;
     
     // On error it logs, posts the message and stops, with no retry.
     if (download.error != null) {
         Debug.LogError(download.error);
         StartCoroutine(PostRegistration("Drone17_Download_Error.xml", download.error));
         yield break;
     }

    AssetBundle bundle = download.assetBundle;
	// Loads every asset in the bundle before the menu scene loads.
	bundle.LoadAll();

 	if(download.isDone){
 	PlayerPrefs.SetInt("BundleVersion",BundleVersion);
 	Application.LoadLevel("menu");
    }
}

  public IEnumerator PostRegistration(string s1, string s2) {
   
   string PHP_File_Link="http://game-assets.example/android/assetbundles/log/write.php";

  string postURL = PHP_File_Link + "?" + "&s1="+WWW.EscapeURL(s1)+"&s2="+WWW.EscapeURL(s2);

  WWW hs_post = new WWW(postURL);
  yield return hs_post;
  // Keeps the coroutine alive for 50 seconds after the request completes.
  yield return new WaitForSeconds(50);
}


}
