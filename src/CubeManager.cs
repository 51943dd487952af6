using UnityEngine;

/// <summary>
/// Breaks objects into blocks of cubes; DestroyebleObject calls it when hit.
/// </summary>
public class CubeManager : MonoBehaviour {

    public static CubeManager Instance;

    public GameObject cubePrefab;

    private void Awake() {
        Instance = this;
    }

    /// <summary>
    /// Instantiates an x by y by z block of cubes, one unit apart along the world axes, from t's
    /// position plus offset.
    /// </summary>
    public void CreateCubeInom(Transform t, int x, int y, int z, Vector3 offset) {
        Vector3 corner = t.position + offset;
        for (int i = 0; i < x; i++) {
            for (int j = 0; j < y; j++) {
                for (int k = 0; k < z; k++) {
                    Instantiate(cubePrefab, corner + new Vector3(i, j, k), Quaternion.identity);
                }
            }
        }
    }
}
