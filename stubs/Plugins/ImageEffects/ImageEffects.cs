// Stand-in for the engine's standard image effects (camera blur filters): plain components that the game
// switches on and off; nothing is drawn here.
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
}

public class BlurSimple : MonoBehaviour
{
}
