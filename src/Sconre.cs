/*
 * Plays a snore sound through AudioManager at random 2 to 6 second intervals from a looping
 * coroutine. The first Sconre to wake becomes the shared instance. StartCoroutine begins the loop,
 * and StopCoroutine silences and ends it.
 */
using System.Collections;
using UnityEngine;

public class Sconre : MonoBehaviour
{
    public static Sconre instance;
    private Coroutine snoreCoroutine;
    public bool stopCour;
    private float minSnoreTime = 2.0f;
    private float maxSnoreTime = 6.0f;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    public void StartCoroutine()
    {
       // This call resolves to MonoBehaviour's IEnumerator overload, and keeping the handle lets
       // StopCoroutine end this loop.
       snoreCoroutine = StartCoroutine(SnoreCoroutine());
    }
    public void StopCoroutine()
    {
        Debug.Log("huswgewhuiwnge");
        // The flag also mutes a loop whose handle was overwritten by a second start.
        stopCour = true;
        if (snoreCoroutine != null)
        {
            StopCoroutine(snoreCoroutine);
            snoreCoroutine = null;
        }
    }
    public IEnumerator SnoreCoroutine()
    {
        while (true)
        {
            // Ждем случайное время в указанном диапазоне
            yield return new WaitForSeconds(Random.Range(minSnoreTime, maxSnoreTime));

            // Если условие выполняется, воспроизводим звук храпа
            if (!stopCour)
            {
                AudioManager.instance.PlaySnoreSound();
            }
        }
    }
}
