using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Exp bar and level of the HUD; lvlRoot is the level button, locked while a wash runs.
/// </summary>
public class ExpPanel : MonoBehaviour
{
    public Image fillImage;
    public Text levelText;
    public Button lvlRoot;

    public void SetFillPercent(float value)
    {
        fillImage.fillAmount = value;
    }

    public void SetLevelText(int level)
    {
        levelText.text = level.ToString();
    }
}
