using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Controller for dog or player creature
/// </summary>

public class CharacterControl : MonoBehaviour {

	public GameObject[] skinGOs;			// All skin skeletons GO

	public Animator animator;			// Character animator

	private System.Action[] OnStates;	// State events

	private ItemPlace[] itemPlaces;		// Item points - hat, collar...

	private bool isStay;				// Is dog stays
	private bool isSit;					// Is dog sit
	private bool isLay;					// Is dog lays

	private Transform transform;			// Transform

	public EventPoint[] points;			// Activity zones/points/triggers

	public Transform transitionTarget;	// Transition target

	[Tooltip ("Using as center of walking space")]
	public Transform freePoint;			// Central free state point

	[Tooltip ("Link to the text bubble for popups of horse")]
	public PopUp3DMessage horseThink;	// Link to the text bubble for popups of horse

	[Tooltip ("Set how long we will wait to next animation of random bad state")]
	public float badStateThrowDelay = 5;			// Set how long we will wait to next animation of random bad state

	private string sitBoolValueName = "isSeet";		// Name of bool in sit state
	private string standBoolValueName = "isStay";	// Name of bool in stand state
	private string layBoolValueName = "isLay";		// Name of bool in lay state

	private float badMoodDistance = 1;

	public bool isDogOnStartPlace = true;

	/// <summary>
	/// True while courtship runs, on first start or during sleep. Update then freezes the agent,
	/// and the bad-state loop skips its tick.
	/// </summary>
	public bool InSomeSpecialProcess {	// Basic calculated variable
		get {
			if(MainController.instance.courtshipController.inProcess || PlayerData.instance.isFirstStart || PlayerData.instance.isSleep) {
				return true;
			}
			return false;
		}
	}

	#region Walking
	public bool isWalking;							// Indicator of walking

	public UnityEngine.AI.NavMeshAgent agent;		// Navmesh agent

	public bool isCanWalk = true;					// Indicator of possibility for walking

	public Transform[] way;							// Path for transition from start point to event point

	private Vector3 startRotation;					// Rotation in the start of walking
	private Quaternion rotationBeforSetStart;		// Rotation of agent character in the start rotation process
	public int maxRotateTicks = 500;				// Maximum rotation ticks

	public Transform tiers;							// Tiers - 3D emotion viewpoint

	public float walkingPointRange = 10;			// Range between points for point by point walking process

	private bool isStartPointReach;					// Indicator of start point reach
	private bool isNeedStartRotation;				// Indicator of need start rotation
	private int curWayId;							// Current indexer of transition
	private int rotateTicks;						// Current ticks of rotation process
	#endregion

	/// <summary>
	/// selectSkinId must be a valid index into skinGOs. Only that skin stays active, and animator
	/// and itemPlaces are taken from it.
	/// </summary>
	public void Init(int selectSkinId) {
		for(int i = 0; i < skinGOs.Length; i++) {
			skinGOs[i].SetActive(false);		// Turn off all dog skins
		}
		skinGOs[selectSkinId].SetActive(true);	// Enabled selected dog skin

		animator = skinGOs[selectSkinId].GetComponentInChildren<Animator>();	// Get link to the animator component of dog

		itemPlaces = skinGOs[selectSkinId].GetComponentsInChildren<ItemPlace>();	// Get item places from all skins

		SetStandAnimation();	// Set stand animation

		// This array is the Happiness parameter's own OnStates, so its state changes drive the
		// pose. It needs at least four slots, in statesData order.
		OnStates = PlayerData.instance.parameters.First(x=> x.type == ParamType.Happiness).OnStates;
		OnStates[0] += SetStandAnimation;		// Perfect state
		OnStates[1] += SetStandAnimation;		// Good state
		OnStates[2] += SetSitAnimation;			// Bad state
		OnStates[3] += SetLayAnimation;			// Awfull state
		
		// Cleanness is refilled to its maximum each time courtship ends.
		MainController.instance.courtshipController.OnEndCourtship += delegate {PlayerData.instance.SetMaxParameterValue(ParamType.Cleanness);};
		
		#region Bad states
		StartCoroutine(cr_CheckBadStates());

		CheckBadMood();
		#endregion
	}

