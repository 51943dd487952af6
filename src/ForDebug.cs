/*
 * Turns each listed object on in development builds and off in release builds, once at start.
 */
using UnityEngine;
public class ForDebug : MonoBehaviour
{

    public GameObject [] activateIsDebugObjects;
    // Use this for initialization
    void Start()
    {
        for(int i=0; i <activateIsDebugObjects.Length;i++)
        {
            activateIsDebugObjects[i].SetActive(Debug.isDebugBuild);
        }        
    }    	
}
