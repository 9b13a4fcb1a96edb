using UnityEngine;

/// <summary>
/// Sways a moving ball across the road: it starts towards the left or the right at speed units a
/// second and turns back at each road edge.
/// </summary>
public class MoveAnimation : MonoBehaviour
{
    bool isPlaying;
    float dir;
    float speed;
    float halfWidth;

    public void Play(bool isLeft, float speed, float roadWidth)
    {
        isPlaying = true;
        dir = isLeft ? -1f : 1f;
        this.speed = speed;
        halfWidth = roadWidth / 2f;
    }

    public void Stop()
    {
        isPlaying = false;
    }

    void Update()
    {
        if (!isPlaying)
        {
            return;
        }
        Vector3 pos = transform.localPosition;
        pos.x += dir * speed * Time.deltaTime;
        if (Mathf.Abs(pos.x) >= halfWidth)
        {
            pos.x = Mathf.Clamp(pos.x, -halfWidth, halfWidth);
            dir = -dir;
        }
        transform.localPosition = pos;
    }
}