	/// <summary>
	/// Every badStateThrowDelay seconds, plays the animation of one Bad parameter picked at random.
	/// The wait object is built once, so a later change to badStateThrowDelay doesn't reach a
	/// running loop.
	/// </summary>
	private IEnumerator cr_CheckBadStates() {
		WaitForSeconds wfs = new WaitForSeconds(badStateThrowDelay);
		while(true) {
			yield return wfs;
			if(InSomeSpecialProcess) {
				continue;
			}
			var tmpBadParams = PlayerData.instance.parameters.Where(x=> x != null && x.curState == ParameterValueState.Bad && x.animationBadStateName != string.Empty).ToList();
			if(tmpBadParams.Count > 0) {
				// The integer Random.Range excludes its upper bound, so with 3 bad parameters the
				// index is 0 to 2.
				int value = Random.Range(0, tmpBadParams.Count);
				SetBadStateAnimation(tmpBadParams[value].animationBadStateName);
				OnBadStateByID(tmpBadParams[value].type);
			}
		}
	}

	public void SetBadStateAnimation(string name) {
		if(InSomeSpecialProcess) {
			return;
		}
		// Skipped during a transition or head shake so a bad-state trigger cannot interrupt those
		// sequences.
		if(animator.GetBool("inTransition") || animator.GetBool("inHeadshake") || name == null) {
			return;
		}
		animator.SetTrigger(name);
		// Stops free walking; the next Update clears the path and halts the agent.
		isCanWalk = false;
	}

	/// <summary>
	/// On bad state enter by basic states ids
	/// </summary>
	/// <param name="type">Parameter type</param>
	public void OnBadStateByID(ParamType type) {
		switch(type) {
			case ParamType.None:
				break;
			case ParamType.Happiness:			// Hapinness
				break;
			case ParamType.Hunger:			// Hunger
				break;
			case ParamType.Toilet:			// Toilet
				break;
			case ParamType.Sleep:			// Sleep
				break;
		}
	}

	/// <summary>
	/// Set sit animation
	/// </summary>
	public void SetSitAnimation() {
		if(!AudioManager.instance) {		// Find audio manager
			AudioManager.instance = FindObjectOfType<AudioManager>();
		}

		if(animator == null) {				// Find animator of character
			animator = GetComponentInChildren<Animator>();
		}
		
		if(animator) {
			animator.SetBool(sitBoolValueName, true);
			animator.SetBool(standBoolValueName, false);
			animator.SetBool(layBoolValueName, false);
		}
	}

	public void SetLayAnimation() {
		
		if(!AudioManager.instance) {		// Find audio manager
			AudioManager.instance = FindObjectOfType<AudioManager>();
		}

		if(animator == null) {				// Find animator of character
			animator = GetComponentInChildren<Animator>();
		}
		
		if(animator) {
			animator.SetBool(layBoolValueName, true);
			animator.SetBool(sitBoolValueName, false);
			animator.SetBool(standBoolValueName, false);
		}
	}

	public void SetStandAnimation() {
		if(!AudioManager.instance) {		// Find audio manager
			AudioManager.instance = FindObjectOfType<AudioManager>();
		}

		if(animator == null) {				// Find animator of character
			animator = GetComponentInChildren<Animator>();
		}
		
		if(animator) {
			animator.SetBool(standBoolValueName, true);
			animator.SetBool(sitBoolValueName, false);
			animator.SetBool(layBoolValueName, false);
			CheckBadMood();
		}
	}

	public void SetSaltoAnimation() {

		if(animator == null) {				// Find animator of character
			animator = GetComponentInChildren<Animator>();
		}
		
		// A one-off trigger played from the stand pose (TapZone checks isStay); the pose bools
		// are left as they are.
		if(animator) {
			animator.SetTrigger("salto");
		}

	}

