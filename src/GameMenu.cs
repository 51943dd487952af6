/*
 * Empty IMenu implementation, so GameMenuController.Init can call Init on the game panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameMenu : MonoBehaviour, IMenu {
    public void Init() {
    }
}
