using UnityEngine;

/// <summary>
/// The level generator on the GameManager object; GameManager's Awake turns it off. It has no members.
/// </summary>
public class LevelGenerator : MonoBehaviour{
}
