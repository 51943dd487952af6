/*
 * Holds the pet's persistent state in one object that survives scene loads: money, name, gender,
 * skin, needs parameters, food counts, shop flags, experience and level. It mirrors that state to
 * PlayerPrefs under index-based keys. Awake keeps the first instance as the static singleton,
 * wires the parameters to it and to the scene's MainController, and loads saved data; later copies
 * re-initialise the new scene's controllers against that instance and destroy themselves. Most
 * mutators save at once, and losing focus also stores a timestamp that is turned into elapsed-time
 * parameter changes when focus returns. Experience maps to levels through the expLevelSteps table,
 * then one level per further expLevelStep, capped at maxLevel.
 */
using DG.Tweening;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;


public class PlayerData : MonoBehaviour
{
    /// <summary>
    /// Index into AllyParametersValueDectementer's parameters; 777 is the sentinel for no ally,
    /// checked by AddRewardForMission and GetAllyIndex.
    /// </summary>
    public int indexOfAlly;
    /// <summary>
    /// Set by the first Awake; later copies are destroyed.
    /// </summary>
    public static PlayerData instance;

    /// <summary>
    /// Private, so changes go through AddMoney, which saves and refreshes the money texts.
    /// </summary>
    [SerializeField]
    int money;
    /// <summary>
    /// LoadData accepts a save only if this was stored as true, and OnApplicationFocus does nothing
    /// while it is false.
    /// </summary>
    public bool tutorialShow;

    [Header("Info")]
    public string creatureName;
    public PlayerGender gender;
    public enum PlayerGender
    {
    	Male,
    	Female,
    	COUNT
    }
    /// <summary>
    /// Setting true starts CR_SleepDecrement and setting false stops it, but only in the scene
    /// named "main"; writing the public field _isSleep directly skips both.
    /// </summary>
    public bool isSleep
    {
        get { return _isSleep; }
        set
        {
            _isSleep = value;
            if (_isSleep)
            {
                if (SceneManager.GetActiveScene().name == "main")
                {
                    sleepCoroutine = StartCoroutine(CR_SleepDecrement());
                }
            }
            else
            {
                if (SceneManager.GetActiveScene().name == "main")
                {
                    if (sleepCoroutine != null) StopCoroutine(sleepCoroutine);
                }
            }
        }
    }

    public bool _isSleep;
    /// <summary>
    /// Handle of the running sleep coroutine, kept so the setter can stop it.
    /// </summary>
    Coroutine sleepCoroutine;

    public int selectedSkinId;

    [Tooltip("Should have same order/size as player prefabs")]
    public Sprite[] avatars;

    [Header("Ally")]
    public System.Collections.Generic.List<GameObject> listAlly;
    public AllyParametersValueDectementer allyDecrementer;
    
    [Header("Params")]
    public Parameter[] parameters;
    /// <summary>
    /// Awake hands the parameters array to this decrementer, so both work on the same objects.
    /// </summary>
    public ParametersValueDectementer decrementer;
    public ParameterState[] statesData;

    [Header("Food")]
    public Food[] food;

    [Header("Rewards")]
    public int moneyVideoReward = 10;
    public int happinesVideoReward = 40;
    public int moneyMissionReward = 5;
    public int happinesMissionReward = 30;
    public int onEatExpReward = 10;
    public int onToiletExpReward = 5;
    public int onFoodBuyExpReward = 5;
    public int onCleanExpReward = 10;
    public int onItemBuyExpReward = 25;
    public int onMissionCompleteExpReward = 40;

    [Header("DecrementOnAction")]
    public int onToiletHungerDecrement = 1;
    [Header("DecrementOnAction")]
    public int onToiletHappinesDecrement = 1;
    [Header("DecrementOnAction")]
    public int onToiletCleanDecrement = 1;
    public int onEatTioletDecrement = 2;
    public int onEatSleepDecrement = 1;
    public int onCleanHungerDecrement = 1;
    public int onCleanToiletDecrement = 1;
    public int onCleanSleepDecrement = 1;
    public int onMissionHungerDecrement = 2;
    public int onMissionToiletDecrement = 1;
    public int onMissionSleepDecrement = 1;
    public int onMissionCleanDecrement = 1;

