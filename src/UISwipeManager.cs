/*
 * Pages a ScrollRect's grid content sideways by a fixed step. OnEnable measures the grid, scrolls
 * back to the start and records left and right targets one step from the current anchored
 * position. The buttons tween the content's anchored x to a target over 0.3 seconds with iTween.
 * On completion the matching after-event fires, dragging is re-enabled and the targets are
 * recomputed from the new position. A drag does not move pages itself: a long enough swipe only
 * fires onLeftButtonCall or onRightButtonCall, so any paging from a swipe comes from whatever
 * those events invoke.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Serializable so the four event fields below appear in the inspector with their listeners; it
/// carries no arguments.
/// </summary>
[System.Serializable]
public class myFloatEvent : UnityEvent
{

}

public class UISwipeManager : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{


    public Transform content;


    private ScrollRect scrollRect;


    private SnapDirection dragDirection;
    private SnapDirection buttonDirection;


    private GridLayoutGroup gridLayoutGroup;


    /// <summary>
    /// One page step: N columns of cells plus N spacings; with a cell 200 wide, spacing 20 and one
    /// column per snap, it is 220.
    /// </summary>
    private float indexOffset;
    private float contentChildCount;
    private float contentSize;

    private Vector3 startPosition;
    private Vector3 currentPosition;
    private Vector3 endPosition;
    private Vector3 leftPosition;
    private Vector3 rightPosition;

    /// <summary>
    /// How many grid columns one snap moves; it feeds both the step size and the page width.
    /// </summary>
    public int numberOfColumnsInOneSnap = 1;

    private bool isdraging;

    private bool canDrag;

    private Vector2 dragStartPos, dragEndPos;

    [SerializeField]
    public myFloatEvent afterLeftButtonCall;
    [SerializeField]
    public myFloatEvent afterRightButtonCall;
    [SerializeField]
    public myFloatEvent onLeftButtonCall;
    [SerializeField]
    public myFloatEvent onRightButtonCall;

    void Awake()
    {

    }

    private void OnEnable()
    {
        SetValuesOnAwake();
        SetValueOnEnable();

    }

    // Use this for initialization
    void Start()
    {

    }


    private void SetValuesOnAwake()
    {
        scrollRect = this.gameObject.GetComponent<ScrollRect>();
        gridLayoutGroup = content.GetComponent<GridLayoutGroup>();
        contentChildCount = content.childCount;
        // Treats the children as two rows: seven children give 7 / 2 = 3.5, rounded up to 4
        // columns, so with cell 200, spacing 20 and padding 10 on each side the width is 800 + 60
        // + 20 = 880.
        contentSize = gridLayoutGroup.cellSize.x * Mathf.CeilToInt(contentChildCount / 2) + gridLayoutGroup.spacing.x * (Mathf.CeilToInt(contentChildCount / 2) - 1) + gridLayoutGroup.padding.right + gridLayoutGroup.padding.left;
        startPosition = content.GetComponent<RectTransform>().anchoredPosition;
        endPosition = new Vector3(-1 * (contentSize - (gridLayoutGroup.cellSize.x * numberOfColumnsInOneSnap + gridLayoutGroup.spacing.x * (numberOfColumnsInOneSnap - 1))), content.parent.GetComponent<RectTransform>().anchoredPosition.y, 0);
        indexOffset = gridLayoutGroup.cellSize.x * numberOfColumnsInOneSnap + gridLayoutGroup.spacing.x * numberOfColumnsInOneSnap;
    }

    private void SetValueOnEnable()
    {
        canDrag = true;
        isdraging = false;
        // Reset to the first page so the targets below are measured from the start of the content.
        scrollRect.horizontalNormalizedPosition = 0;
        CalculatePositions();
    }


    public void CalculatePositions()
    {
        currentPosition = content.transform.localPosition;

        var tempPosition = content.GetComponent<RectTransform>().anchoredPosition;

        // With the content at x 0 and a step of 220, the left target is -220 and the right target
        // is 220.
        leftPosition = new Vector3(tempPosition.x - indexOffset, tempPosition.y, 0);
        rightPosition = new Vector3(tempPosition.x + indexOffset, tempPosition.y, 0);
    }


    private void SnapDetected(SnapDirection _dragDirection)
    {
        // Halts any running tween and the scroll's inertia so the snap starts from where the
        // content is now.
        iTween.Stop();
        scrollRect.StopMovement();
        if (_dragDirection == SnapDirection.RIGHT)
        {
            MoveAnchored(content.GetComponent<RectTransform>().anchoredPosition.x, rightPosition.x, 0.3f);
        }
        else if (_dragDirection == SnapDirection.LEFT)
        {
            MoveAnchored(content.GetComponent<RectTransform>().anchoredPosition.x, leftPosition.x, 0.3f);
        }
    }

    void MoveAnchored(float _from, float _to, float _time)
    {
        iTween.ValueTo(gameObject, iTween.Hash("from", _from, "to", _to, "time", _time, "onupdatetarget", this.gameObject, "onupdate", "CurrentValue", "easetype", iTween.EaseType.linear, "oncomplete", "ObjectMovmentComplete", "oncompletetarget", this.gameObject));
    }
    /// <summary>
    /// iTween calls this by name each step; only x changes, so the content's vertical position is
    /// kept.
    /// </summary>
    void CurrentValue(float newValue)
    {
        var tempPosition = content.GetComponent<RectTransform>().anchoredPosition;
        content.GetComponent<RectTransform>().anchoredPosition = new Vector2(newValue, tempPosition.y);
    }

    void MoveObject(Vector3 _pos, float _time, GameObject _obj, bool _islocal)
    {
        canDrag = false;
        scrollRect.enabled = false;
        iTween.MoveTo(_obj, iTween.Hash("position", _pos, "islocal", _islocal, "time", _time, "easetype", iTween.EaseType.linear, "oncomplete", "ObjectMovmentComplete", "oncompletetarget", this.gameObject));
    }

    /// <summary>
    /// iTween calls this by name when a snap ends; the targets are recomputed so the next press
    /// moves one more page from here.
    /// </summary>
    void ObjectMovmentComplete()
    {
        if (buttonDirection == SnapDirection.RIGHT)
        {
            afterRightButtonCall.Invoke();
        }
        else if (buttonDirection == SnapDirection.LEFT)
        {
            afterLeftButtonCall.Invoke();
        }
        canDrag = true;
        scrollRect.enabled = true;
        CalculatePositions();
    }

    public void RightButtonIsPressed()
    {
        buttonDirection = SnapDirection.RIGHT;
        // The right button moves the content toward the left target (x decreases) to bring the
        // next page into view, while buttonDirection remembers which button it was for the
        // after-event.
        SnapDetected(SnapDirection.LEFT);
    }

    public void LeftButtonIsPressed()
    {
        buttonDirection = SnapDirection.LEFT;
        SnapDetected(SnapDirection.RIGHT);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (canDrag)
        {


            isdraging = true;
            iTween.Stop(content.gameObject);
            StopAllCoroutines();
            dragStartPos = eventData.position;

            // The first drag delta fixes the direction: positive x means the pointer started
            // moving right.
            if (eventData.delta.x > 0)
            {
                dragDirection = SnapDirection.RIGHT;
            }
            else if (eventData.delta.x < 0)
            {
                dragDirection = SnapDirection.LEFT;
            }
            else
            {
                // A start with no horizontal movement records no direction, so a drag that also
                // ends still fires nothing.
                dragDirection = SnapDirection.NULL;
            }

        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (canDrag)
        {
            isdraging = false;
            dragEndPos = eventData.position;

            // Positive when the pointer moved left; for example, a start at 600 and an end at 300
            // give 300, past the 175 threshold.
            float dis = dragStartPos.x - dragEndPos.x;

            if (dis > 175 || dis < -175)
            {
                // If the last frame had no movement, the direction seen at drag start decides; a
                // leftward start fires onRightButtonCall, like the right button.
                if (eventData.delta.x == 0)
                {
                    if (dragDirection == SnapDirection.LEFT)
                    {
                        onRightButtonCall.Invoke();
                    }
                    else if (dragDirection == SnapDirection.RIGHT)
                    {
                        onLeftButtonCall.Invoke();
                    }
                }
                else if (eventData.delta.x >= 2)
                {
                    onLeftButtonCall.Invoke();
                }
                else if (eventData.delta.x <= -2)
                {
                    onRightButtonCall.Invoke();
                }
            }

        }
    }

}
