using UnityEngine;

/// <summary>
/// One kitty; isActive is saved per list index by PlayerData.
/// </summary>
[System.Serializable]
public class AllyData
{
    public GameObject allyGO;
    public bool isActive;
}
