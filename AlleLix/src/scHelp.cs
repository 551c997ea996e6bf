/*
 * Draws a full-screen backdrop and a title-styled button that returns to the Main scene.
 */
using UnityEngine;

public class scHelp : MonoBehaviour {
	
	public GUISkin guiSkin;
	public Texture2D backdrop;
	
	void Start () 
	{
		
	}
	
	void OnGUI () 
	{		
		GUI.skin = guiSkin;
		
    	GUIStyle bgStyle = new GUIStyle();
        bgStyle.normal.background = backdrop;
        
        // An empty label with a background-only style fills the whole screen with the backdrop
        // image.
        GUI.Label(new Rect(0, 0, Screen.width, Screen.height), string.Empty, bgStyle);   
		
		//title	
		if (GUI.Button (new Rect (Screen.width/2-100, Screen.height-(Screen.height*.15f), 200, 70), string.Empty, "mainMenuTitle")) 
		{
			Application.LoadLevel("Main");           
		}			
		//--------------------	
		
	}
}
