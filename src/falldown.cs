/*
 * An empty script that the pause menu disables and enables again.
 */
using UnityEngine;

public class falldown : MonoBehaviour {
}
