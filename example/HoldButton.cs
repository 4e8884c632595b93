using System;
using UnityEngine;

/// <summary>
/// A button that acts while it is held: the press and release that the scene's event triggers
/// send. The host's press and release commands call them.
/// </summary>
public class HoldButton : MonoBehaviour
{
    public Action onPress;
    public Action onRelease;
}
