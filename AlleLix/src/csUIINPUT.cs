    using UnityEngine;

public class csUIINPUT : MonoBehaviour
{
    public GUISkin  MainSkin;

    string	tstr1= string.Empty;
    string  tstr2= string.Empty;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnGUI()
    {
           // The skin is assigned on every OnGUI call, before any GUI drawing in that call.
           GUI.skin = MainSkin;

    }
}
