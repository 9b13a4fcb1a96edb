/*
 * Gives MonoBehaviour subclasses, such as UIControll, cached access to their Transform and
 * GameObject. Each is read from Unity's property on first access and returned from a field
 * afterwards.
 */
using UnityEngine;

namespace brinenor.unity.extension
{
    /// <summary>
    /// Mono继承类
    /// </summary>
    public class BaseMonoBehaviour : MonoBehaviour
    {
        Transform mTransform;
        /// <summary>
        /// 获取物体的Transform对象
        /// </summary>
        /// <value>The cachedTransform.</value>
        public Transform cachedTransform
        {
            get{
                if( mTransform == null){
                    mTransform = transform;
                }	

                return mTransform;
            }
        }

        GameObject mGameObject;
        /// <summary>
        /// 获取物体
        /// </summary>
        /// <value>The cachedGameObject.</value>
        public GameObject cachedGameObject
        {
            get{
                if( mGameObject == null){
                    mGameObject = gameObject;
                }	
                
                return mGameObject;
            }
        }
    }
}
