/*
 * Rocks the object's local rotation back and forth around its starting angles while isOn. curPoint
 * counts seconds between min and max, and speed is in degrees per second. At each bound the angles
 * snap to defaultAngles + speed × bound, removing the overshoot of the last frame, and the
 * direction flips. Reset returns to the starting angles with dir 1.
 */
using UnityEngine;

public class RotationerDefault : MonoBehaviour {

    public Vector3 speed = Vector3.forward;
    public float min = -1f, max = 1f;
    private int dir = 1;

    public bool isOn;
    private float curPoint;
    private Vector3 defaultAngles;
    private Transform transform;

    void Start()
    {
        transform = gameObject.transform;
        defaultAngles = transform.localEulerAngles;
    }
    void Update()
    {
        if(isOn)
        {
            // For example, speed (0,0,30) with min -1 and max 1 swings 30 degrees either side of
            // the start.
            curPoint += Time.deltaTime * dir;
            transform.Rotate(speed * Time.deltaTime * dir);

            if(dir > 0 && curPoint >= max)
            {
                curPoint = max;
                transform.localEulerAngles = defaultAngles + speed * max;
                dir *= -1;
            }
            else if(dir < 0 && curPoint <= min)
            {
                curPoint = min;
                transform.localEulerAngles = defaultAngles + speed * min;
                dir *= -1;
            }
        }
    }

    public void Reset()
    {
        dir = 1;
        curPoint = 0;
        try
        {
            transform.localEulerAngles = defaultAngles;
        }
        catch
        {
            transform = gameObject.transform;
            defaultAngles = transform.localEulerAngles;
        }

    }

    public bool IsOn { get { return isOn; } set { isOn = value; } }
    public Vector3 GetPoints { get { return new Vector3(curPoint, min, max); } }
}