    [Header("DecrementOnSleep")]
    public int sleepDecrementDelay = 30;
    public int onSleepHungerDecrement = 1;
    public int onSleepToiletDecrement = 1;
    public int onSleepCleanDecrement = 1;

    [Header("Exp")]
    [SerializeField]
    int exp = 0;

    [SerializeField]
    public int curLevel;
    public int maxLevel = 30;
    /// <summary>
    /// Cumulative exp per level: level i+1 needs expLevelSteps[i]. Past the table each level costs
    /// expLevelStep more.
    /// </summary>
    public int[] expLevelSteps = new int[] { 300};
    public int expLevelStep = 200;
    [Header("LevelsReward")]
    public int levelRewardStep = 20;


    /// <summary>
    /// One flag per level; Initialize sizes it to maxLevel, and save and load walk its current
    /// length.
    /// </summary>
    public bool[] levelRewardGet;
    public int firstLevelBonusReward = 10;

    [Header("Shop")]
    public ShopItem[] shopItems;

    [Header("Debug")]
    public int debugLevelId = -1;
    public string loadSceneName = "game";
    /// <summary>
    /// While true, time spent away from the app is not applied to the parameters.
    /// </summary>
    public bool isFirstStart = true;

    void Awake()
    {
        // First instance: kept across scene loads and made the singleton.
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;

            for (int i = 0; i < parameters.Length; i++)
            {
                // Each parameter gets its owning PlayerData before any value is set.
                parameters[i].Init(this);
            }

            for (int i = 0; i < allyDecrementer.parameters.Length; i++)
            {
                allyDecrementer.parameters[i].Init(this);
            }

            // MainController exists only in some scenes; its controllers are initialised only when
            // one is found.
            MainController.instance = FindObjectOfType<MainController>();
            if (MainController.instance)
            {
                // The skin is read straight from PlayerPrefs because LoadData has not run yet.
                MainController.instance.characterControl.Init(PlayerPrefs.GetInt("selectedSkinId"));    
                MainController.instance.dayNightController.Init();
                MainController.instance.menuController.paramsPanel.Init();
            }

            LoadData();
        }
        else
        {
            // A later copy appears when a scene with this object loads again; it re-initialises
            // the surviving instance's parameters for the new scene.
            for (int i = 0; i < parameters.Length; i++)
            {
                instance.parameters[i].Init(instance);
            }  

            MainController.instance = FindObjectOfType<MainController>();

            if( MainController.instance)
            {
                MainController.instance.characterControl.Init(PlayerPrefs.GetInt("selectedSkinId"));                
                MainController.instance.dayNightController.Init();
                MainController.instance.menuController.paramsPanel.Init();
                // Re-sets each value to itself so whatever SetValue triggers runs again against
                // the new scene's controllers.
                for (int i = 0; i < instance.parameters.Length; i++)
                {
                    instance.parameters[i].SetValue(instance.parameters[i].curValue);
                }
            }
            
            if (instance != this)
            {
                Destroy(gameObject);
            }
        }

        // Runs in both branches, so the decrementer shares this object's parameters array.
        if(decrementer != null)
        {
            decrementer.parameters = parameters;
        }
        
        // Keeps the device screen from dimming while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void Initialize()
    {
        // Used for a fresh or cleared save: levelRewardGet is rebuilt at maxLevel length with
        // level 0's reward marked as taken.
        isFirstStart = true;
        tutorialShow = true;
        levelRewardGet = new bool[maxLevel];
        levelRewardGet[0] = true;

    }

