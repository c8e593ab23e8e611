using UnityEngine;

/// <summary>
/// The fish net's popup frame.
/// </summary>
public class UI_FishPopupFrame : MonoBehaviour {
}
