/*
 * Damps a Rigidbody each physics step by scaling its linear and angular velocity by (1 -
 * Friction). A Friction of 0 has no effect and a Friction of 1 stops it dead.
 */
using UnityEngine;
namespace brinenor.extension.rope
{
    public class FrictionJoint3D : MonoBehaviour
    {
        [Range(0, 1)]
        public float Friction;
    
        // 摩擦系数
        protected Rigidbody Rigidbody;                                                                                                          //  获取附加对象的主体
    
        // 即Rigidbody
    
        
        void Awake()
        {
            // GetComponent returns null when the object has no Rigidbody, and FixedUpdate then
            // fails on first use.
            Rigidbody = GetComponent<Rigidbody>();                                                              //  获取本对象的Rigidbody组件
        }
    
        void FixedUpdate()
        {
            // The decay is per fixed step, so its rate depends on the fixed timestep; e.g.
            // Friction 0.1 leaves 0.9^10 ≈ 0.35 of the speed after 10 steps.
            Rigidbody.velocity = Rigidbody.velocity * (1 - Friction);                                           // 控制速度矢量的大小
            Rigidbody.angularVelocity = Rigidbody.angularVelocity * (1 - Friction);                             // 控制角速度矢量的大小
        }
    }
}
