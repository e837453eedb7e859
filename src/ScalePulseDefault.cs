/*
 * Pulses the local scale around its starting size while isOn. Each second the scale changes by
 * speed and curPoint by one. At min or max the scale snaps to defaultScale + speed × bound before
 * the direction flips. Reset sets curPoint to zero and dir to 1 and restores the starting scale;
 * if it runs before Start, it records the current scale as the default instead.
 */
using UnityEngine;

public class ScalePulseDefault : MonoBehaviour {

    public Vector3 speed = Vector3.one;
    public float min = -1f, max = 1f;
    private int dir = 1;

    private float curPoint;
    public bool isOn;
    private Vector3 defaultScale;
    private Transform transform;

    void Start()
    {
        transform = gameObject.transform;
        defaultScale = transform.localScale;
    }
    void Update()
    {
        if(isOn)
        {
            curPoint += Time.deltaTime * dir;
            // For example, speed (1,1,1) with max 1 grows a unit cube to size 2.
            transform.localScale += speed * Time.deltaTime * dir;

            if (dir > 0 && curPoint >= max)
            {
                curPoint = max;
                transform.localScale = defaultScale + speed * max;
                dir *= -1;
            }
            else if (dir < 0 && curPoint <= min)
            {
                curPoint = min;
                transform.localScale = defaultScale + speed * min;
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
            transform.localScale = defaultScale;
        }
        catch
        {
            transform = gameObject.transform;
            defaultScale = transform.localScale;
        }
    }

    public bool IsOn { get { return isOn; } set { isOn = value; } }
    public Vector3 GetPoints { get { return new Vector3(curPoint, min, max); } }
}
