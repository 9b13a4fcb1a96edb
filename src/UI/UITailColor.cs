/*
 * Holds a single public ColorState value, color, and no behavior.
 */
using brinenor.unity.extension;
using UnityEngine;

namespace UI
{
    public class UITailColor : BaseMonoBehaviour
    {

        public ColorState color;
    }
}
