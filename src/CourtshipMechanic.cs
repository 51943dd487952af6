/*
 * Base for the minigame mechanics. Activate subscribes to the dragged object's press and release,
 * a press sets isActive, and Update then calls the overridable Engine each frame until release.
 */
using UnityEngine;

public class CourtshipMechanic : MonoBehaviour
{
    public DraggedObject draggedObject;
    public bool isActive;
    public float stageProgressValueIncrement = 0.05f;
    public virtual void Activate()
    {
        draggedObject.onMouseDown += StartEngine;
        draggedObject.onMouseUp += EndEngine;      
    }
    /// <summary>
    /// Unsubscribes, stops the engine and forces a release, so the dragged object snaps back when
    /// the stage object is switched off.
    /// </summary>
    protected virtual void OnDisable()
    {
        draggedObject.onMouseDown -= StartEngine;
        draggedObject.onMouseUp -= EndEngine;
        EndEngine();
        if (draggedObject.isMouseDown)
        {
            draggedObject.OnMouseUp();
        }
    }
    public virtual void StartEngine()
    {
        isActive = true;
    }
    public virtual void EndEngine()
    {
        isActive = false;
    }
    protected virtual void Update()
    {
        if (isActive)
        {
            Engine();
        }
    }
    protected virtual void Engine()
    {

    }
}
