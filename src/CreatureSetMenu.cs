/*
 * Character-creation screen that picks the creature's gender picture and, once a name is entered,
 * saves it, grants the creation reward and starts the game. Gender lives in PlayerData, so the
 * picture is refreshed both on each toggle and when the main scene starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreatureSetMenu : MonoBehaviour, IMenu {

    public Button startGameButton;

    public InputField nameInputField;

    public GenderPictureInfo[] genderInfo;
    public Image genderPictureInfoImage;

    public void Init()
    {
        startGameButton.onClick.AddListener(() =>
            {
                OnStartGameButtonClick();
            });

        MainController.instance.MainSceneStarted += () =>
            {
                SetGenderPicture( PlayerData.instance.gender );
            };
    }

    /// <summary>
    /// Acts only when the toggle turns off, then advances the gender by one; when that would reach
    /// 2 it becomes Male instead, so two genders alternate.
    /// </summary>
    public void OnChangeGender( bool isOn )
    {
        if (isOn)
            return;

        if ( (int)PlayerData.instance.gender + 1 == 2 )
            PlayerData.instance.gender = PlayerData.PlayerGender.Male;
        else
            PlayerData.instance.gender = (PlayerData.PlayerGender)((int)PlayerData.instance.gender + 1);

        SetGenderPicture( PlayerData.instance.gender );
    }

    /// <summary>
    /// The first entry with a matching gender wins; with no match the current sprite stays.
    /// </summary>
    public void SetGenderPicture( PlayerData.PlayerGender gender )
    {
        foreach ( var item in genderInfo )
        {
            if( item.gender == gender )
            {
                genderPictureInfoImage.sprite = item.sprite;
                break;
            }
        }
    }

    private void OnStartGameButtonClick()
    {
        // An empty name stops here with a message; otherwise the name is stored, the reward added
        // and the game started, in this order.
        if (string.IsNullOrEmpty(nameInputField.text))
            ShowEmptyNameMessage();
        else
        {
            SetCreatureName();
            PlayerData.instance.AddRewardForCreateCharacter();
            StartGame();
        }

    }

    private void ShowEmptyNameMessage()
    {
        MainController.instance.menuController.ShowPoppupMessage( "Please enter creature name" );
    }

    private void SetCreatureName()
    {
        PlayerData.instance.SetCreatureName(nameInputField.text);
    }

    private void StartGame()
    {
        MainController.instance.characterControl.SetSaltoAnimation();
        MainController.instance.StartGame();
    }
}

[System.Serializable]
public class GenderPictureInfo
{
    public PlayerData.PlayerGender gender;
    public Sprite sprite;
}
