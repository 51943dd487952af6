using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the creature's name.
/// </summary>
public class NamePanel : MonoBehaviour
{
    public Text nameText;

    public void SetName(string name)
    {
        nameText.text = name;
    }
}
