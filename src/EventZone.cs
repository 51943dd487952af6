using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Event zone for eating, toiletin and anather events
/// </summary>

public class EventZone : MonoBehaviour {

	[HideInInspector]
	public Collider collider;			// Link to collider component of event zone
	public EventPoinType pointType;

	public ParamType addedParamType;	// On event param type

	public GameObject[] activateOnEnterObjects;		// Activate and deactivate on enter objects;

	public bool isInZone;				// Flag of zone checking

	private WaitForSeconds time;		// Just to cache default WaitForSeconds
	public float delay = 0.065f;		// Event zone process delay

	void Start() {
		collider = GetComponent<Collider>();
		// MainController.instance must be set by Awake. A point of the matching type must exist,
		// or First throws.
		MainController.instance.characterControl.points.First(x=> x.type == pointType).OnTrigger += SetIsInZoneTrue;	// Set is in zone state to true state
		MainController.instance.characterControl.points.First(x=> x.type == pointType).OnExitTrigger += SetIsInZoneFalse;	// Set is in zone state to false
	}

	private float toiletDistance = 1;

	/// <summary>
	/// Unity mouse down event - send dog to the zone or leave the zone
	/// </summary>
	public void OnMouseDown() {
		// Sending works only from the start place after first start. Otherwise a tap can only
		// leave an occupied zone.
		if(MainController.instance.characterControl.isDogOnStartPlace && !PlayerData.instance.isFirstStart) {
			if(isInZone == false) {
				// A Perfect parameter makes the dog refuse instead of going.
				if(PlayerData.instance.parameters.First(x=> x.type == addedParamType).curState == ParameterValueState.Perfect) {
					MainController.instance.characterControl.animator.SetTrigger("Refuse");
				} else {
					switch(pointType) {			// Send dog to some zone
						case EventPoinType.Toilet:
							MainController.instance.characterControl.MoveToToiletPoint();
							break;
						case EventPoinType.Sleep:
							MainController.instance.characterControl.MoveToSleepPoint();
							break;
					}				
				}
				
			} else if(isInZone == true) {
				Debug.Log(string.Format("OnMouseDown of {0} event zone - go out.", name));
				GetOut();
			}
		} else if(isInZone == true) {
			Debug.Log(string.Format("OnMouseDown of {0} event zone - go out. - 2-nd way", name));
			GetOut();
		}
	}

	/// <summary>
	/// Set is in zone true state
	/// </summary>
	private void SetIsInZoneTrue() {
		isInZone = true;	// Set is in zone true

		// Adds 1 every delay seconds until max; at 0.065 s that is about 15 per second.
		StartCoroutine(GetZone());

		switch(pointType) {		// Actions by type of zone at the first zone enter
			case EventPoinType.Toilet:
				// Each toilet entry costs hunger and happiness once and gives the toilet reward.
				PlayerData.instance.AddParameterValue(ParamType.Hunger, -PlayerData.instance.onToiletHungerDecrement);
				PlayerData.instance.AddParameterValue(ParamType.Happiness, -PlayerData.instance.onToiletHappinesDecrement);
				PlayerData.instance.AddRewardForToilet();
				break;
			case EventPoinType.Sleep:
				PlayerData.instance.isSleep = true;
				MainController.instance.characterControl.isDogOnStartPlace = false;
				MainController.instance.characterControl.SetBadMoodPossible(false);
				MainController.instance.characterControl.animator.SetTrigger("cleanStart");
				MainController.instance.characterControl.animator.SetBool("inTransition", false);
				Debug.Log("Start sleep");
				MainController.instance.dayNightController.SetNightOnFade();
				break;
		}

		SetActiveOnEnterObjects(true);
	}

	/// <summary>
	/// Set is in zone false state
	/// </summary>
	private void SetIsInZoneFalse() {
		isInZone = false;		// Set is in zone false
	}

	/// <summary>
	/// Zone process method
	/// </summary>
	private IEnumerator GetZone() {
		AudioAtZone();
		time = new WaitForSeconds(delay);
		// Ends when the exit trigger clears isInZone or the value reaches max.
		while(isInZone) {
			yield return time;
			PlayerData.instance.AddParameterValue(addedParamType, 1);	// Add 1 To param;
			if(PlayerData.instance.CheckParameterValueIsMax(addedParamType)) {	// Check value
				GetOut();
				break;
			}
		}
	}

	private void AudioAtZone() {
		switch(addedParamType) {	//  Set up sound value by zone type
			case ParamType.Toilet:
				AudioManager.instance.vehicleAuidoSources[1].distances.Add(toiletDistance);
				break;
			case ParamType.Sleep:
				Sconre.instance.stopCour = false;
				Sconre.instance.StartCoroutine();
				break;
			default:
				break;
		}
	}
	
	/// <summary>
	/// Leave event zone (send to start point)
	/// </summary>
	public void GetOut() {
		StopAllCoroutines();		// The zone process ends once the dog is sent out
		switch(pointType) {			// Send to start point
			case EventPoinType.Toilet:
				MainController.instance.characterControl.MoveFromToiletPoint();
				MainController.instance.characterControl.MoveToStartPoint();
				// Removes the toilet sound distance added in AudioAtZone.
				AudioManager.instance.vehicleAuidoSources[1].distances.Remove(toiletDistance);
				break;
			case EventPoinType.Sleep:
				MainController.instance.characterControl.animator.SetTrigger("cleanEnd");
				MainController.instance.characterControl.MoveToStartPoint();
				MainController.instance.dayNightController.SetDayOnFade();
				PlayerData.instance.isSleep = false;
				// Ending sleep re-enables free walking.
				MainController.instance.characterControl.isCanWalk = true;
				Sconre.instance.StopCoroutine();
				break;
		}

		SetActiveOnEnterObjects(false);
	}

	public void SetActiveOnEnterObjects(bool value) {
		for(int i = 0; i < activateOnEnterObjects.Length; i++) {
			activateOnEnterObjects[i].SetActive(value);
		}
	}
}
