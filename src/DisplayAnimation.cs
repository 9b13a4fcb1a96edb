using UnityEngine;

/// <summary>
/// Turns a showcase object slowly about its up axis; the skin preview removes it to hold the road
/// still.
/// </summary>
public class DisplayAnimation : MonoBehaviour
{
    public float speed = 30f;

    void Update()
    {
        transform.Rotate(0, speed * Time.deltaTime, 0);
    }
}
