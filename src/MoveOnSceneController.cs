/*
 * Switches scenes by toggling the GameObjects listed for each scene. ShowScene first hides the
 * listed objects of every scene, then enables the chosen scene's objects, records its type and
 * raises sceneChanged.
 */
using System;
using UnityEngine;

public class MoveOnSceneController : MonoBehaviour
{
    public SceneInfo[] sceneInfos;

    public Action sceneChanged;
    public SceneType curSceneType = SceneType.Main;
    public void ShowScene(int id)
    {
        // Hiding first means an object listed under two scenes still ends up active when either of
        // them is shown.
        HideAllSceneObject();
        // Taken from the inspector data, so any curSceneType a caller set just before is
        // overwritten here.
        curSceneType = sceneInfos[id].type;
        
        for (int i = 0; i < sceneInfos[id].activateAtStartGOs.Length; i++)
        {
            sceneInfos[id].activateAtStartGOs[i].SetActive(true);
            if (sceneInfos[id].activateAtStartGOs[i].GetComponent<EventZone>())
            {
                sceneInfos[id].activateAtStartGOs[i].GetComponent<EventZone>().SetActiveOnEnterObjects(false);
            }
        }

        if (sceneChanged != null)
        {
            sceneChanged();
        }
    }

    public void HideAllSceneObject()
    {
        for (int i = 0; i < sceneInfos.Length; i++)
        {
            for (int j = 0; j < sceneInfos[i].activateAtStartGOs.Length; j++)
            {
                sceneInfos[i].activateAtStartGOs[j].SetActive(false);
            }
        }
    }
}
