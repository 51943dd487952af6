/*
 * Timed message popup. Show sets the text and duration, fades in, and restarts a coroutine that
 * hides the popup after messageShowTime seconds, while the close button hides it early.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PoppupMessage : Poppup
{
    public Text messageText;
    public float standerdMessageShowTime = 3;
    private float messageShowTime;
    private Coroutine hideMessageCoroutine;
    // Use this for initialization
    void Awake()
    {
        poppupGO.SetActive(false);
        // This Awake hides the base one, so the base close listener is never added; clearing and
        // re-adding routes the click through HideMessage.
        hidePoppupButton.onClick.RemoveAllListeners();
        hidePoppupButton.onClick.AddListener(()=>
        {
            OnHideMessageButtonClick();
        });
    }

    public void Show( string s, float messageShowTime)
    {
        // Calls the inherited Poppup.Show, which deactivates the panel before StartShow turns it
        // back on.
        Show();
        messageText.text = s;
        // Must be set before StartShow, because StartCoroutine runs the coroutine's first step at
        // once and builds its WaitForSeconds from this value.
        this.messageShowTime = messageShowTime;
        StartShow();
    }

    public void Show(string s)
    {
        Show();
        messageText.text = s;
        messageShowTime = standerdMessageShowTime;
        StartShow();
    }

    private void StartShow()
    {
        base.StartShow();
        // Stopping the earlier timer gives a new message its full time: with the 3 s default, a
        // second message shown at 2 s stays until 5 s.
        if (hideMessageCoroutine != null)
            StopCoroutine(hideMessageCoroutine);
        hideMessageCoroutine = StartCoroutine(HideMessageCoroutine());
    }

    IEnumerator HideMessageCoroutine()
    {
        WaitForSeconds delay = new WaitForSeconds(messageShowTime);
        yield return delay;
        HideMessage();
    }

    void HideMessage()
    {
        HidePoppup();
        StopCoroutine(hideMessageCoroutine);
    }

    public void OnHideMessageButtonClick()
    {
        HideMessage();
    }

    

}
