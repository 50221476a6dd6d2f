/*
 * Treats a renderer as visible when its bounds overlap, in x and y only, the rectangle an
 * orthographic camera shows. Touching edges count as visible.
 */
using UnityEngine;

public static class RendererExtensions
{
    public static bool IsVisibleFrom(this Renderer renderer, Camera camera)
    {
        Rect view = MApplication.ViewArea(camera);
        Bounds bounds = renderer.bounds;
        return bounds.max.x >= view.x && bounds.min.x <= view.x + view.width
            && bounds.max.y >= view.y && bounds.min.y <= view.y + view.height;
    }
}
