/*
 * Runs the soap-sponge stage. While the sponge is held, Engine raycasts up to 15 units from the
 * cursor, including triggers, and reports progress for each frame it hits a bubble or a bubble
 * surface.
 */
using UnityEngine;

public class Soaping : CourtshipMechanic
{
    public Transform raycasterTransform;
    public Transform spongeModelTransform;
    public GameObject bubblePrefab;
    RaycastHit hit;
    float timer;
    public float timeToAddBubble = 1f;

    public override void StartEngine()
    {
        base.StartEngine();
    }
    public override void EndEngine()
    {
        base.EndEngine();
    }
    protected override void Engine()
    {
        var ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        if (Physics.Raycast(ray, out hit, 15f, 1 << LayerMask.NameToLayer("BubblePlace") | 1 << LayerMask.NameToLayer("Bubble"), QueryTriggerInteraction.Collide))
        {
            // Bubbles spawn only on non-bubble surfaces. The timer adds up hit time, so a
            // timeToAddBubble of 1 adds one bubble per second, parented to the hit object.
            if (!hit.collider.CompareTag("Bubble"))
            {
                timer += Time.deltaTime;
                if (timer >= timeToAddBubble)
                {
                    timer = 0;
                    AddBubble(hit.point,hit.collider.transform);
                }
            }

            MainController.instance.courtshipController.AddStageProgressValue(stageProgressValueIncrement);
        }
        else
        {

        }
    }

    private void AddBubble(Vector3 position, Transform parent)
    {
        Instantiate(bubblePrefab, position, Quaternion.identity, parent);
    }
}
