using UnityEngine;

/// <summary>
/// The level screenshot shown in the single-event view.
/// </summary>
public class LevelDisplay : MonoBehaviour
{
}
