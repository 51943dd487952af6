using UnityEngine;

/// <summary>
/// Raised by NPCController.GetHit with the NPC that was hit; hit steps count it.
/// </summary>
public class BotController : MonoBehaviour {

    public System.Action<NPCController> OnBotHited;
}
