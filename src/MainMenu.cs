/*
 * Main menu screen; its IMenu setup does nothing.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour, IMenu {

    public void Init()
    {
       
    }
 
}
