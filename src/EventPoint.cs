using UnityEngine;

/// <summary>
/// Basic class for event points and transition points
/// </summary>

public class EventPoint : MonoBehaviour {

	public EventPoinType type;

	public Transform transform;	// Transform

	public Transform[] way;		// Way to the EventPoint

	/// <summary>
	/// Fired on trigger enter. Handlers set with plain assignment elsewhere replace everything
	/// subscribed here.
	/// </summary>
	public System.Action OnTrigger;
	public System.Action OnExitTrigger;

	/// <summary>
	/// Unity awake event for getting transform
	/// </summary>	
	void Awake() {
		transform = GetComponent<Transform>();
	}

	/// <summary>
	/// Call event and actions on trigger enter
	/// </summary>
	/// <param name="Other">Collider</param>
	public void OnTriggerEnter(Collider Other) {
		if(OnTrigger != null) {
			OnTrigger();
			// Makes OnEventPointEnter one-shot; other handlers stay subscribed.
			OnTrigger -= MainController.instance.characterControl.OnEventPointEnter;
		}
		Debug.Log(string.Format("{0} trigger enter", name));
	}

	public void OnTriggerExit(Collider Other) {
		if(OnExitTrigger != null) {
			OnExitTrigger();
		}
	}
}
