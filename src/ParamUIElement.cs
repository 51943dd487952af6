/*
 * Indicator for one creature parameter: it subscribes to the parameter's four state events and its
 * value-change event, recolouring by state from PlayerData.statesData and setting the fill from
 * the value. State 3 also pulses the indicator and shows a help message. Init serves the panel
 * with a click button, InitToWorldSpace a given parameter; OnDestroy removes the same handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using GM.Localization;

public class ParamUIElement : MonoBehaviour {

    [HideInInspector]
    private ParamsPanel paramPanel;

    private int id;

    public Image indicatorImage;

    public Image indicatorFillImage;

    public Button selectButton;

    private Parameter tempP;

	public ScaleObject scaleObject;

	public void Init( ParamsPanel paramPanel, int id, System.Action OnClickAction = null)
    {
        this.paramPanel = paramPanel;
        this.id = id;

        // Handlers go on the PlayerData parameter at index id, so that parameter keeps calling
        // this element until OnDestroy unsubscribes.
        tempP = PlayerData.instance.parameters[id];
       
        tempP.OnStates[0] += SetIndicatorState0;
        tempP.OnStates[1] += SetIndicatorState1;
        tempP.OnStates[2] += SetIndicatorState2;
        tempP.OnStates[3] += SetIndicatorState3;
        tempP.OnStates[3] += ShowTerribleMessage;

        tempP.OnValueChange += SetIndicatorFill;

        // OnClickAction is captured in the listener and may be null, in which case clicks do
        // nothing.
        selectButton.onClick.AddListener( () =>
            {
                if (OnClickAction != null)
                    OnClickAction();
            });
    }

    public void InitToWorldSpace(int id, Parameter param )
    {
        this.id = id;

        tempP = param;

        // Fill is set right away here from the current value, before any change event.
        SetIndicatorFill();

        tempP.OnStates[0] += SetIndicatorState0;
        tempP.OnStates[1] += SetIndicatorState1;
        tempP.OnStates[2] += SetIndicatorState2;
        tempP.OnStates[3] += SetIndicatorState3;
        tempP.OnStates[3] += ShowTerribleMessage;

        tempP.OnValueChange += SetIndicatorFill;
    }

    void OnDestroy()
    {
        tempP.OnStates[0] -= SetIndicatorState0;
        tempP.OnStates[1] -= SetIndicatorState1;
        tempP.OnStates[2] -= SetIndicatorState2;
        tempP.OnStates[3] -= SetIndicatorState3;
        tempP.OnStates[3] -= ShowTerribleMessage;

        tempP.OnValueChange -= SetIndicatorFill;
    }

    void SetIndicatorFill()
    {
        // 30 is added to both value and maximum, so a value of 0 still shows some fill: with max
        // 100, value 0 fills 30/130, about 0.23, and value 100 fills 1.
        indicatorFillImage.fillAmount = (tempP.curValue + 30f) / ( tempP.maxValue + (float)30 );
    }

    void SetIndicatorState0()
    {
        scaleObject.StopScale();
        indicatorImage.color = PlayerData.instance.statesData[0].stateIndicatorColor;
        indicatorFillImage.color = PlayerData.instance.statesData[0].stateIndicatorColor;
    }

    void SetIndicatorState1()
    {
        scaleObject.StopScale();
        indicatorImage.color = PlayerData.instance.statesData[1].stateIndicatorColor;
        indicatorFillImage.color = PlayerData.instance.statesData[1].stateIndicatorColor;
	}

    void SetIndicatorState2()
    {
		scaleObject.StopScale();
        indicatorImage.color = PlayerData.instance.statesData[2].stateIndicatorColor;
        indicatorFillImage.color = PlayerData.instance.statesData[2].stateIndicatorColor;

    }

    /// <summary>
    /// Only this state starts the scale pulse; states 0 to 2 stop it.
    /// </summary>
    void SetIndicatorState3()
    {
		scaleObject.DoScale();
        indicatorImage.color = PlayerData.instance.statesData[3].stateIndicatorColor;
        indicatorFillImage.color = PlayerData.instance.statesData[3].stateIndicatorColor;
    }

    void ShowTerribleMessage()
    {
        MainController.instance.menuController.ShowPoppupMessage( MonoSingleton<LocalizationService>.Instance.GetTextByKey( "needHelp" ) );
    }

    public static void ShowAddedKittyMessage()
    {
        // Random.Range with int bounds returns 0 to 99, so each message has an even chance.
        if( Random.Range( 0, 100 ) < 50 )
            MainController.instance.menuController.ShowPoppupMessage( MonoSingleton<LocalizationService>.Instance.GetTextByKey( "addKitty1" ) );
        else
            MainController.instance.menuController.ShowPoppupMessage( MonoSingleton<LocalizationService>.Instance.GetTextByKey( "addKitty2" ) );
    }
}
