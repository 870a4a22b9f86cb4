/*
 * Turns pointer drags on a UI panel into a per-frame vector: the handlers take BaseEventData, the
 * form EventTrigger callbacks use; Drag adds up movement since the last point, and Update
 * publishes the sum as currentVector and clears it, so currentVector holds only one frame's
 * motion. Instance finds the panel once and caches it.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class ControlsPanel : MonoBehaviour
{
    private static ControlsPanel instance;
    public Vector3 currentVector;
    public Transform moveTarget;
    public Transform moveTargetX;
    public float multiplier = 5;
    private Vector2 deltaVector2;
    private Vector2 lastPoint;


    public static ControlsPanel Instance {
        get {
            if (instance == null)
            {
                instance = FindObjectOfType<ControlsPanel>();
            }
            return instance;
        }
    }

    public bool active { get; private set; }

    public void PointerDown(BaseEventData eventData)
    {
        var pointerData = eventData as PointerEventData;
        lastPoint = pointerData.position;
        active = true;
    }

    public void Drag(BaseEventData eventData)
    {
        var pointerData = eventData as PointerEventData;
        // The delta is last minus current, so dragging from x 100 to x 120 adds -20: the sign is
        // opposite to the pointer's motion.
        deltaVector2 += lastPoint - pointerData.position;
        lastPoint = pointerData.position;
        active = true;
    }

    public void PointerExit(BaseEventData eventData)
    {
        active = false;
        currentVector = Vector3.zero;
    }

    public void Update()
    {
        currentVector = deltaVector2;
        deltaVector2 = Vector2.zero;
    }
}
