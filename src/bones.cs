/*
 * Holds the static flag b1, shared by all scripts, with no instance state.
 */
using UnityEngine;

public class bones : MonoBehaviour {
    public static bool b1;
}
