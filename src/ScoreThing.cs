/*
 * Shows floating score text taken from the pool. Set positions a TextMesh at pos plus offSet,
 * optionally rotates and tints it, writes the score and activates it. Update drifts it by speed
 * per second for time seconds, then Deset resets it and returns it to the pool via LinkOfThings.
 * Start caches components once and starts inactive; OnInstantiate runs Start early so Set has its
 * references.
 */
using UnityEngine;

public class ScoreThing : MonoBehaviour {

    public Vector3 speed = Vector3.up, offSet = Vector3.zero;
    public float time = 1;

    private float timer;
    private bool isSet = false;
    private bool isLiving = false;
    private Vector3 defaultRotation = Vector3.zero;
    private LinkOfThings myLink;
    private TextMesh myTxt;
    private Color defaultColor;
    private Transform transform;

    void Start()
    {
        if(!isSet)
        {
            transform = gameObject.transform;
            myLink = GetComponent<LinkOfThings>();
            myTxt = GetComponent<TextMesh>();
            defaultColor = myTxt.color;
            defaultRotation = transform.localEulerAngles;
            Whatabled(false);
            isSet = true;
        }
    }
    public void OnInstantiate()
    {
        Start();
    }
    public void Set(int score, Vector3 pos, Vector3 dir, Color32 color)
    {
        myTxt.color = color;
        Set(score, pos, dir);
    }
    public void Set(int score, Vector3 pos, Vector3 dir, Color color)
    {
        myTxt.color = color;
        Set(score, pos, dir);
    }
    public void Set(int score, Vector3 pos, Vector3 dir)
    {
        transform.localEulerAngles = dir;
        Set(score, pos);
    }
    public void Set(int score, Vector3 pos, Color32 color)
    {
        myTxt.color = color;
        Set(score, pos);
    }
    public void Set(int score, Vector3 pos, Color color)
    {
        myTxt.color = color;
        Set(score, pos);
    }
    public void Set(int score, Vector3 pos)
    {
        transform.position = pos + offSet;
        myTxt.text = string.Empty;
        // Positive scores get a leading plus: 5 shows "+5", -3 shows "-3" and 0 shows "0".
        if (score > 0) myTxt.text += "+";
        myTxt.text += string.Empty + score;
        Whatabled(true);
    }

    void Update()
    {
        if(isLiving)
        {
            timer -= Time.deltaTime;
            // With speed (0,1,0) and time 1, the text rises one unit before it is returned.
            transform.position += speed * Time.deltaTime;

            if(timer <= 0)
            {
                Deset();
            }
        }
    }

    public void Deset()
    {
        Whatabled(false);
        myLink.ReturnToPool();
    }
    /// <summary>
    /// Activating restarts the countdown from time. Deactivating restores the starting rotation,
    /// colour and a "0" text, so the next Set starts from the default look.
    /// </summary>
    private void Whatabled(bool state)
    {
        isLiving = state;
        if(state) timer = time;
        else
        {
            transform.localEulerAngles = defaultRotation;
            myTxt.color = defaultColor;
            myTxt.text = string.Empty + 0;
        }
    }
}
