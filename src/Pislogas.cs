using UnityEngine;

/// <summary>
/// The ball sprite's blink component.
/// </summary>
public class Pislogas : MonoBehaviour {
}
