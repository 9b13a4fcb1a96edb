// Stand-in for the MotionBlur image effect (Unity's standard image effects): nothing is drawn;
// the component is only turned on and off.
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
}
