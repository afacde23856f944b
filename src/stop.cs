/*
 * An empty script whose enabled state the pause menu switches off and on.
 */
using UnityEngine;

public class stop : MonoBehaviour {
}