	/// <summary>
	/// OnDestroy event for unsubscribing of dog states - stand, sit and lay
	/// </summary>
	void OnDestroy() {
		// Removes the bad mood distance so its sound does not outlive the character.
		SetBadMoodAudio(false);
		// OnStates is still null if Init never ran.
		if(OnStates != null && OnStates.Length > 0) {
			OnStates[0] -= SetStandAnimation;
			OnStates[1] -= SetStandAnimation;
			OnStates[2] -= SetSitAnimation;
			OnStates[3] -= SetLayAnimation;
		}
	}

    /// <summary>
    /// Unity awake event for geting transform
    /// </summary>
    void Awake() {
		transform = GetComponent<Transform>();
		agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
		// The facing at Awake is the one restored when the dog returns to the start point.
		startRotation = transform.forward;
		// points[0] is the start place. Leaving its trigger clears isDogOnStartPlace, which
		// EventZone checks before sending the dog anywhere.
		points[0].OnExitTrigger = DogNotOnStartPlace;
	}

	private void DogNotOnStartPlace() {
		isDogOnStartPlace = false;
	}

	[ContextMenu ("MoveToStartPoint")]
	public void MoveToStartPoint() {
		curWayId = 0;
		way = points[0].way;
		transitionTarget = way[curWayId];
		// Other handlers on the start point stay; OnStartPointEnter is held once.
		points[0].OnTrigger -= OnStartPointEnter;
		points[0].OnTrigger += OnStartPointEnter;
		isStartPointReach = false;
		isNeedStartRotation = true;
		rotateTicks = 0;
	}

	private void OnStartPointEnter() {
		isStartPointReach = true;
		isDogOnStartPlace = true;
		// Rotation frames scale with the angle: 90 degrees gives 180 Slerp steps. A near-zero
		// angle gives 0 steps, so the transition exits on the next frame.
		maxRotateTicks = (int)(Vector3.Angle(transform.forward, startRotation) * 2);	// for days where angle gives values like 0.0..1.
		rotationBeforSetStart = transform.rotation;
	}

	[ContextMenu ("MoveToLeftPoint")]
	public void MoveToLeftPoint() {
		curWayId = 0;
		way = points[1].way;
		transitionTarget = way[curWayId];
		// EventPoint removes OnEventPointEnter after it fires, so the fade runs once per trip.
		// Clearing the opposite point stops its pending fade.
		points[1].OnTrigger += OnEventPointEnter;
		points[2].OnTrigger = null;
		isStartPointReach = false;
		isNeedStartRotation = false;
	}

	[ContextMenu ("MoveToRightPoint")]
	public void MoveToRightPoint() {
		curWayId = 0;
		way = points[2].way;
		transitionTarget = way[curWayId];
		points[2].OnTrigger += OnEventPointEnter;
		points[1].OnTrigger = null;
		isStartPointReach = false;
		isNeedStartRotation = false;
	}

	[ContextMenu ("MoveToForwardPoint")]
	public void MoveToForwardPoint() {
		curWayId = 0;
		way = points[3].way;
		transitionTarget = way[curWayId];
		points[3].OnTrigger += OnEventPointEnter;
		isStartPointReach = false;
		isNeedStartRotation = false;
	}

	[ContextMenu ("MoveToToiletPoint")]
	public void MoveToToiletPoint() {
		curWayId = 0;
		way = points[4].way;
		transitionTarget = way[curWayId];
		isStartPointReach = false;
		isNeedStartRotation = false;
	}

	[ContextMenu ("MoveFromToiletPoint")]
	public void MoveFromToiletPoint() {
		curWayId = 0;
		way = points[4].way;

		// The return path is the toilet way reversed, plus the first node of the start way: A, B,
		// C gives C, B, A, S0.
		var pointList = new Transform[way.Length + 1];
		// Add return transitions
		for(int i = 0; i < pointList.Length; i++) {
			if(i < way.Length) {
				pointList[i] = way[way.Length - 1 - i];
				continue;
			}
			pointList[i] = points[0].way[0];
		}
		points[0].OnTrigger -= OnStartPointEnter;
		points[0].OnTrigger += OnStartPointEnter;
		way = pointList;

		transitionTarget = way[curWayId];
		isStartPointReach = false;
		isNeedStartRotation = true;
		rotateTicks = 0;
	}

