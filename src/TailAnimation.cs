using UnityEngine;

/// <summary>
/// Scrolls the textures of the trails laid out by TailSkinManager while enabled; disabled, the
/// trails hold still.
/// </summary>
public class TailAnimation : MonoBehaviour
{
    public float scrollSpeed = -1.5f;

    float offset;

    void Update()
    {
        offset += scrollSpeed * Time.deltaTime;
        LineRenderer[] lines = GetComponent<TailSkinManager>().tailsTran.GetComponentsInChildren<LineRenderer>();
        for (int i = 0; i < lines.Length; i++)
        {
            lines[i].sharedMaterial.mainTextureOffset = new Vector2(offset, 0);
        }
    }
}
