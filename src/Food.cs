using UnityEngine;

/// <summary>
/// curCount is saved per array index by PlayerData.
/// </summary>
[System.Serializable]
public class Food
{
    public string name;
    public Sprite sprite;
    public int cost;
    public int hungerValue;
    public int curCount;
}
