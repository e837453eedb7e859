/*
 * Fades the alpha of the Text on the same object between min and max at speed per second while
 * isOn is set. At each end Cap reverses or restarts the sweep and counts useCount down. A negative
 * count means endless, and a cap at count zero stops the fade and fires onEnd. Reset puts back the
 * direction, count and alpha taken in Start.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.Events;

public class FadeText : MonoBehaviour {
    public float min = 0;
    public float speed = 1;
    public float max = 1;
    public float defaultPoint = 1;
    public bool isOn = false;

    private int defaultDir = 1;
    public int dir = 1;

    public bool backNFort = true;

    public int useCount = -1;
    private int defaultUseCount = -1;

    public UnityEvent onEnd;

    private float curPoint = 0;
    Text myText;

    void Start () {
        defaultDir = dir;
        defaultUseCount = useCount;

        // Unlike the image fade, defaultPoint is not written to the colour here; the text keeps
        // its own alpha until the first Update or Reset.
        myText = gameObject.GetComponent<Text>();
        curPoint = defaultPoint;
    }

    void Update () {
        if (isOn)
        {
            // Example: speed 1, dir -1 and deltaTime 0.25 take the alpha from 1 to 0.75.
            curPoint += Time.deltaTime * dir * speed;

            myText.color = new Color(myText.color.r, myText.color.g, myText.color.b, curPoint);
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
            // Reversing dir makes the next Update move back toward the other end.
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
        myText.color = new Color(myText.color.r, myText.color.g, myText.color.b, curPoint);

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
        curPoint = defaultPoint;
        useCount = defaultUseCount;
        // When Reset precedes Start, myText is null; the catch fetches the Text and then sets the
        // alpha.
        try { myText.color = new Color(myText.color.r, myText.color.g, myText.color.b, curPoint); }
        catch
        {
            myText = gameObject.GetComponent<Text>();
            curPoint = defaultPoint;
            myText.color = new Color(myText.color.r, myText.color.g, myText.color.b, curPoint);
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
