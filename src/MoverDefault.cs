/*
 * Slides an object along speed from its starting local position while isOn, with curPoint counting
 * seconds of travel between min and max. At each bound Cap either bounces back (backNFort) or
 * jumps to the opposite bound and keeps the same direction, then counts down useCount. A negative
 * useCount loops forever; when useCount reaches zero the mover stops and fires onEnd. Start
 * records dir, useCount and position so Reset can restore them.
 */
using UnityEngine;
using UnityEngine.Events;

public class MoverDefault : MonoBehaviour {

    public Vector3 speed = Vector3.right;
    public float min = -1f, max = 1f;
    private int defaultDir = 1;
    public int dir = 1;
    public bool backNFort = true;
    public int useCount = -1;
    private int defaultUseCount = -1;

    public bool isOn ;
    private float curPoint;
    private Vector3 defaultPosition;
    private Transform transform;
    public UnityEvent onEnd;

    void Start()
    {
        defaultDir = dir;
        defaultUseCount = useCount;
        transform = gameObject.GetComponent<Transform>();
        defaultPosition = transform.localPosition;
    }
    void Update()
    {
        if(isOn)
        {
            // Because curPoint is seconds, the position stays near defaultPosition + speed ×
            // curPoint. For example, min -1 and max 1 moves one speed length either side of the
            // start.
            curPoint += Time.deltaTime * dir;
            transform.localPosition += speed * Time.deltaTime * dir;

            if(dir > 0 && curPoint >= max)
            {
                Cap();
            }
            else if(dir < 0 && curPoint <= min)
            {
                Cap();
            }
        }
    }

    void Cap()
    {
        if (backNFort)
        {
            if (dir > 0) curPoint = max;
            else curPoint = min;
            dir *= -1;
        }
        else if (dir > 0) curPoint = min;
        else curPoint = max;

        // Setting the position from curPoint, rather than adding, removes the overshoot of the
        // last frame.
        transform.localPosition = defaultPosition + speed * curPoint;
        // With useCount 2 the object passes two bounds, decrementing each time, and stops at the
        // third.
        if (useCount >= 0)
        {
            if(useCount > 0)
            {
                --useCount;
            }
            else
            {
                IsOn = false;
                if (onEnd != null) onEnd.Invoke();
            }
        }
    }

    public void Reset()
    {
        dir = defaultDir;
        useCount = defaultUseCount;
        curPoint = 0;
        try
        {
            transform.localPosition = defaultPosition;
        }
        catch
        {
            transform = gameObject.GetComponent<Transform>();
            defaultPosition = transform.localPosition;
        }
    }

    public bool IsOn { get { return isOn; } set { isOn = value; } }
    public Vector3 GetPoints { get { return new Vector3(curPoint, min, max); } }
}
