// The "tweens" scene (the DOTween samples Basics and Sequences) as the editor would save it, built in code.
using System.Globalization;
using UnityEngine;
using static SceneKit;

public static class TweensScene
{
    public static void Build()
    {
        Host.Printers["tweens"] = Screen;
        var camera = Go<Camera>("MainCamera", null, new Vector3(0, 0, -10));
        camera.tag = "MainCamera";

        var basics = Go<Basics>("Basics");
        basics.cubeA = Go("CubeA", null, new Vector3(-3, 0, 0)).transform;
        basics.cubeB = Go("CubeB", null, new Vector3(-1, 0, 0)).transform;
        basics.cubeA.gameObject.AddComponent<MeshRenderer>();
        basics.cubeB.gameObject.AddComponent<MeshRenderer>();

        var sequences = Go<Sequences>("Sequences");
        sequences.target = Go("Target", null, new Vector3(2, 0, 0)).transform;
        sequences.target.gameObject.AddComponent<MeshRenderer>();
    }

    /// <summary>Where the cubes and the target are, the target's turn and height scale.</summary>
    static string Screen()
    {
        var basics = Object.FindObjectOfType<Basics>();
        var sequences = Object.FindObjectOfType<Sequences>();
        if (basics == null || sequences == null)
            return "";
        var t = sequences.target;
        return "CubeA " + Vec(basics.cubeA.position) + " | CubeB " + Vec(basics.cubeB.position) + "\n" +
               "Target " + Vec(t.position) + " turned " + Num(t.eulerAngles.y) + " scale y " + Num(t.localScale.y) + "\n";
    }

    static string Vec(Vector3 v)
    {
        return "(" + Num(v.x) + ", " + Num(v.y) + ", " + Num(v.z) + ")";
    }

    static string Num(float f)
    {
        return f.ToString("0.00", CultureInfo.InvariantCulture);
    }
}