    public void LoadData()
    {
        Debug.Log("Load data");

        // Saved data is used only if money was written and tutorialShow was stored as 1; a save
        // made with tutorialShow false leads to defaults on the next load.
        if (!PlayerPrefs.HasKey("money") || PlayerPrefs.GetInt("tutorialShow") != 1)
        {
            LoadDefault();
            return;
        }

        isFirstStart = PlayerPrefs.GetInt("isFirstStart") == 1 ? true : false;
        money = PlayerPrefs.GetInt("money");
        tutorialShow = PlayerPrefs.GetInt("tutorialShow") == 1 ? true : false;        
        creatureName = PlayerPrefs.GetString("creatureName");
        // Goes through the property, so a pet saved asleep restarts its sleep coroutine when this
        // runs in "main".
        isSleep = PlayerPrefs.GetInt("isSleep") == 1 ? true : false;
        selectedSkinId = PlayerPrefs.GetInt("selectedSkinId");
        // Without a stored gender the default 0 gives Male.
        gender = (PlayerGender)PlayerPrefs.GetInt("PlayerGender",0);

        for (int i = 0; i < parameters.Length; i++)
        {
            // Keys embed the array index, e.g. parameters2curValue, so reordering the array
            // reassigns saved values.
            parameters[i].SetValue(PlayerPrefs.GetInt("parameters" + i + "curValue"));
        }

        // Reads through the decrementer's static instance, not the allyDecrementer field.
        for (int i = 0; i < AllyParametersValueDectementer.instance.parameters.Length; i++)
        {
            AllyParametersValueDectementer.instance.parameters[i].curValue = (PlayerPrefs.GetInt("Allyparameters" + i + "curValue"));
        }

        for (int i = 0; i < food.Length; i++)
        {
            food[i].curCount = (PlayerPrefs.GetInt("food" + i + "curCount"));
        }

        for (int i = 0; i < levelRewardGet.Length; i++)
        {
            levelRewardGet[i] = PlayerPrefs.GetInt("levelRewardGet" + i) == 1 ? true : false;
        }

        for (int i = 0; i < shopItems.Length; i++)
        {
            shopItems[i].isBought = PlayerPrefs.GetInt("shopItems" + i + "isBought") == 1 ? true : false;
            shopItems[i].isUse = PlayerPrefs.GetInt("shopItems" + i + "isUse") == 1 ? true : false;
        }

        exp = PlayerPrefs.GetInt("exp");
        // curLevel is restored as saved, not recomputed from exp.
        curLevel = PlayerPrefs.GetInt("curLevel");
    }

    /// <summary>
    /// Sets isCanSave, which gates SaveData's ally section, then restores the button order and
    /// re-activates every ally stored as active.
    /// </summary>
    public void LoadAlly()
    {
         if(AllyController.instance)
        {
            AllyController.instance.isCanSave = true;

            for (int i = 0; i < AllyController.instance.orderOfButtons.Length; i++)
            {
                AllyController.instance.orderOfButtons[i]= (PlayerPrefs.GetInt("orderOfButtons" + (i) + "is"));
            }

            for (int i = 0; i < AllyController.instance.listOfAllies.Count; i++)
            {
                bool activated = PlayerPrefs.GetInt("ally" + i + "isActive") == 1 ? true : false;
                if (activated)
                {
                    AllyController.instance.ActivateAlly(i, true);
                }
            }
        }
    }

    void LoadDefault()
    {
        // Fresh state: no money and every parameter at its maximum.
        money = 0;

        for (int i = 0; i < parameters.Length; i++)
        {
            parameters[i].SetValue(parameters[i].maxValue);
        }
        
        Initialize();
    }

    /// <summary>
    /// Writes every field under the keys LoadData reads and flushes with PlayerPrefs.Save; most
    /// mutators here call it right after a change.
    /// </summary>
    public void SaveData()
    {
        PlayerPrefs.SetInt("isFirstStart", isFirstStart ? 1 : 0);
        PlayerPrefs.SetInt("money", money);
        PlayerPrefs.SetInt("tutorialShow", tutorialShow ? 1 : 0);
        PlayerPrefs.SetString("creatureName", creatureName);
        PlayerPrefs.SetInt("isSleep", isSleep ? 1 : 0);
        PlayerPrefs.SetInt("selectedSkinId", selectedSkinId);
        PlayerPrefs.SetInt("PlayerGender",(int)gender);

        for (int i = 0; i < parameters.Length; i++)
        {
            PlayerPrefs.SetInt("parameters" + i + "curValue", parameters[i].curValue);
        }

        for (int i = 0; i < AllyParametersValueDectementer.instance.parameters.Length; i++)
        {
            PlayerPrefs.SetInt("Allyparameters" + i + "curValue", AllyParametersValueDectementer.instance.parameters[i].curValue);
        }

        for (int i = 0; i < food.Length; i++)
        {
            PlayerPrefs.SetInt("food" + i + "curCount", food[i].curCount);
        }

        for (int i = 0; i < levelRewardGet.Length; i++)
        {
            PlayerPrefs.SetInt("levelRewardGet" + i, levelRewardGet[i] ? 1 : 0);
        }

        for (int i = 0; i < shopItems.Length; i++)
        {
            PlayerPrefs.SetInt("shopItems" + i + "isBought", shopItems[i].isBought ? 1 : 0);
            PlayerPrefs.SetInt("shopItems" + i + "isUse", shopItems[i].isUse ? 1 : 0);
        }        

        // Ally data is written only once LoadAlly has set isCanSave, so a scene that never
        // restored allies cannot overwrite their stored state.
        if (AllyController.instance && AllyController.instance.isCanSave)
        {
            for (int i = 0; i < AllyController.instance.listOfAllies.Count; i++)
            {
                // Allies whose object is inactive keep the value stored earlier.
                if(AllyController.instance.listOfAllies[i].allyGO.activeInHierarchy)
                PlayerPrefs.SetInt("ally" + i + "isActive", AllyController.instance.listOfAllies[i].isActive ? 1 : 0);
            }
            for (int i = 0; i < AllyController.instance.orderOfButtons.Length; i++)
            {
                PlayerPrefs.SetInt("orderOfButtons" + (i) + "is", AllyController.instance.orderOfButtons[i]);
            }           
        }

        PlayerPrefs.SetInt("exp", exp);
        PlayerPrefs.SetInt("curLevel", curLevel);

        PlayerPrefs.Save();
    }

