/*
 * Exposes a sprite's world position, local scale and colour alpha as single floats, and its drawn
 * size through the renderer bounds. The SpriteRenderer is looked up in Awake, so alpha, width and
 * height need that component on the object.
 */
using UnityEngine;

/// <summary>
/// Position, scale and alpha of a sprite, and its size as drawn.
/// </summary>
public class MSprite : MonoBehaviour
{
    SpriteRenderer spriteRendererLink;

    void Awake()
    {
        spriteRendererLink = GetComponent<SpriteRenderer>();
    }

    public float x
    {
        get { return transform.position.x; }
        // Vector3 is a struct, so the setters build a whole new vector; changing one field of the
        // returned copy would not move the object.
        set { transform.position = new Vector3(value, transform.position.y, transform.position.z); }
    }

    public float y
    {
        get { return transform.position.y; }
        set { transform.position = new Vector3(transform.position.x, value, transform.position.z); }
    }

    public float scaleX
    {
        get { return transform.localScale.x; }
        set { transform.localScale = new Vector3(value, transform.localScale.y, transform.localScale.z); }
    }

    public float scaleY
    {
        get { return transform.localScale.y; }
        set { transform.localScale = new Vector3(transform.localScale.x, value, transform.localScale.z); }
    }

    public float alpha
    {
        get { return spriteRendererLink.color.a; }
        // Only alpha changes; red, green and blue are carried over.
        set { spriteRendererLink.color = new Color(spriteRendererLink.color.r, spriteRendererLink.color.g, spriteRendererLink.color.b, value); }
    }

    /// <summary>
    /// Bounds are in world units, so these include the object's scale.
    /// </summary>
    public float width { get { return spriteRendererLink.bounds.size.x; } }
    public float height { get { return spriteRendererLink.bounds.size.y; } }
}
