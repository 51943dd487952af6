/*
 * Menu popup whose Show deactivates the panel and then fades it back in; its new members run only
 * through a PoppupMenu-typed reference.
 */
using UnityEngine;

public class PoppupMenu : Poppup
{
    public bool isShowNow;
    public new void Awake()
    {
        base.Awake();
    }


    public new void HidePoppup()
    {
        base.HidePoppup();
    }

    public new void Show()  
    {
        base.Show();
        StartShow();
    }
}