    private void OnApplicationQuit()
    {
        SaveData();
    }

    public void SetTutorialShown()
    {
        tutorialShow = true;
        SaveData();
    }

    [ContextMenu("Clear")]
    public void ClearData()
    {
        // Deletes every PlayerPrefs key, the dateTime stamp included, then resets the flags
        // Initialize covers; in-memory money and parameters keep their values.
        PlayerPrefs.DeleteAll();
        Initialize();
    }

    IEnumerator CR_SleepDecrement()
    {
        while (true)
        {
            // Every sleepDecrementDelay seconds (30 by default) hunger and toilet drop by their
            // sleep amounts, each call saving; runs until the isSleep setter stops it.
            yield return new WaitForSeconds(sleepDecrementDelay);

            AddParameterValue(ParamType.Hunger, -onSleepHungerDecrement);
            AddParameterValue(ParamType.Toilet, -onSleepToiletDecrement);
        }
    }

    public void SetCreatureName(string s)
    {
        creatureName = s;
        SaveData();
       
    }
    
    /// <summary>
    /// Not saved here; isFirstStart reaches PlayerPrefs on the next SaveData.
    /// </summary>
    public void SetFirstStarted()
    {
        MainController.instance.characterControl.animator.SetTrigger("cleanEnd");
        isFirstStart = false;
        
    }

    public void AddMoney(int value)
    {
        // The sound plays before the change, and the texts refresh only in scenes with a
        // MainController.
        AudioManager.instance.PlayAddMoneySound();
        money += value;       
        SaveData();
        if(MainController.instance)
        {
            MainController.instance.menuController.UpdateMoneyTexts();
        }
    }

    public int GetMoney()
    {
        return money;
    }

    public void AddRewardForVideo()
    {
        AddMoney(moneyVideoReward);  
        AddParameterValue(ParamType.Happiness, happinesVideoReward);
    }

    public void AddParameterValue(ParamType type, int value)
    {
        // First throws InvalidOperationException when no parameter has this type; any range limit
        // lives in Parameter.AddValue.
        Parameter param = parameters.First(x => x.type == type);
        param.AddValue(value);           
        SaveData();        
    }

    public void SetParameterValue(ParamType type, int value)
    {
        Parameter param = parameters.First(x => x.type == type);
        param.SetValue(value);
        SaveData();
    }

    public void SetMaxParameterValue(ParamType type)
    {
        Parameter param = parameters.First(x => x.type == type);        
        param.SetValue(param.maxValue);
        SaveData();
    }

    public int GetParameterValue(ParamType type)
    {
        Parameter param = parameters.First(x => x.type == type);
        return param.curValue;
    }

    public bool CheckParameterValueIsMax(ParamType type)
    {
        Parameter param = parameters.First(x => x.type == type);
        // Uses >= so a value past maxValue still counts as full.
        return param.curValue >= param.maxValue;
    }

