/*
 * An empty script on the Player; pausing disables it and unpausing enables it.
 */
using UnityEngine;

public class taptomove : MonoBehaviour {
}
