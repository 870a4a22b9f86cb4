using UnityEngine;
using UnityEngine.UI;

public class PinchZoom : MonoBehaviour
{

    public float perspectiveZoomSpeed = 0.5f;
    public float orthoZoomSpeed = 0.5f;
    public float minZoom = 1;
    public float maxZoom = 7;

    public float screenScale;

    public ScrollRect scrollRect;
    RectTransform rect;

    void Awake()
    {
        screenScale = Screen.width; // Use this for scaling so pinch zoom can have the same effect regardless of screen resolution
        rect = GetComponent<RectTransform>();
    }

    void Update()
    {
        if (Input.touchCount == 2) // If there are two touches on the device...
        {
            scrollRect.enabled = false;

            // Store both touches.
            Touch touchZero = Input.GetTouch(0);
            Touch touchOne = Input.GetTouch(1);

            // Find the position in the previous frame of each touch.
            Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
            Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

            // Find the magnitude of the vector (the distance) between the touches in each frame.
            float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
            float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

            // Find the difference in the distances between each frame.
            float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

            Vector2 multScreenSize = rect.anchoredPosition / this.transform.localScale.x;

            this.transform.localScale -= Vector3.one * deltaMagnitudeDiff * orthoZoomSpeed / screenScale;

            if (this.transform.localScale.x > maxZoom)
            {
                this.transform.localScale = Vector3.one * maxZoom;
            }
            else if (this.transform.localScale.x < minZoom)
            {
                this.transform.localScale = Vector3.one * minZoom;
            }

            rect.anchoredPosition = multScreenSize * this.transform.localScale.x;
        }
        else
        {
            scrollRect.enabled = true;
        }
    }
}
