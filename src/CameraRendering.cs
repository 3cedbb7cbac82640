/*
 * Extension method that tests whether a renderer's world bounds intersect a camera's view frustum.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public static class CameraRendering
{
    public static bool IsVisibleFrom(this Renderer renderer, Camera camera)
    {
        Plane[] planes = GeometryUtility.CalculateFrustumPlanes(camera);
        return GeometryUtility.TestPlanesAABB(planes, renderer.bounds);
    }
}
