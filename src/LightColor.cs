using UnityEngine;

/// <summary>
/// Scene light of the game; GameController only holds it.
/// </summary>
public class LightColor : MonoBehaviour {
}