    public void AddRewardForMission()
    {
        AddMoney(moneyMissionReward);  
        AddExp(onMissionCompleteExpReward);  
        AddParameterValue(ParamType.Happiness, happinesMissionReward);
        // With an ally chosen, that ally's value gets the same happiness bonus, clamped to 0..300.
        if(indexOfAlly!=777)
        {
            var ally = AllyParametersValueDectementer.instance.parameters[indexOfAlly];
            ally.curValue = Mathf.Clamp(ally.curValue + happinesMissionReward, 0, 300);
        }
        
    }

    public void AddRewardForCreateCharacter()
    {
        AddMoney(30);
        AddExp(1);
    }

    public void AddRewardForToilet()
    {
        AddExp(onToiletExpReward);
    }

    public void AddRewardForBuyFood()
    {
        AddExp(onFoodBuyExpReward);
    }

    public void AddRewardForEat()
    {
        AddExp(onEatExpReward);
    }

    public void AddRewardForClean()
    {
        AddExp(onCleanExpReward);
    }

    public void AddRewardForBuyItem()
    {
        AddExp(onItemBuyExpReward);
    }

    public void AddExp(int value)
    {
        exp += value;

        // Scans from the highest step down, so the first step exp reaches sets the level: with
        // steps {300}, exp 320 gives curLevel 1.
        if (curLevel < expLevelSteps.Length)
        {
            for (int i = (expLevelSteps.Length - 1); i >= 0; i--)
            {
                if (exp >= expLevelSteps[i])
                {
                    int oldLevel = curLevel;
                    // The level can jump several steps at once, yet AddAlly and OnLevelUp fire
                    // once per call.
                    curLevel = i + 1;
                    if (oldLevel < curLevel)
                    {
                        // AllyController lives in "main"; elsewhere the kitty joins when it starts.
                        if (AllyController.instance)
                            AllyController.instance.AddAlly();
                        OnLevelUp();
                    }
                    break;
                }
            }
        }
        else
        {
            // Past the table: exp 700 with steps {300} and expLevelStep 200 gives 700 - 300 = 400,
            // so curLevel = 1 + 400 / 200 = 3.
            int indexOfLastData = expLevelSteps.Length - 1;

            int oldLevel = curLevel;
            int curExp = exp;

            curExp -= expLevelSteps[indexOfLastData];

            curLevel = expLevelSteps.Length;
            curLevel += curExp / expLevelStep;

            // The level is pinned at maxLevel; the level-up effects fire whenever it rises, also on
            // reaching maxLevel.
            if (curLevel > maxLevel)
            {
                curLevel = maxLevel;
            }
            if (oldLevel < curLevel)
            {                    
                if (AllyController.instance)
                    AllyController.instance.AddAlly();
                OnLevelUp();
            }
        }

        // Saved after the level change so exp and curLevel are written together.
        SaveData();

        if(MainController.instance)
        {
            MainController.instance.menuController.UpdateExpData();
        }
    }

    public void OnLevelUp()
    {
        // No popup on reaching level 1, e.g. the first 300 exp with the default table.
        if (MainController.instance != null && curLevel != 1)
        {
            MainController.instance.menuController.ShowLevelsInfoPoppupMenu();
        }

        Debug.Log("OnLevelUp");
    }

    public int GetExp()
    {
        return exp;
    }

    public float GetCurrentLevelPercant()
    {
        if (curLevel < expLevelSteps.Length)
        {
            for (int i = expLevelSteps.Length - 1; i >= 0; i--)
            {
                // Finds the band exp sits in: with steps {300}, i = 0 is taken and exp 150 gives
                // 150 / 300 = 0.5.
                if (i == 0 || exp >= expLevelSteps[i - 1])
                {
                    int prevExp = 0;
                    if (i - 1 >= 0)
                    {
                        prevExp = expLevelSteps[i - 1];
                    }     

                    return (float)(exp - prevExp) / (float)(expLevelSteps[i] - prevExp);
                }
            }
        }
        else
        {
            // Past the table, level L starts at the last step plus (L - Length) * expLevelStep:
            // level 3 with {300} and 200 starts at 700, so exp 750 gives 50 / 200 = 0.25.
            int levelDif = curLevel - expLevelSteps.Length;
            int expForPrevLevel = expLevelSteps[expLevelSteps.Length - 1] + levelDif * expLevelStep;
            return (float)(exp - expForPrevLevel) / (float)(expLevelStep);
        }

        return 0;
    }    

