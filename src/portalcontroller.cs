using UnityEngine;

/// <summary>
/// The key count and the portal flags that the portals share.
/// </summary>
public class portalcontroller : MonoBehaviour {
    public static int keysCollected;
    public static bool p2on, p3on, p4on, p5on, p6on;
}
