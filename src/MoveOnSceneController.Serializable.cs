/*
 * Serializable pairing of a scene type with the GameObjects enabled for that scene.
 */
using System;
using UnityEngine;

[Serializable]
public class SceneInfo
{
    public SceneType type;
    public GameObject[] activateAtStartGOs;
}
