/*
 * Lets the player drag an object with the mouse. While pressed, it follows the cursor at distance
 * 2 along the camera ray; on release, it snaps back to its start position, announcing both through
 * its actions.
 */
using UnityEngine;

public class DraggedObject : MonoBehaviour
{
    public System.Action onMouseDown;
    public System.Action onMouseUp;
    Transform transform;
    public bool isMouseDown;
    public bool isDraggable = true;
    Vector3 startPosition;
    void Awake()
    {
        transform = GetComponent<Transform>();
    }

    void Update()
    {
        if (isMouseDown && isDraggable)
        {
            DragObject();
        }
    }

    void DragObject()
    {
        transform.position = GetWorldPositionOnPlane(Input.mousePosition, 2);
    }

    void OnMouseDown()
    {
        startPosition = transform.localPosition;
        isMouseDown = true;
        onMouseDown?.Invoke();
    }

    /// <summary>
    /// Public so mechanics can force a release.
    /// </summary>
    public void OnMouseUp()
    {
        isMouseDown = false;
        transform.localPosition = startPosition;
        onMouseUp?.Invoke();
    }

    public Vector3 GetWorldPositionOnPlane(Vector3 screenPosition, float z)
    {
        Ray ray = Camera.main.ScreenPointToRay(screenPosition);
        return ray.GetPoint(z);
    }
}
