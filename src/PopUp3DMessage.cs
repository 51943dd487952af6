using UnityEngine;
using System.Collections;

public class PopUp3DMessage : MonoBehaviour
{

    [SerializeField]
    private TextMesh textMesh;
    [SerializeField]
    private float defShowTime;

	// Use this for initialization
	void Start ()
    {
        gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void ShowMessage(string message)
    {
        textMesh.text = message;
        gameObject.SetActive(true);
        // Activate first; Unity won't start coroutines on inactive objects. Overlapping calls let
        // the earliest timer hide the message.
        StartCoroutine(CR_Control3DMessage());
    }

    IEnumerator CR_Control3DMessage()
    {
        float timer = defShowTime;
        // Zero or negative show time hides it immediately.
        while (timer > 0f)
        {
            // A text mesh reads from behind its forward axis, so forward points away from the camera.
            transform.rotation = Quaternion.LookRotation(transform.position - Camera.main.transform.position);
            timer -= Time.deltaTime;
            yield return null;
        }
        gameObject.SetActive(false);
    }
}
