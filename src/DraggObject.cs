/*
 * Lets a UI item follow the pointer while dragged and snaps it back afterward; if it is released
 * inside the drop zone's rectangle, the parent FoodUIElement is told. The start position and
 * parent are captured once in Awake and restored on every drop.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DraggObject : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private new Transform transform;

    private RectTransform rectTransform;

    private Vector3 startPosition;

    public Transform rootObjectTransform;
    private Transform startParent;

    public RectTransform dropZoneTransform;

    private void Awake()
    {
        transform = GetComponent<Transform>();
        rectTransform = GetComponent<RectTransform>();

        startPosition = rectTransform.anchoredPosition;
        startParent = transform.parent;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        transform.SetParent( rootObjectTransform );
    }

    public void OnDrag(PointerEventData eventData)
    {
        transform.position = Input.mousePosition;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // The item goes back under its original parent before the check, so the zone test reads
        // anchoredPosition in that parent's space; the position is reset only after the check.
        transform.SetParent( startParent );
        transform.SetSiblingIndex( 1 );

        CheckIsInDropZone( rectTransform.anchoredPosition );

        rectTransform.anchoredPosition = startPosition;     
    }

    /// <summary>
    /// Strict bounds test against a box centred on the zone's anchoredPosition with half its
    /// sizeDelta each way; for a zone at (0,0) sized (100,50), x must lie in (-50,50) and y in
    /// (-25,25), edges excluded.
    /// </summary>
    private void CheckIsInDropZone( Vector3 position )
    {
        if( position.x > dropZoneTransform.anchoredPosition.x - dropZoneTransform.sizeDelta.x * .5f )
        {
            if( position.x < dropZoneTransform.anchoredPosition.x + dropZoneTransform.sizeDelta.x * .5f )
            {
                if( position.y > dropZoneTransform.anchoredPosition.y - dropZoneTransform.sizeDelta.y * .5f )
                {
                    if( position.y < dropZoneTransform.anchoredPosition.y + dropZoneTransform.sizeDelta.y * .5f )
                    {
                        GetComponentInParent<FoodUIElement>().OnDropAtZone();
                    }
                }
            }
        }
    }
}
