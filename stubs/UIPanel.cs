// Stand-in for NGUI's UIPanel: only its object is shown and hidden here.
using UnityEngine;

public class UIPanel : MonoBehaviour {
}
