using UnityEngine;

public class MApplication : MonoBehaviour
{
    public static MApplication instance;

    public bool pause;

    /// <summary>
    /// The part of the world that the main camera shows.
    /// </summary>
    public Rect worldViewArea { get { return ViewArea(Camera.main); } }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// An orthographic camera shows 2 * orthographicSize in height and aspect times that in width,
    /// centred on its position.
    /// </summary>
    public static Rect ViewArea(Camera camera)
    {
        float height = camera.orthographicSize * 2;
        float width = height * camera.aspect;
        Vector3 center = camera.transform.position;
        return new Rect(center.x - width / 2, center.y - height / 2, width, height);
    }
}
