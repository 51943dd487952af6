/*
 * Central UI switcher that holds the full-screen menus and the popup menus, each addressed by a
 * fixed array index, plus panels showing money, name and experience from PlayerData. Init must run
 * first, since it gathers and initialises the IMenu component of each menu. Popups are toggled so
 * only one is open at a time.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuController : MonoBehaviour {

    public GameObject[] menuGOs;

    public PoppupMenu[] poppupMenus;

    private IMenu[] menus;

    [SerializeField]
    private PoppupMessage poppupMessage;

    public ParamsPanel paramsPanel;
    public ExpPanel expPanel;
    public NamePanel namePanel;
    public BlackScreen blackScreen;

    public Text[] moneyTexts;

    public void Init()
    {
        menus = new IMenu[menuGOs.Length];

        for (int i = 0; i < menus.Length; i++)
        {
            // Each menu object needs a component implementing IMenu, in the same order as menuGOs.
            menus[i] = menuGOs[i].GetComponent<IMenu>();
            menus[i].Init();
        }
        UpdateMoneyTexts();
        SetData();
    }

    public void SetData()
    {
        namePanel.SetName(PlayerData.instance.creatureName);
        UpdateExpData();
    }

    public void UpdateExpData()
    {
        expPanel.SetFillPercent( PlayerData.instance.GetCurrentLevelPercant() );
        expPanel.SetLevelText( PlayerData.instance.GetCurLevel() );
    }

    /// <summary>
    /// All menus are hidden before the chosen one is shown, so exactly one is active; index 0 is
    /// creature setup and 1 the main menu.
    /// </summary>
    void ShowMenu( int id )
    {
        for (int i = 0; i < menuGOs.Length; i++)
        {
            menuGOs[i].SetActive(false);
        }
        menuGOs[id].SetActive(true);
    }

    public void ShowCreatureSetMenu()
    {
        ShowMenu(0);
    }

    public void ShowMainMenu()
    {
        ShowMenu(1);
    }



    public void ShowPoppupMessage(string s, float messageShowTime)
    {
        poppupMessage.Show(s, messageShowTime);
    }

    public void ShowPoppupMessage(string s )
    {
        poppupMessage.Show( s );
    }

    /// <summary>
    /// Other popups are closed first, then the flag flips, so pressing the same popup button again
    /// closes it; indexes are happiness 0, hunger 1, buy food 2, levels 3, shop 4.
    /// </summary>
    void ShowPoppupMenu(int id)
    {
        HideAnotherPoppupMenu(id);
        poppupMenus[id].isShowNow = ! poppupMenus[id].isShowNow;
        if (poppupMenus[id].isShowNow)
            poppupMenus[id].Show();
        else
            HideAllPoppupMenu();

    }

    public void HideAllPoppupMenu()
    {
        for (int i = 0; i < poppupMenus.Length; i++)
        {
            poppupMenus[i].isShowNow = false;
            poppupMenus[i].HidePoppup();
        }
    }

    public void HideAnotherPoppupMenu(int id)
    {
        for (int i = 0; i < poppupMenus.Length; i++)
        {
            if (i != id)
            {
                poppupMenus[i].isShowNow = false;
                poppupMenus[i].HidePoppup();
            }

        }
    }

    public void ShowHappinessPoppupMenu() {
        ShowPoppupMenu(0);
    }

    public void ShowHungerPoppupMenu() {
        ShowPoppupMenu(1);
    }

    public void ShowBuyFoodPoppupMenu() {
        ShowPoppupMenu(2);
    }

    public void ShowLevelsInfoPoppupMenu(){
        ShowPoppupMenu(3);
    }

    public void ShowShopPoppupMenu(){
        ShowPoppupMenu(4);
    }

    public void UpdateMoneyTexts()
    {
        for (int i = 0; i < moneyTexts.Length; i++)
        {
            // Null or destroyed text slots are skipped.
            if (moneyTexts[i])
            {
                moneyTexts[i].text = PlayerData.instance.GetMoney().ToString();
            }
        }
    }

    public void AddGoldDebug()
    {
        PlayerData.instance.AddMoney(1000);
    }

    public void AddExpDebug()
    {
        PlayerData.instance.AddExp(200);
    }

    public void RefillParam( int id )
    {
        // Adds the first parameter's maxValue to the chosen one, whatever that one's own maximum;
        // id is cast straight to ParamType.
        PlayerData.instance.AddParameterValue( (ParamType)id, PlayerData.instance.parameters[0].maxValue );
    }

    public void DecreaseParam(int id)
    {
        // Lowers the chosen parameter by a fixed 50.
        PlayerData.instance.AddParameterValue((ParamType)id, -50);
    }
}
