/*
 * Runs the washing stage. A held, non-draggable hose turns on spray particles and audio, and each
 * frame a forward box cast counts progress on NPC or Bubble hits, removing any bubble it strikes.
 */
using UnityEngine;

public class Wash : CourtshipMechanic
{
    public GameObject washParticleSystem;
    public Transform raycasterTransform;
    RaycastHit hit;
    public override void Activate()
    {
        base.Activate();
        // Dragging stays off while this stage is active; OnDisable turns it back on so the object
        // is draggable after this stage.
        draggedObject.isDraggable = false;
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        draggedObject.isDraggable = true;
    }
    void SetActiveParticles(bool value)
    {
        washParticleSystem.SetActive(value);
    }
    public override void StartEngine()
    {
        base.StartEngine();
        SetActiveParticles(true);
        AudioManager.instance.SetPlayerWashAudio(true);
    }
    public override void EndEngine()
    {
        base.EndEngine();
        SetActiveParticles(false);
        AudioManager.instance.SetPlayerWashAudio(false);
    }
    protected override void Engine()
    {
        // The cast box is 0.6 units wide (half-extents 0.3) and reaches 10 units; at most one
        // bubble is destroyed per frame.
        if (Physics.BoxCast(raycasterTransform.position, Vector3.one * 0.3f, raycasterTransform.forward, out hit, Quaternion.identity, 10,1 << LayerMask.NameToLayer("NPC") | 1 << LayerMask.NameToLayer("Bubble"), QueryTriggerInteraction.Collide))
        {
            MainController.instance.courtshipController.AddStageProgressValue(stageProgressValueIncrement);

            if (hit.collider.CompareTag("Bubble"))
            {
                Destroy(hit.collider.gameObject);
            }
        }
    }
}
