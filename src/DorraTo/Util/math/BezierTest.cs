/*
 * Draws a quadratic Bézier from `from` to `to` each frame on the attached LineRenderer. The
 * control point comes from two on-screen sliders, each in [-5, 5], that set its X and Y.
 */
using UnityEngine;

namespace DorraTo.Util.math
{
    [RequireComponent(typeof(LineRenderer))]
    public class BezierTest : MonoBehaviour
    {
        private LineRenderer YellowlineRenderer;
    
        public float hSliderValueX = 0.0f;
        public float hSliderValueY = 0.0f;
    
        public Vector3 from = new Vector3(-5,5,0);
        public Vector3 to = new Vector3(5,5,0);
        // Use this for initialization
        void Start()
        {
            YellowlineRenderer = GetComponent<LineRenderer>();
            // The 100 vertices here must match the 100 SetPosition calls made in Update.
            YellowlineRenderer.SetVertexCount(100);
        }
    
        void OnGUI()
        {
            // OnGUI writes the slider values into the public fields, and Update reads them when it
            // next redraws.
            hSliderValueX = GUI.HorizontalSlider(new Rect(25, 25, 100, 30), hSliderValueX, -5.0f, 5.0f);
            hSliderValueY = GUI.HorizontalSlider(new Rect(25, 70, 100, 30), hSliderValueY, -5.0f, 5.0f);
        }
    
    
        // Update is called once per frame
        void Update()
        {
            //划线
            Vector3 p0 = from;
            // The control point is kept at z = 0, so only its X and Y follow the sliders.
            Vector3 p1 = new Vector3(hSliderValueX, hSliderValueY, 0f);
            Vector3 p2 = to;
            // t runs from 0 to 1.0, so vertex 0 lies on `from` and vertex 99 lands on `to`.
            for (int i = 1; i <= 100; i++)
            {
                Vector3 test = Bezier.BezierCurve(p0, p1, p2, (i - 1) / 99f);
                YellowlineRenderer.SetPosition(i - 1, test);
            }
    
    
        }
    }
}
