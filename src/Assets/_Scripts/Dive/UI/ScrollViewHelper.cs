/*
 * Pages a horizontal ScrollRect left or right by a fixed number of items, easing the view toward a
 * normalized target. Start counts the items, either the content's children or those of its first
 * child, and reads the starting position. ScrollLeft and ScrollRight then move that shared target
 * by itemsPerScroll/totalItems, clamp it to 0..1, and restart a single easing coroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ScrollViewHelper : MonoBehaviour
{
    public ScrollRect scrollRect;
    public int itemsPerScroll = 3, totalItems;
    public bool contentIsChild = true;
    float scrollTarget;
    Coroutine moveScrollCoroutine;

    void Start()
    {
        if (scrollRect == null)
        {
            scrollRect = GetComponent<ScrollRect>();
        }
        if (contentIsChild)
        {
            totalItems = scrollRect.content.GetChild(0).childCount;
        }
        else
        {
            totalItems = scrollRect.content.childCount;
        }
        scrollTarget = scrollRect.horizontalNormalizedPosition;
    }

    public void ScrollRight()
    {
        // Example: 3 items per scroll over 12 items moves the target by 0.25 of the scroll range.
        scrollTarget += (float)itemsPerScroll / (float)totalItems;
        if (scrollTarget > 1)
        {
            scrollTarget = 1;

        }
        MoveScroll();
    }

    public void ScrollLeft()
    {
        scrollTarget -= (float)itemsPerScroll / (float)totalItems;
        if (scrollTarget < 0)
        {
            scrollTarget = 0;
        }
        MoveScroll();
    }

    void MoveScroll()
    {
        // Stopping the running coroutine keeps two easings from fighting over the position.
        if (moveScrollCoroutine != null)
        {
            StopCoroutine(moveScrollCoroutine);
        }
        moveScrollCoroutine = StartCoroutine(MoveScrollCoroutine());
    }

    IEnumerator MoveScrollCoroutine()
    {
        float distance = float.PositiveInfinity;
        // Each frame closes half the remaining gap; the loop ends once within 0.01 of the target,
        // without snapping onto it.
        while (scrollRect.horizontalNormalizedPosition != scrollTarget && distance > 0.01f)
        {
            scrollRect.horizontalNormalizedPosition = Mathf.Lerp(scrollRect.horizontalNormalizedPosition, scrollTarget, 0.5f);
            distance = Mathf.Abs(scrollTarget - scrollRect.horizontalNormalizedPosition);
            yield return 0;
        }
    }
}
