using UnityEngine;
using UnityEngine.SocialPlatforms;

[System.Serializable]
/// <summary>
/// Parameter class
/// </summary>
public class Parameter {

	private PlayerData data;	// Link to the PlayerData

	public System.Action[] OnStates;
	public System.Action OnValueChange;

	public int ID;						// Flage of id
	public ParamType type;				// Basic parameter type
	public int maxValue;				// Maximum value of parameter
	public int curValue;				// Current value of parameter
	public int decrementTime;			// decrement interwall of parameter
	public ParameterValueState curState;	// Current state of parameter value
	public string animationBadStateName;	// Name of animation

	public Sprite avatar;				// Parameter type avatar

	public void Init(PlayerData data) {
		this.data = data;
		curState = ParameterValueState.None;
		// One slot per statesData entry. Each slot starts with a handler that replays the bad
		// animation while the state is Bad.
		OnStates = new System.Action[data.statesData.Length];	// 4 - states count
		for(int i = 0; i < OnStates.Length; i++) {
			OnStates[i] = () => {
				if(curState == ParameterValueState.Bad && animationBadStateName != null && MainController.instance != null) {
					MainController.instance.characterControl.SetBadStateAnimation(animationBadStateName);
				}
			};
		}
	}

	/// <summary>
	/// Set value by int type
	/// </summary>
	/// <param name="value">Current value</param>
	public void SetValue(int value) {
		// Clamped to the range 0 to maxValue.
		curValue = value;
		if(curValue < 0) {
			curValue = 0;
		} else if(curValue > maxValue) {
			curValue = maxValue;
		}
		CheckValueState();
	}

	/// <summary>
	/// Add value
	/// </summary>
	/// <param name="value">Added value</param>
	public void AddValue(int value) {
		curValue += value;
		if(curValue < 0) {
			curValue = 0;
		} else if(curValue > maxValue) {
			curValue = maxValue;
		}
		CheckValueState();
	}

	private float tempF;
	/// <summary>
	/// Checker of value state
	/// </summary>
	private void CheckValueState() {
		if(OnValueChange != null) {
			OnValueChange();
		}
		// statesData must be ordered from highest minStateValue down; the first threshold the
		// ratio meets wins. E.g. 30/100 = 0.3 against 0.75, 0.5, 0.25, 0 picks index 2. Handlers
		// fire only when the state changes.
		tempF = (float)curValue / maxValue;
		for(int j = 0; j < data.statesData.Length; j++) {
			if(tempF >= data.statesData[j].minStateValue) {
				if(curState != data.statesData[j].state) {
					curState = data.statesData[j].state;
					OnStateChange(j);
					if(MainController.instance) {
						MainController.instance.characterControl.CheckBadMood();
					}
				}
				break;
			}
		}
	}

	private void OnStateChange(int id) {
		if(OnStates[id] != null) {
			OnStates[id]();
		}
	}

}
