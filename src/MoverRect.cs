/*
 * Slides a RectTransform along speed while isOn is set, with curPoint tracking elapsed seconds in
 * the current direction, so min and max are times rather than distances. Each frame the position
 * moves by speed times deltaTime. At an end Cap snaps it to defaultPosition plus speed times
 * curPoint, which removes drift from frame steps, then reverses or restarts and counts useCount
 * down, firing onEnd when it runs out.
 */
using UnityEngine;

using UnityEngine.UI;

using UnityEngine.Events;

public class MoverRect : MonoBehaviour {
    RectTransform transform;

    public Vector3 speed = Vector3.right;
    public float min = -1;
    public float max = 1;
    public bool isOn = false;

    private int defaultDir = 1;
    public int dir = 1;

    public bool backNFort = true;

    public int useCount = -1;
    private int defaultUseCount = -1;

    public UnityEvent onEnd;

    private float curPoint = 0;
    private Vector3 defaultPosition;

    void Start () {
        defaultDir = dir;
        defaultUseCount = useCount;

        transform = gameObject.GetComponent<RectTransform>();
        defaultPosition = transform.localPosition;
    }

    void Update () {
        if (isOn)
        {
            // curPoint ignores the size of speed: with speed (100,0,0) and max 1 the rect reaches
            // 100 units right of its start after one second.
            curPoint += Time.deltaTime * dir;

            transform.localPosition = transform.localPosition + speed * Time.deltaTime * dir;
            if (dir > 0 && curPoint >= max)
            {
                Cap();
            }
            else if (dir < 0 && curPoint <= min)
            {
                Cap();
            }
        }
    }

    void Cap()
    {
        if (backNFort)
        {
            if (dir > 0)
            {
                curPoint = max;
            }
            else
            {
                curPoint = min;
            }
            dir *= -1;
        }
        else
        {
            if (dir > 0)
            {
                curPoint = min;
            }
            else
            {
                curPoint = max;
            }
        }

        transform.localPosition = defaultPosition + speed * curPoint;

        if (useCount < 0) {
            return;
        }
        else if (useCount > 0)
        {
            useCount--;
        }
        else
        {
            IsOn = false;
            if (onEnd != null)
            {
                onEnd.Invoke();
            }
        }
    }

    public void Reset()
    {
        dir = defaultDir;
        useCount = defaultUseCount;
        curPoint = 0;
        // Before Start the transform is null; the catch then takes the current position as
        // defaultPosition instead of moving it.
        try { transform.localPosition = defaultPosition; }
        catch
        {
            transform = gameObject.GetComponent<RectTransform>();
            defaultPosition = transform.localPosition;
        }
    }

    public bool IsOn
    {
        set { isOn = value; } get { return isOn; }
    }

    public Vector3 GetPoints
    {
        get { return new Vector3(curPoint, min, max); }
    }
}
