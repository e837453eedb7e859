using UnityEngine;

using UnityEngine.UI;

using UnityEngine.Events;

/// <summary>
/// Grows and shrinks a RectTransform's scale by speed per second while isOn is set, using curPoint
/// as seconds between min and max. At each end Cap snaps the scale to defaultScale plus speed times
/// curPoint, then reverses or restarts the sweep and counts useCount down. A negative count never
/// ends, and a cap at count zero switches off and fires onEnd. Reset restores dir, count and the
/// starting scale.
/// </summary>
public class ScalePulseRect : MonoBehaviour {
    RectTransform transform;

    public Vector3 speed = Vector3.one;
    /// <summary>
    /// Example: with scale 1, speed (1,1,1), min -1 and max 1 the scale runs between 0 and 2.
    /// </summary>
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
    private Vector3 defaultScale;

    void Start () {
        defaultDir = dir;
        defaultUseCount = useCount;

        transform = gameObject.GetComponent<RectTransform>();
        defaultScale = transform.localScale;
    }

    void Update () {
        if (isOn)
        {
            curPoint += Time.deltaTime * dir;

            transform.localScale = transform.localScale + speed * Time.deltaTime * dir;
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

        transform.localScale = defaultScale + speed * curPoint;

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
        // When Reset precedes Start the transform is null; the catch fetches it and records the
        // current scale as the default.
        try { transform.localScale = defaultScale; }
        catch
        {
            transform = gameObject.GetComponent<RectTransform>();
            defaultScale = transform.localScale;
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
