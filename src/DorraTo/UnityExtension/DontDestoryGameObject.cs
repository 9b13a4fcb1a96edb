/*
 * Keeps its GameObject alive across scene loads by marking it in Awake.
 */
using UnityEngine;

namespace DorraTo.UnityExtension
{
    /// <summary>
    /// 防止销毁
    /// </summary>
    public class DontDestoryGameObject : MonoBehaviour
    {
        void Awake ()
        {
            DontDestroyOnLoad (gameObject);
        }
    }
}
