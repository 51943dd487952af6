using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The kitties' needs, one parameter per kitty indexed by kitty id. Each started kitty's need
/// loses 1 whenever its own unscaled timer reaches that parameter's decrementTime.
/// </summary>
public class AllyParametersValueDectementer : MonoBehaviour
{
    public static AllyParametersValueDectementer instance;

    public Parameter[] parameters;

    /// <summary>
    /// Set before an activation whose kitty starts full; AllyStart clears it.
    /// </summary>
    public bool needMaxValue;

    // Kitties started since the last ResetCounter, in AllyController.marks order; the count is
    // the counter into marks.
    List<int> startedIds = new List<int>();

    float[] timers;

    void Awake()
    {
        // The first one stays the shared instance, like PlayerData on the same object.
        if (instance == null)
        {
            instance = this;
        }
        timers = new float[parameters.Length];
    }

    void Update()
    {
        for (int i = 0; i < startedIds.Count; i++)
        {
            int id = startedIds[i];
            // Unscaled time keeps needs falling even when timeScale is 0.
            timers[id] += Time.unscaledDeltaTime;
            if (timers[id] >= parameters[id].decrementTime)
            {
                timers[id] = 0;
                parameters[id].AddValue(-1);
            }
        }
    }

    /// <summary>
    /// Called before PlayerData.LoadAlly, whose activations start the kitties again from
    /// marks[0].
    /// </summary>
    public void ResetCounter()
    {
        startedIds.Clear();
    }

    /// <summary>
    /// Starts the kitty that AllyController.ActivateAlly has just added to marks, and shows its
    /// avatar on the next ally button.
    /// </summary>
    public void AllyStart()
    {
        int id = AllyController.instance.marks[startedIds.Count];
        startedIds.Add(id);
        timers[id] = 0;
        if (needMaxValue)
        {
            parameters[id].SetValue(parameters[id].maxValue);
            needMaxValue = false;
        }
        GetAva.instance.GetAvatar(id);
    }
}
