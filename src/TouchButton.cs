/*
 * Keeps a 2D circle collider on the spot that this object's screen position maps to in the world,
 * and moves an optional child mesh there as a visible marker.
 */
using UnityEngine;

public class TouchButton : MyMono
{
    private GameObject debugCube;

    public float radius = 0.7f;

    private Vector3 lastPost = Vector3.zero;

    private CircleCollider2D buttonCollider;

    private void Start()
    {
        MeshRenderer meshRenderer = base.gameObject.GetComponentInChildren<MeshRenderer>();
        if (meshRenderer != null)
        {
            debugCube = meshRenderer.gameObject;
        }

        buttonCollider = base.gameObject.AddComponent<CircleCollider2D>();
    }

    private void FixedUpdate()
    {
        // Work is done only when the transform has moved since the last physics step.
        if (lastPost != base.transform.position)
        {
            lastPost = base.transform.position;
            // Converts at depth 5, then subtracts the transform's own x and y so the point becomes
            // the collider's offset from the object.
            Vector3 position = screenToWorld(lastPost, 5f);
            position.y -= lastPost.y;
            position.x -= lastPost.x;
            buttonCollider.center = position;
            buttonCollider.radius = radius;

            if (debugCube != null)
            {
                debugCube.transform.position = screenToWorld(lastPost, 5f);
            }
        }
    }
}
