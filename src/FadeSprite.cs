/*
 * Loops a SpriteRenderer's alpha between min and max at speed per second while isOn is true,
 * starting from defaultPoint. Start and Reset write defaultPoint into the alpha and keep the RGB
 * channels as they are, while Update ping-pongs by flipping dir at each bound.
 */
using UnityEngine;

public class FadeSprite : MonoBehaviour {

    public float min, speed = 1f;
    public float max = 1f, defaultPoint = 1f;
    private float curPoint;
    public bool isOn;

    private int dir = 1;
    private SpriteRenderer myImage;

    void Start()
    {
        myImage = gameObject.GetComponent<SpriteRenderer>();
        curPoint = defaultPoint;
        myImage.color = new Color(myImage.color.r, myImage.color.g, myImage.color.b, curPoint);
    }

    void Update()
    {
        if(isOn)
        {
            // Alpha moves by speed per second. For example, speed 1, min 0 and max 1 fades fully
            // out and back in over two seconds. Any overshoot past a bound is clamped to that
            // bound below.
            curPoint += Time.deltaTime * dir * speed;
            myImage.color = new Color(myImage.color.r, myImage.color.g, myImage.color.b, curPoint);

            if(dir > 0 && curPoint >= max)
            {
                curPoint = max;
                myImage.color = new Color(myImage.color.r, myImage.color.g, myImage.color.b, curPoint);
                dir *= -1;
            }
            else if(dir < 0 && curPoint <= min)
            {
                curPoint = min;
                myImage.color = new Color(myImage.color.r, myImage.color.g, myImage.color.b, curPoint);
                dir *= -1;
            }
        }
    }

    public void Reset()
    {
        dir = 1;
        curPoint = defaultPoint;
        // If Reset runs before Start, myImage is still null, so the catch fetches the renderer
        // before applying the default alpha.
        try
        {
            myImage.color = new Color(myImage.color.r, myImage.color.g, myImage.color.b, curPoint);
        }
        catch
        {
            myImage = gameObject.GetComponent<SpriteRenderer>();
            curPoint = defaultPoint;
            myImage.color = new Color(myImage.color.r, myImage.color.g, myImage.color.b, curPoint);
        }
    }

    public bool IsOn { get { return isOn; } set { isOn = value; } }
    public Vector3 GetPoints { get { return new Vector3(curPoint, min, max); } }
}
