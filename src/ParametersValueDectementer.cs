/*
 * Lowers each parameter by one point whenever its own real-time timer reaches its decrementTime,
 * but only while decrementing is switched on.
 */
using UnityEngine;

[System.Serializable]
public class ParameterState
{
    public ParameterValueState state;
    public float minStateValue;
    public Color stateIndicatorColor;
}

public class ParametersValueDectementer : MonoBehaviour
{
    public Parameter[] parameters;

    float[] timers;

    bool isDecremented;

    // Use this for initialization
    void Start()
    {
        // Sized once, one per parameter, so the parameters array must keep its length after Start.
        timers = new float[parameters.Length];
    }

    void Update()
    {
        if (isDecremented)
            for (int i = 0; i < parameters.Length; i++)
            {
                // Unscaled time keeps counting even when Time.timeScale is 0.
                timers[i] += Time.unscaledDeltaTime;
                if (timers[i] >= parameters[i].decrementTime)
                {
                    // A decrementTime of 0 never decrements. Otherwise the reset drops any
                    // overshoot, so at most one point is lost per frame.
                    if(parameters[i].decrementTime == 0)
                        continue;
                    timers[i] = 0;
                    parameters[i].AddValue(-1);
                }
            }
    }

    /// <summary>
    /// Включить или выключить уменьшение значений параметров
    /// </summary>
    /// <param name="value">true — уменьшать значения, false — остановить</param>
    public void SetDecrementedValue(bool value)
    {
        isDecremented = value;
    }
}