    public int GetCurLevel()
    {
        return curLevel;
    }

    [ContextMenu("AddExp200")]
    void AddExp200()
    {
        AddExp(200);
    }

    public static DateTime GetDateTime(string _name, DateTime _defaultValue)
    {
        // Round-trips through DateTime.ToString and DateTime.Parse, so the stored text follows the
        // current culture's format.
        return DateTime.Parse(GetString(_name, _defaultValue.ToString()));
    }

    public static void SetDateTime(string _name, DateTime _value)
    {
        SetString(_name, _value.ToString());
    }

    public static string GetString(string _name, string _defaultValue = "")
    {
        // A missing key is written with the default first, so later reads return that default.
        if (!PlayerPrefs.HasKey(_name)) SetString(_name, _defaultValue);
        return PlayerPrefs.GetString(string.Format("{0}", _name), _defaultValue);
    }

    public static void SetString(string _name, string _value)
    {
        PlayerPrefs.SetString(string.Format("{0}", _name), _value);
        PlayerPrefs.Save();
    }

    bool isFocus = false;

    void OnApplicationFocus(bool hasFocus)
    {
        if (tutorialShow)
        {

            isFocus = hasFocus;
            if (isFocus)
            {
                // With no stored stamp, today's midnight is written and used, so the first return
                // counts seconds since midnight.
                DateTime oldDate = GetDateTime("dateTime", DateTime.Today);
                TimeSpan difference = DateTime.Now - oldDate;
                Debug.Log("difference " + difference.ToString());
    
                int time = (int)difference.TotalSeconds;
                
                // Until the first start is finished, elapsed time is ignored.
                if (isFirstStart==false)
                    AddAllParametersAtOneTime(time);
                
                    }
            else
            {
                // On losing focus: stamp the time, save, and schedule a reminder.
                SetDateTime("dateTime", DateTime.Now);
                SaveData();
                SendNotification();
            }
        }
    }

    void SendNotification()
    {
        // Starts high so the smallest per-parameter delay wins.
        int min = 99999;

        for (int i = 0; i < parameters.Length; i++)
        {
            // How far curValue sits above the Normal state's threshold, minStateValue * maxValue;
            // e.g. curValue 80 with 0.3 * 100 gives 50.
            float curValuePersant = parameters[i].curValue - statesData.First(x =>x.state == (ParameterValueState.Normal)).minStateValue * parameters[i].maxValue;
            // The cast truncates before multiplying, so 50.7 gives 50 * decrementTime, matching
            // the one unit lost per decrementTime seconds in AddAllParametersAtOneTime.
            int decTime = (int)curValuePersant * parameters[i].decrementTime;
            if (min > decTime)
            {
                min = decTime;
            }
        }

        if(GM_Notifications.instance != null)
        {
            // The delay goes out as min; nothing is scheduled without a GM_Notifications instance.
            GM_Notifications.instance.SendNotification("My Blocky Cat", "Your pet needs help!", min);
        }
               
    }
    
    /// <summary>
    /// Returns indexOfAlly in both branches, so 777 still means no ally.
    /// </summary>
    public int GetAllyIndex()
    {
        if(indexOfAlly!=777)
        {
            return indexOfAlly;
        }
        return 777;
    }

     public void SetAllyIndex(int i)
    {
        indexOfAlly = i;
    }

    void AddAllParametersAtOneTime(int time)
    {
        
        // Reads the sleep flag saved at focus loss; this local hides the isSleep property.
        bool isSleep = PlayerPrefs.GetInt("isSleep") == 1 ? true : false;
        for (int i = 0; i < parameters.Length; i++)
        {
            // E.g. 600 seconds away: a sleeping pet gains 600 / 5 = 120 sleep, Cleanness is left
            // alone, and every other parameter with decrementTime 60 loses 10, Sleep included when
            // awake; each call saves.
            if (parameters[i].type == ParamType.Sleep && isSleep)
            { AddParameterValue(parameters[i].type, time/5); }
            else if(parameters[i].type == ParamType.Cleanness)
            {
                continue;
            }
            else
            {
                AddParameterValue(parameters[i].type, -time/parameters[i].decrementTime); 
            }
            
        }
    }
}
