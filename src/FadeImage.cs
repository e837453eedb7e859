/*
 * Animates the alpha of the Image on the same object between min and max at speed per second while
 * isOn is set. On reaching an end, Cap either reverses direction (backNFort) or jumps back to the
 * far end to repeat the same sweep, and counts down useCount. A negative count loops forever, and
 * when the count is already zero the fade stops and onEnd fires. Reset restores the direction,
 * count and alpha captured in Start.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.Events;

public class FadeImage : MonoBehaviour {
    public float min = 0;
    public float speed = 1;
    public float max = 1;
    public float defaultPoint = 1;
    public bool isOn = false;

    private int defaultDir = 1;
    public int dir = 1;

    public bool backNFort = true;

    /// <summary>
    /// Example: useCount 2 lets the fade reach an end three times; the first two hits count it down
    /// to 0 and the third stops it.
    /// </summary>
    public int useCount = -1;
    private int defaultUseCount = -1;

    public UnityEvent onEnd;

    private float curPoint = 0;
    Image myImage;

    void Start () {
        defaultDir = dir;
        defaultUseCount = useCount;

        myImage = gameObject.GetComponent<Image>();
        curPoint = defaultPoint;
        myImage.color = new Color(myImage.color.r, myImage.color.g, myImage.color.b, curPoint);
    }

    void Update () {
        if (isOn)
        {
            curPoint += Time.deltaTime * dir * speed;

            myImage.color = new Color(myImage.color.r, myImage.color.g, myImage.color.b, curPoint);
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
            // Without backNFort dir keeps its sign, so the value restarts at the end it came from.
            if (dir > 0)
            {
                curPoint = min;
            }
            else
            {
                curPoint = max;
            }
        }
        myImage.color = new Color(myImage.color.r, myImage.color.g, myImage.color.b, curPoint);

        if (useCount < 0) {
            return;
        }
        else if(useCount > 0)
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
        curPoint = defaultPoint;
        // If Reset runs before Start, myImage is still null and the catch fetches the Image first.
        try { myImage.color = new Color(myImage.color.r, myImage.color.g, myImage.color.b, curPoint); }
        catch
        {
            myImage = gameObject.GetComponent<Image>();
            curPoint = defaultPoint;
            myImage.color = new Color(myImage.color.r, myImage.color.g, myImage.color.b, curPoint);
        }
    }

    /// Getters / Setters
    public bool IsOn
    {
        set { isOn = value; } get { return isOn; }
    }

    public Vector3 GetPoints
    {
        get { return new Vector3(curPoint, min, max); }
    }
}
