/*
 * Names the GameObject that a courtship stage switches on.
 */
using UnityEngine;

public class CourtshipStage: MonoBehaviour
{
    public GameObject intractableObject;
}
