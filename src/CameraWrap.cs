/*
 * Empty component; RequireComponent makes Unity add a LevelSection alongside it.
 */
using UnityEngine;

[RequireComponent(typeof(LevelSection))]
public class CameraWrap : MonoBehaviour
{
}
