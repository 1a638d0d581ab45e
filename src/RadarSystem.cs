using UnityEngine;

/// <summary>
/// The Player's radar; Pause turns it off while the game is paused.
/// </summary>
public class RadarSystem : MonoBehaviour {
}