	[ContextMenu ("MoveToSleepPoint")]
	public void MoveToSleepPoint() {
		curWayId = 0;
		way = points[5].way;
		transitionTarget = way[curWayId];
		isStartPointReach = false;
		isNeedStartRotation = false;
	}

	/// <summary>
	/// Unity Update event for walkung
	/// </summary>
	void Update() {
		if(InSomeSpecialProcess) {
			agent.Stop();
			agent.velocity = Vector3.zero;
			isCanWalk = isWalking = false;
			return;
		}
		if(transitionTarget) {
			// Starts the transition animation once per transition and locks the courtship button
			// until the transition exits.
			if(!animator.GetBool("inTransition")) {	// Transition analizer
				isCanWalk = isWalking = false;
				animator.SetTrigger("transitionEnter");
				animator.SetBool("inTransition", true);
				MainController.instance.courtshipController.courtshipStartButton.interactable = false;
			}
			if(agent.isActiveAndEnabled && agent.isOnNavMesh) {
				agent.SetDestination(transitionTarget.position);
				agent.Resume();
			}
			// Advances on reaching a node. After the last node the target stays on that node.
			if(agent.remainingDistance <= agent.stoppingDistance) {
				curWayId++;
				if(way.Length > curWayId) {
					transitionTarget = way[curWayId];
				}
			}
			// Turning toward startRotation begins only after the start trigger fires. This is the
			// only place transitionTarget is cleared.
			if(isNeedStartRotation && isStartPointReach) {
				rotateTicks++;
				var q = Quaternion.LookRotation(startRotation);
				transform.rotation = Quaternion.Slerp(rotationBeforSetStart, q, (float)rotateTicks / maxRotateTicks);
				if(rotateTicks > maxRotateTicks) {
					Debug.Log("Set transition exit and bool");
					animator.SetBool("inTransition", false);
					animator.SetTrigger("transitionExit");
					transitionTarget = null;
					MainController.instance.courtshipController.courtshipStartButton.interactable = true;
				}
			}
		} else {
			if(isCanWalk) {
				// Picks a new random destination when idle or on arrival.
				if(isWalking == false || agent.remainingDistance <= agent.stoppingDistance) {
					agent.SetDestination(RandomWalkPoint(freePoint.position, walkingPointRange));
					agent.Resume();
					isWalking = true;
				}
			} else if(isCanWalk == false && isWalking == true) {
				agent.ResetPath();
				isWalking = false;
				agent.Stop();
				agent.velocity = Vector3.zero;
			}
		}

		// The tears object mirrors whether layer 0 is in the Cry state.
		if(animator.GetCurrentAnimatorStateInfo(0).IsName("Cry") && tiers.gameObject.activeSelf == false) {
			tiers.gameObject.SetActive(true);
		} else if(animator.GetCurrentAnimatorStateInfo(0).IsName("Cry") == false && tiers.gameObject.activeSelf == true) {
			tiers.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Resamples until a point lies within 1 unit of the NavMesh. Area mask 8 allows only area
	/// index 3.
	/// </summary>
	Vector3 RandomWalkPoint(Vector3 center, float range) {
		var tmpPos = center + Random.insideUnitSphere * range;
		Debug.DrawRay(tmpPos, Vector3.up, Color.blue, 1.0f); //so you you can see with gizmos
		UnityEngine.AI.NavMeshHit hit;
		while(!UnityEngine.AI.NavMesh.SamplePosition(tmpPos, out hit, 1.0f, 8)) {
			tmpPos = center + Random.insideUnitSphere * range;
			Debug.DrawRay(tmpPos, Vector3.up, Color.blue, 1.0f); //so you you can see with gizmos
		}
		return hit.position;
	}

	public void OnEventPointEnter() {
		MainController.instance.menuController.blackScreen.StartShow();
	}

	/// <summary>
	/// Move skin to another skin on the 'skinGOs' array
	/// </summary>
	/// <param name="value">The moving value</param>
	public void MoveSkin(int value) {
		// Wraps around the ends of skinGOs.
		PlayerData.instance.selectedSkinId += value;
		if(PlayerData.instance.selectedSkinId >= skinGOs.Length) {
			PlayerData.instance.selectedSkinId = 0;
		} else if(PlayerData.instance.selectedSkinId < 0) {
			PlayerData.instance.selectedSkinId = skinGOs.Length - 1;
		}

		for(int i = 0; i < skinGOs.Length; i++) {
			skinGOs[i].SetActive(false);
		}
		skinGOs[PlayerData.instance.selectedSkinId].SetActive(true);
		itemPlaces = skinGOs[PlayerData.instance.selectedSkinId].GetComponentsInChildren<ItemPlace>();	// Get item places from new skin
		
		animator = skinGOs[PlayerData.instance.selectedSkinId].GetComponentInChildren<Animator>();	// Get link to the animator component of dog
		SetStandAnimation();
	}

	void Start() {
		SpawnShopItems();
	}
	[ContextMenu ("SpawnShopItems")]
	/// <summary>
	/// Spawn shop items by basic shop data
	/// </summary>
	public void SpawnShopItems() {
		// itemPlaces stays null until Init or MoveSkin. Existing items are destroyed first, then
		// every used shop item matching each place type is spawned.
		if(itemPlaces != null) {
			for(int i = 0; i < itemPlaces.Length; i++) {
				if(itemPlaces[i].spawnedItemGO != null) {
					Destroy(itemPlaces[i].spawnedItemGO);
				}
				for(int j = 0; j < PlayerData.instance.shopItems.Length; j++) {
					if(PlayerData.instance.shopItems[j].type == itemPlaces[i].type && PlayerData.instance.shopItems[j].isUse == true) {
						GameObject go = Instantiate(PlayerData.instance.shopItems[j].prefab);
						Transform t = go.transform;
						t.SetParent(itemPlaces[i].transform, false);
						t.localPosition = Vector3.zero;
						switch(itemPlaces[i].type) {
							case ShopItemType.Hat:
								// Scale is relative to the prefab: hats 2.5 times, spine items 2
								// times.
								t.localScale *= 2.5f;
								break;
							case ShopItemType.Spine:
								t.localScale *= 2f;
								break;
						}
						switch(itemPlaces[i].type) {
							case ShopItemType.Hat:
								t.localEulerAngles = new Vector3(-165, 0, 0);
								break;
						}
						itemPlaces[i].spawnedItemGO = go;
					}
				}
			}
		}
	}

	#region Sound
	
	private bool isCanBadMoodSound = true;

	public void SetBadMoodPossible(bool value) {
		isCanBadMoodSound = value;
		CheckBadMood();
	}

	/// <summary>
	/// The distances list acts as a set here: added only when absent; Remove takes out one
	/// occurrence.
	/// </summary>
	public void SetBadMoodAudio(bool value) {
		if(value == false) {
			AudioManager.instance.vehicleAuidoSources[2].distances.Remove(badMoodDistance);
			return;
		}
		if(!AudioManager.instance.vehicleAuidoSources[2].distances.Contains(badMoodDistance)) {
			AudioManager.instance.vehicleAuidoSources[2].distances.Add(badMoodDistance);
		}
	}

	#region Bad mood
	/// <summary>
	/// Sends happiness to the animator "mood" value. Bad mood sound plays only if some parameter is
	/// Bad, the dog is awake and the sound is allowed.
	/// </summary>
	public void CheckBadMood() {
		animator.SetFloat("mood", PlayerData.instance.parameters.First(x=> x.type == ParamType.Happiness).curValue);
		bool tmpBadStateExist = false;
		for(int i = 0; i < PlayerData.instance.parameters.Length; i++) {
			if(PlayerData.instance.parameters[i].curState == ParameterValueState.Bad) {
				tmpBadStateExist = true;
				break;
			}
		}
		if(tmpBadStateExist && !PlayerData.instance.isSleep && isCanBadMoodSound) {
			SetBadMoodAudio(true);
		} else {
			SetBadMoodAudio(false);
		}
	}
	#endregion

	#endregion
}
