/*
 * Holds the static flag p_1, which portal3 clears at Start and sets on activation.
 */
using UnityEngine;

public class pn1 : MonoBehaviour {
    public static bool p_1;
}
