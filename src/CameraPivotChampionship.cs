using UnityEngine;

/// <summary>
/// Marks the point the main menu's championship view is seen from.
/// </summary>
public class CameraPivotChampionship : MonoBehaviour
{
}
