// Stand-ins for Unity's Standard Assets MouseLook, CharacterMotor and FPSInputController: only
// their enabled flag is used here.
using UnityEngine;

public class MouseLook : MonoBehaviour {
}

public class CharacterMotor : MonoBehaviour {
}

public class FPSInputController : MonoBehaviour {
}
