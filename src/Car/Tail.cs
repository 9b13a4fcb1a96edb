/*
 * Draws a ribbon-shaped trail behind a target Transform as a procedural mesh. Start fills
 * resolution+1 pose samples with the target's position, right and up vectors, then builds the mesh
 * once through CreateMesh. While isDraw is set, each LateUpdate shifts the samples back one slot
 * and records the new pose at index 0. It then pulls samples together so neighbours sit at most
 * spread/resolution apart, and rewrites vertices, normals and UVs through UpdateMesh. draw, stop
 * and reset snap the trail onto the target, setPreShape recolors the material by shape, and
 * Invincible/InvincibleOff blink the material's _Alpha with a DOTween sequence.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

namespace Car{
public class TailInfo{
}
}

/// <summary>
/// Both components are required because CreateMesh assigns its mesh to the MeshFilter and
/// changePath recolors the MeshRenderer's material.
/// </summary>
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class Tail : MonoBehaviour
{
	/// <summary>
	/// Values 0 to 3 follow the order of trail_colors, one color per shape in changePath.
	/// </summary>
	public enum Shape
	{
		RECTANGLE = 0,
		TRIANGLE ,
		CIRCLE,
		STAR
	} 

    /// <summary>
    /// Vertex colors run from startColor at the head (sample 0) to endColor at the tail. They are
    /// written only in CreateMesh, so changing them after Start has no effect.
    /// </summary>
    public Color startColor = Color.green;
    public Color endColor = Color.red;
	public Transform target;
	public Vector3 offset;
	/// <summary>
	/// Segment count: the arrays hold resolution+1 samples and the mesh holds 2*(resolution+1)
	/// vertices. The arrays are sized in Start, so later changes have no effect.
	/// </summary>
	public int resolution = 300;
    /// <summary>
    /// Maximum trail length in world units, and also the length that one UV repeat covers.
    /// </summary>
    public float spread = 5f;
	/// <summary>
	/// Half the ribbon width: each edge sits width along the sample's right vector.
	/// </summary>
	public float width = 2.0f;
    public Vector3[] linePoints;
    private Vector3[] dirRight;
    private Vector3[] dirUp;
	private Vector3[] verticesArray;
	private Vector3[] normalsArray;
	private Vector2[] uvArray;
	private MeshFilter mf;
	private Mesh mesh;
    /// <summary>
    /// Running UV offset. It only ever decreases, which makes the texture scroll along the trail.
    /// </summary>
    private float sum_distance;

	/// <summary>
	/// While false, LateUpdate returns at once and the last mesh stays as it is.
	/// </summary>
	public bool isDraw = false;
	/// <summary>
	/// Sets the scroll speed: sum_distance falls by spread/move_time per second.
	/// </summary>
	public float move_time = 0.2f;
	Color[] trail_colors = new Color[4]{
		new Color (240f / 255f, 0f / 255f, 68f / 255f),//红色
		new Color (0f / 255f, 209f / 255f, 240f / 255f),//蓝色
		new Color (240f / 255f, 215f / 255f, 0f / 255f),//黄色
		new Color (160f / 255f, 0f / 255f, 240f / 255f)//紫色
	};
	/// <summary>
	/// At most one blink sequence is kept. Invincible kills the old one before it starts another.
	/// </summary>
	private Sequence invincible_trail_sequence;
	private Shape shape = Shape.RECTANGLE,preShape = Shape.RECTANGLE;
	private Material material = null;
	public Texture[] texture;

	/// <summary>
	/// Falls back to this object's own transform when target is unset or destroyed.
	/// </summary>
	Transform Target { get { return target ? target : transform; } }

	/// <summary>
	/// Start must run before LateUpdate, reset or UpdateMesh can work, because it allocates the
	/// sample arrays and the mesh.
	/// </summary>
	void Start ()
    {
		if (target == null) {
			target = transform;
		}
        linePoints = new Vector3[resolution + 1];
        dirRight = new Vector3[resolution + 1];
        dirUp = new Vector3[resolution + 1];
        for (int i = 0; i < linePoints.Length; i++) {
            linePoints[i] = Target.position;
            dirRight[i] = Target.right;
            dirUp[i] = Target.up;
        }
        CreateMesh(linePoints, dirRight, dirUp);

		// The material is fetched here or lazily in changePath. Invincible and InvincibleOff need
		// it to be set already.
		if (material == null) {
			material = GetComponent<MeshRenderer> ().material;
		}
	}

	void Update ()
    {
	}
	
	void LateUpdate ()
    {
        if (!isDraw) return;
        // Walking from the end copies each older sample before it is overwritten. The oldest
        // sample drops off.
        for (int i = linePoints.Length - 1; i > 0; i--) {
            linePoints[i] = linePoints[i - 1];
            dirRight[i] = dirRight[i - 1];
            dirUp[i] = dirUp[i - 1];
        }
        linePoints[0] = Target.position;
        dirRight[0] = Target.right;
        dirUp[0] = Target.up;

        // Caps each gap at spread/resolution, so the whole trail is at most spread long. Running
        // forward lets each moved sample anchor the next one.
        for (int i = 1; i < linePoints.Length; i++) {
            if (Mathf.Abs(Vector3.Distance(linePoints[i - 1], linePoints[i])) > spread / resolution) {
                // This fraction lands the sample exactly spread/resolution from its predecessor.
                // With spread 5 and resolution 300 the cap is about 0.0167, so a gap of 0.05 gives
                // lerp 1/3. The right and up vectors are blended by the same fraction.
                float lerp = (spread / resolution) / Mathf.Abs(Vector3.Distance(linePoints[i - 1], linePoints[i]));
                linePoints[i] = Vector3.Lerp(linePoints[i - 1], linePoints[i], lerp);
                dirRight[i] = Vector3.Lerp(dirRight[i - 1], dirRight[i], lerp);
                dirUp[i] = Vector3.Lerp(dirUp[i - 1], dirUp[i], lerp);
            }
        }

        UpdateMesh(linePoints, dirRight, dirUp);
	}

	Transform GetTarget()
	{
		if (Target != null) {
			return Target;
		} else {
			return transform;
		}
	}

	public void setTarget(Transform Target)
	{
		this.target = Target;
	}

    /// <summary>
    /// 创建Mesh
    /// </summary>
    /// <param name="linePoints">线段表示点</param>
    /// <param name="dirRight">线段右向量</param>
    /// <param name="dirUp">线段高度</param>
    private void CreateMesh(Vector3[] linePoints, Vector3[] dirRight, Vector3[] dirUp)
    {
		mf = GetComponent<MeshFilter> ();
        mesh = new Mesh();
        mf.mesh = mesh;
		// Two vertices per sample: the left edge at the even index, the right edge at the odd
		// index. UpdateMesh writes into these same arrays.
		verticesArray = new Vector3[linePoints.Length * 2];
		normalsArray = new Vector3[linePoints.Length * 2];
		uvArray = new Vector2[linePoints.Length * 2];
        List<int> triangles = new List<int>();
        List<Color> colors = new List<Color>();
        for (int i = 0; i < linePoints.Length; i++) {
            Vector3 scale = dirRight[i] * width;
            verticesArray[i * 2] = linePoints[i] - scale ;
			normalsArray[i * 2] = dirUp[i];
            // Fraction i/(samples-1): with resolution 300, sample 150 gets the color halfway
            // between startColor and endColor.
            Color color = Color.Lerp(startColor, endColor, i * 1f / (linePoints.Length - 1));
            verticesArray[i * 2 + 1] = linePoints[i] + scale;
			normalsArray[i * 2 + 1] = dirUp[i];
            colors.Add(color);
            colors.Add(color);
        }
		// One quad per pair of neighbouring samples, split into triangles (i, i+1, i+3) and (i,
		// i+3, i+2). With 602 vertices the last quad starts at 598, which gives 300 quads. The
		// index list is never rebuilt, so the vertex count must stay fixed.
		for (int i = 0; i < verticesArray.Length && i + 3 < verticesArray.Length; i += 2) {
            //triangle 0
            triangles.Add(i);
            triangles.Add(i + 1);
            triangles.Add(i + 3);

            //triangle 1
            triangles.Add(i);
            triangles.Add(i + 3);
            triangles.Add(i + 2);
        }
		// The first UpdateMesh call overwrites these UVs, with U along the trail and V across it.
		for (int i = 0; i < verticesArray.Length; i+=2) {
			uvArray[i] = new Vector2(0, 1);
			uvArray[i + 1] = new Vector2(1, 1);
		}
		mesh.vertices = verticesArray;
		mesh.normals = normalsArray;
		mesh.uv = uvArray;
		mesh.colors = colors.ToArray();
		mesh.triangles = triangles.ToArray();
        mesh.RecalculateBounds();
        // Marks the mesh as frequently updated, since UpdateMesh rewrites it every frame while
        // drawing.
        mesh.MarkDynamic();
    }

    /// <summary>
    /// 更新Mesh
    /// </summary>
    /// <param name="lineSegmentPositions">线段表示点</param>
    /// <param name="lineSegmentRights">线段右向量</param>
    /// <param name="lineSegmentUps">线段高度</param>
    private void UpdateMesh(Vector3[] lineSegmentPositions, Vector3[] lineSegmentRights, Vector3[] lineSegmentUps)
    {
        float size = 0f;
        // With spread 5 and move_time 0.2 this subtracts 25 units per second, which shifts U by 5
        // per second after dividing by spread.
        sum_distance -= Time.deltaTime * spread / move_time;
        float current_uv = size + sum_distance;
		for (int i = 0; i < lineSegmentPositions.Length; i++) {
            Vector3 scale = lineSegmentRights[i] * width;
			verticesArray[i * 2] = lineSegmentPositions[i] - scale ;
			normalsArray[i * 2] = lineSegmentUps[i];
			verticesArray[i * 2 + 1] = lineSegmentPositions[i] + scale;
			normalsArray[i * 2 + 1] = lineSegmentUps[i];
            // U grows with the distance walked from the head, so one texture repeat spans spread
            // world units however the samples are spaced.
            current_uv += i > 0 ? Vector3.Distance(lineSegmentPositions[i], lineSegmentPositions[i - 1]) : 0;
			uvArray[i * 2] = new Vector2(current_uv / spread, 0);
			uvArray[i * 2 + 1] = new Vector2(current_uv / spread, 1);
		}
		// Triangles and colors are left as CreateMesh set them; only positions, normals and UVs
		// change.
		mesh.vertices = verticesArray;
		mesh.normals = normalsArray;
		mesh.uv = uvArray;
        mesh.RecalculateBounds();
    }

    /// <summary>
    /// 重置
    /// </summary>
	public void reset(){
        // Skips inactive objects and a trail whose Start has not run yet: Start builds the mesh
        // with every sample at the target already.
        if (!gameObject.activeSelf || mesh == null) return;
        // Collapses every sample onto the target, so the ribbon has zero length and no stale trail
        // shows.
        for (int i = 0; i < linePoints.Length; i++) {
			linePoints[i] = Target.position;
			dirRight[i] = Target.right;
			dirUp[i] = Target.up;
		}
		UpdateMesh (linePoints, dirRight, dirUp);
	}

    /// <summary>
    /// 开始绘制
    /// </summary>
	public void draw(){
		// Snapping before isDraw is set keeps the first LateUpdate from stretching a ribbon from
		// wherever the trail was left.
		reset ();
		if (shape != preShape) {
			changePath ();
		}
		isDraw = true;
	}


    /// <summary>
    /// 停止绘制
    /// </summary>
    public void stop() {
		// The mesh is collapsed before drawing stops, so no leftover trail stays visible.
		reset ();
		isDraw = false;
	}

    /// <summary>
    /// 设置即将改变的状态
    /// </summary>
    /// <param name="shape"></param>
    public void setPreShape(Shape shape){
		// Applies the shape at once: changePath copies preShape into shape and recolors the
		// material.
		preShape = shape;
		changePath ();
	}

	private void changePath() {
		// Renderer.material gives this renderer its own material instance, so recoloring leaves
		// other users of the asset unchanged.
		if (material == null) {
			material = GetComponent<MeshRenderer> ().material;
		}
		shape = preShape;

		switch (shape) 
		{
		case Shape.RECTANGLE:
			material.color = trail_colors [0];
			break;
		case Shape.TRIANGLE:
			material.color = trail_colors [1];
			break;
		case Shape.CIRCLE:
			material.color = trail_colors [2];
			break;
		case Shape.STAR:
			material.color = trail_colors [3];
			break;
		}
	}

	public void Invincible()
	{
		// Killing the running sequence first keeps two loops from fighting over _Alpha.
		if (invincible_trail_sequence != null) {
			invincible_trail_sequence.Kill ();
			invincible_trail_sequence = null;
		}
		invincible_trail_sequence = DOTween.Sequence ();
		// Fades _Alpha to 0 over 0.25 s and back to 1 over 0.25 s, a 0.5 s blink that SetLoops(-1)
		// repeats without end.
		invincible_trail_sequence.Append (material.DOFloat (0f, "_Alpha", 0.25f)).Append (material.DOFloat (1f, "_Alpha", 0.25f)).SetLoops (-1);
	}

	/// <summary>
	/// Stopping puts _Alpha back to 1, wherever the blink was.
	/// </summary>
	public void InvincibleOff()
	{
		// Returns early when no blink is running, leaving _Alpha untouched.
		if (invincible_trail_sequence == null)
			return;
		invincible_trail_sequence.Kill ();
		invincible_trail_sequence = null;
		material.SetFloat ("_Alpha", 1f);
	}

	public void UpdateTexture()
	{
	}
}
