/*
 * Samples linear, quadratic and cubic Bézier curves at a parameter t, and builds random curved
 * paths between two points. GenBezierPath picks one random control point with
 * GetRandomControllPoint and samples the quadratic curve through it into an array whose first and
 * last entries are the exact endpoints. None of the curve methods clamp t, so a t outside 0 to 1
 * extrapolates past the end points.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace DorraTo.Util.math
{ //贝塞尔曲线
    [System.Serializable]
    public class Bezier
    { //线性贝塞尔
        public static Vector3 BezierCurve(Vector3 P0, Vector3 P1, float t)
        {
            Vector3 B = Vector3.zero;
            float cur0 = (1 - t);
            // Weights (1-t) and t always sum to 1, so t=0 gives P0 and t=1 gives P1.
            B = cur0 * P0 + P1 * t;
            return B;
        }
    
        //二阶贝塞尔
        public static Vector3 BezierCurve(Vector3 P0, Vector3 P1, Vector3 P2, float t)
        {
            Vector3 B = Vector3.zero;
            // The three weights are (1-t)², 2t(1-t) and t², which sum to 1; at t=0.5 they are
            // 0.25, 0.5 and 0.25, so the midpoint leans toward P1 but does not reach it.
            float cur0 = (1 - t) * (1 - t);
            float cur1 = t * (1 - t);
            float cur2 = t * t;
            B = P0 * cur0 + 2 * cur1 * P1 + cur2 * P2;
            return B;
        }
    
        //三阶贝塞尔
        public static Vector3 BezierCurve(Vector3 P0, Vector3 P1, Vector3 P2, Vector3 P3, float t)
        {
            Vector3 B = Vector3.zero;
            // Cubic weights (1-t)³, 3(1-t)²t, 3t²(1-t) and t³; the factor 3 for the inner terms is
            // applied in the next line.
            float cur0 = (1 - t) * (1 - t) * (1 - t);
            float cur1 = (1 - t) * (1 - t) * t;
            float cur2 = t * t * (1 - t);
            float cur3 = t * t * t;
            B = P0 * cur0 + 3 * cur1 * P1 + 3 * cur2 * P2 + P3 * cur3;
            return B;
        }
    
        // 获取合适的控制点
        public static Vector3 GetRandomControllPoint(Vector3 from, Vector3 to,float randomOffset =50)
        {            
            // The offset is built along +X, with x = half the distance ± randomOffset and y up to
            // ± the full distance, then rotated so +X points from `from` to `to`; e.g. from
            // (0,0,0) to (10,0,0) gives dis 5, x in [-45,55] and y in [-10,10].
            float dis = Vector3.Distance(from, to)/2;
            Vector3 veryRandomVerticalOffset = new Vector3(dis+Random.Range(-randomOffset, randomOffset), Random.Range(-dis * 2, dis * 2),
                0); var cpt = from + Quaternion.FromToRotation(Vector3.right, (to-from).normalized) * veryRandomVerticalOffset;
            // The control point is forced onto z = 0 whatever the z of `from` and `to`.
            cpt.z = 0;
            return cpt;
        }
    
        // 产成随机路径
        public static Vector3[] GenBezierPath(Vector3 from, Vector3 to, float randomOffset = 50, int size = 100)
        {
            // All samples share this single control point, so the whole path is one quadratic
            // curve.
            var cpt = GetRandomControllPoint(from, to,randomOffset);
            var res=new Vector3[size];
            // Both endpoints are written directly rather than evaluated, so they match `from` and
            // `to` exactly; e.g. with size 100, i=1 gives t=1/99.
            res[0] = from;
            // Needs size of at least 2 to keep both ends. Inner samples use t = i/(size-1), so
            // the points are evenly spaced in t from 0 to 1.
            for (int i = 1; i < size-1; i++)
            {
                var t = i * 1.0f / (size-1);
                res[i] = BezierCurve(from, cpt, to, t);
            }
            res[size-1] = to;
            return res;
        }
    }
}
