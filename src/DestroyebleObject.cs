/*
 * Removes a hit object from the scene. GetHit plays a sound, raises
 * QuestController.OnObjectDestroy and asks CubeManager for cubes sized from the object's box
 * collider or mesh bounds. It then destroys the GameObject.
 */
using UnityEngine;

public class DestroyebleObject : MonoBehaviour, ICanHited {
    private BoxCollider boxCollider;
    private Transform transform;

    private void Awake() {
        boxCollider = GetComponentInChildren<BoxCollider>();
        // GetComponentInChildren searches this object first, so this resolves to its own
        // Transform.
        transform = GetComponentInChildren<Transform>();
    }

    public void GetHit() {
        AudioManager.instance.PlayObjectHitSound();
        Destroy();
    }

    private void Destroy() {
        if (GameController.instance.questController.OnObjectDestroy != null) {
            GameController.instance.questController.OnObjectDestroy();
        }
        Vector3 boxSize;
        if (boxCollider) {
            boxSize = boxCollider.size;
        } else if (GetComponentInChildren<MeshRenderer>()) {
            // This branch reads the size from the first child MeshFilter's shared mesh, once a
            // child MeshRenderer is found.
            boxSize = GetComponentInChildren<MeshFilter>().sharedMesh.bounds.size;
        } else {
            boxSize = Vector3.one;
        }
        // Each axis is raised to at least 1 and then truncated to an int, so a 0.4 x 2.7 x 1 box
        // becomes 1 x 2 x 1 cubes.
        boxSize.x = CheckOne(boxSize.x);
        boxSize.y = CheckOne(boxSize.y);
        boxSize.z = CheckOne(boxSize.z);
        CubeManager.Instance.CreateCubeInom(transform, (int)boxSize.x, (int)boxSize.y, (int)boxSize.z, Vector3.zero);
        Destroy(gameObject);
    }

    private float CheckOne(float i) {
        if (i < 1) {
            i = 1;
        }
        return i;
    }
}
