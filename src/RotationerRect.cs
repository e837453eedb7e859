/*
 * Rocks a RectTransform's rotation back and forth by speed degrees per second while isOn is set,
 * with curPoint counting seconds between min and max. There is no use count or end event: each end
 * snaps the angles to defaultAngles plus speed times that end and reverses dir, so it swings until
 * isOn is cleared.
 */
using UnityEngine;

using UnityEngine.UI;

public class RotationerRect : MonoBehaviour {
    RectTransform transform;

    public Vector3 speed = Vector3.forward;
    public float min = -1;
    public float max = 1;
    public bool isOn = false;

    private int dir = 1;
    private float curPoint = 0;
    private Vector3 defaultAngles;

    void Start () {
        transform = gameObject.GetComponent<RectTransform>();
        defaultAngles = transform.localEulerAngles;
    }

    void Update () {
        if (isOn)
        {
            curPoint += Time.deltaTime * dir;

            transform.Rotate(speed * Time.deltaTime * dir);
            if (dir > 0 && curPoint >= max)
            {
                curPoint = max;
                // Example: speed (0,0,30) and max 1 leave the z angle 30 degrees past its start.
                transform.localEulerAngles = defaultAngles + speed * max;
                dir *= -1;
            }
            else if (dir < 0 && curPoint <= min)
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
        try { transform.localEulerAngles = defaultAngles; }
        catch
        {
            transform = gameObject.GetComponent<RectTransform>();
            defaultAngles = transform.localEulerAngles;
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
