// A plain stand-in for the Unity engine's physics and camera: rays meet box colliders, which stand
// axis-aligned at their object's position.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public struct Ray
{
    public Vector3 origin, direction;

    public Ray(Vector3 origin, Vector3 direction) => (this.origin, this.direction) = (origin, direction);
}

public struct RaycastHit
{
    public Vector3 point;
    public float distance;
    public Collider collider;
}

public struct LayerMask
{
    public int value;
}

public abstract class Collider : Component
{
    public bool enabled = true;

    protected Collider() => Physics.colliders.Add(this);

    public abstract bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance);
}

public class BoxCollider : Collider
{
    public Vector3 size = new Vector3(1, 1, 1);

    public override bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
    {
        hitInfo = default;
        var middle = transform.position;
        // near starts at 0, so a ray from inside the box hits at 0; Unity's Physics.Raycast misses
        // such colliders.
        float near = 0, far = maxDistance;
        for (int i = 0; i < 3; i++)
        {
            float toLow = (middle[i] - size[i] / 2 - ray.origin[i]) / ray.direction[i];
            float toHigh = (middle[i] + size[i] / 2 - ray.origin[i]) / ray.direction[i];
            near = Math.Max(near, Math.Min(toLow, toHigh));
            far = Math.Min(far, Math.Max(toLow, toHigh));
        }
        if (near <= far)
        {
            hitInfo = new RaycastHit { point = ray.origin + ray.direction * near, distance = near, collider = this };
        }
        return hitInfo.collider != null;
    }
}

public static class Physics
{
    // Every collider made; the host clears it when it builds a new scene.
    public static List<Collider> colliders = new List<Collider>();

    public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
    {
        hitInfo = default;
        foreach (var collider in colliders)
        {
            if (collider.enabled && collider.gameObject.activeSelf && (layerMask & 1 << collider.gameObject.layer) != 0
                && collider.Raycast(ray, out var hit, maxDistance) && (hitInfo.collider == null || hit.distance < hitInfo.distance))
            {
                hitInfo = hit;
            }
        }
        return hitInfo.collider != null;
    }
}

// The plainest camera: orthographic, one world unit a screen unit, the screen's (0, 0) at the camera,
// looking along its forward.
public class Camera : Behaviour
{
    public static Camera main;

    public Ray ScreenPointToRay(Vector3 position) =>
        new Ray(transform.position + transform.rotation * new Vector3(position.x, position.y, 0), transform.forward);
}
