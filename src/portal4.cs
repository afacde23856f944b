/*
 * Same key-gated portal pattern, requiring exactly 4 shared keys and setting portalcontroller.p4on
 * on activation. Being inside the trigger enables the button, and clicking it starts a 2.5 s
 * coroutine that drives the two banner flags.
 */
using UnityEngine;
using System.Collections;

public class portal4 : MonoBehaviour {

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
        // This is read every frame because the count lives statically on portalcontroller and
        // changes elsewhere.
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
        // This fires for any collider leaving the trigger, so pressE can drop even while the
        // player remains inside.
        pressE = false;
    }


    IEnumerator activate()
    {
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

        if (keysCollected == 4 && !activated && pressE)
        {
            // At 1920x1080 the button sits at (640, 360) and measures 480x154, because the int
            // divisions truncate 1080/7 to 154.
            if (GUI.Button(new Rect(Screen.width / 3, Screen.height / 3, Screen.width / 4, Screen.height / 7), activatebtn, GUIStyle.none))
            {
                activated = true;
                // The shared count is zeroed, so keys spent on this portal cannot satisfy another
                // portal's exact-count check.
                portalcontroller.keysCollected = 0;
				portalcontroller.p4on = true;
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
