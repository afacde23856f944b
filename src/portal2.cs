/*
 * Activates a portal using the key count kept statically on portalcontroller. While the player is
 * inside this object's trigger and that count is exactly 2, an activate button is drawn. Clicking
 * it spends the keys, sets portalcontroller.p2on and plays a timed two-banner message.
 */
using UnityEngine;
using System.Collections;

public class portal2 : MonoBehaviour {

    public int keysCollected;
    public bool pressE;
    public static bool p1on;
    public bool activated;
    public Texture activatebtn;
    public Texture portalactivated;
    public Texture findnextkey;

    public bool p1, p2;

    void Start()
    {
        pressE = false;
    }


    void Update()
    {
        // The count is copied every frame so that OnGUI compares against the current shared count
        // and not a value cached at start.
        keysCollected = portalcontroller.keysCollected;
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            pressE = true;
        }
    }

    void OnTriggerExit(Collider col)
    {
        // This clears for any collider that leaves, not only one tagged Player.
        pressE = false;
    }


    IEnumerator activate()
    {
        // From the click, nothing shows for 0.5 s, then portalactivated shows for 1 s, then
        // findnextkey for 1 s, then neither, 2.5 s in all.
        yield return new WaitForSeconds(.5f);
        p1 = true;
        p2 = false;
        yield return new WaitForSeconds(1);
        p1 = false;
        p2 = true;
        yield return new WaitForSeconds(1);
        p1 = false;
        p2 = false;
    }

    void OnGUI()
    {

        if (keysCollected == 2 && !activated && pressE)
        {
            if (GUI.Button(new Rect(Screen.width / 3, Screen.height / 3, Screen.width / 4, Screen.height / 7), activatebtn, GUIStyle.none))
            {
                activated = true;
                portalcontroller.keysCollected = 0;
				portalcontroller.p2on = true;
                StartCoroutine(activate());
            }
        }

        if (p1)
        {
            GUI.DrawTexture(new Rect(Screen.width / 3.8f, Screen.height / 3.5f, (Screen.width / 2), (Screen.height / 2)), portalactivated);
        }

        if (p2)
        {
            GUI.DrawTexture(new Rect(Screen.width / 3.8f, Screen.height / 3.5f, (Screen.width / 2), (Screen.height / 2)), findnextkey);
        }

    }

}
