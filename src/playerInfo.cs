/*
 * Loads the static bone and meat counts from PlayerPrefs at scene start, then writes them back and
 * saves every frame.
 */
using UnityEngine;


public class playerInfo : MonoBehaviour {
	public static int bonesCollected;
	public static int meatCollected;
	
	void Start(){
		bonesCollected = PlayerPrefs.GetInt ("bones");
		meatCollected = PlayerPrefs.GetInt ("meat");
	}
	
	// Update is called once per frame
	void Update () {
		PlayerPrefs.SetInt ("bones", bonesCollected);
		PlayerPrefs.SetInt ("meat", meatCollected);
		PlayerPrefs.Save ();
	}
}
