/*
 * Base popup whose close button, wired in Awake, hides the panel. StartShow resets alpha to 0,
 * activates poppupGO, then uses DOTween to raise alpha to 1 over poppupFadeTime.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Poppup : MonoBehaviour
{
    public CanvasGroup poppupCanvasGroup;
    public GameObject poppupGO;
    public Button hidePoppupButton;
    public float poppupFadeTime = 0.5f;

    public void Awake()
    {
        hidePoppupButton.onClick.AddListener(() =>
       {
           HidePoppup();
       });
        
    }

    public void HidePoppup()
    {
        poppupGO.SetActive(false);
        // Also clears isShowNow when a PoppupMenu, or a subclass of it, sits on the same
        // GameObject.
        if (GetComponent<PoppupMenu>())
        {
           GetComponent<PoppupMenu>().isShowNow = false;
        }
    }

    public void Show()
    {
        if(poppupGO.activeSelf)
            poppupGO.SetActive(false);
    }


    public void StartShow()
    {
        poppupCanvasGroup.alpha = 0;
        poppupGO.SetActive(true);
        DOTween.To(()=> poppupCanvasGroup.alpha, x=>poppupCanvasGroup.alpha = x, 1,poppupFadeTime);
    }
}
