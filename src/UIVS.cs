using UnityEngine;

/// <summary>
/// The versus banner of the drag HUD.
/// </summary>
public class UIVS : MonoBehaviour
{
}
