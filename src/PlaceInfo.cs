/*
 * Holds the candidate Transforms for one city place type. It returns a random one, or the one
 * closest to a given point.
 */
using System;
using UnityEngine;

[Serializable]
public class PlaceInfo {
    public PlaceType type;
    public Transform[] positionTransforms;

    public Transform GetRandomPositionTransform() {
        // The integer Random.Range excludes its upper bound, so every entry can be chosen; an
        // empty array throws here.
        return positionTransforms[UnityEngine.Random.Range(0, positionTransforms.Length)];
    }

    /// <summary>
    /// Uses squared distances to avoid square roots.
    /// </summary>
    public Transform GetClosesdPositionTransform(Vector3 position) {
        float minDist = float.MaxValue;
        int id = -1;
        for (int i = 0; i < positionTransforms.Length; i++) {
            float dist = (positionTransforms[i].position - position).sqrMagnitude;
            // The strict comparison keeps the first of equally close entries. With no entries, id
            // stays -1 and the indexing throws.
            if (dist < minDist) {
                minDist = dist;
                id = i;
            }
        }
        return positionTransforms[id];
    }
}
