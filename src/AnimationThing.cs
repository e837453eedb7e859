/*
 * Plays a pooled sprite animation. Set places it, optionally sets rotation and tint, shows the
 * first frame and starts playback. Update then advances frames at frameRate and replays the
 * sequence playTimes extra times. After that, Deset restores rotation and colour, hides it and
 * hands it back to the pool through LinkOfThings. Start caches components once and leaves it
 * hidden; OnInstantiate calls Start early so Set has myRend and transform.
 */
using UnityEngine;

public class AnimationThing : MonoBehaviour {

    public Sprite[] frames;
    public float frameRate;
    public short playTimes;

    private bool isSet = false;
    private bool isLiving = false;
    private Vector3 defaultRotation = Vector3.zero;
    private LinkOfThings myLink;
    private SpriteRenderer myRend;
    private short curFrame = 0;
    private float playTimer, playCounter;
    private Color defaultColor;
    private Transform transform;

    void Start()
    {
        // The isSet guard stops Unity's own Start call from repeating setup; without it,
        // Whatabled(false) would hide an effect that Set had already started.
        if(!isSet)
        {
            transform = gameObject.transform;
            myLink = GetComponent<LinkOfThings>();
            myRend = GetComponent<SpriteRenderer>();
            defaultColor = myRend.color;
            defaultRotation = transform.localEulerAngles;
            Whatabled(false);
            isSet = true;
        }
    }
    public void OnInstantiate()
    {
        Start();
    }
    public void Set(Vector3 pos, Vector3 dir, Color32 color)
    {
        myRend.color = color;
        Set(pos, dir);
    }
    public void Set(Vector3 pos, Vector3 dir, Color color)
    {
        myRend.color = color;
        Set(pos, dir);
    }
    public void Set(Vector3 pos, Color32 color)
    {
        myRend.color = color;
        Set(pos);
    }
    public void Set(Vector3 pos, Color color)
    {
        myRend.color = color;
        Set(pos);
    }
    public void Set(Vector3 pos, Vector3 dir)
    {
        transform.localEulerAngles = dir;
        Set(pos);
    }
    public void Set(Vector3 pos)
    {
        transform.position = pos;
        curFrame = 0;
        playTimer = 1 / frameRate;
        playCounter = playTimes;
        Whatabled(true);
        myRend.sprite = frames[curFrame];
    }

    void Update()
    {
        if(isLiving)
        {
            playTimer -= Time.deltaTime;
            if(playTimer <= 0)
            {
                // Adding the leftover (zero or negative) playTimer carries the overshoot into the
                // next frame. For example, frameRate 10 and playTimer -0.02 gives 0.08.
                playTimer = 1 / frameRate +  playTimer;
                ++curFrame;
                if(curFrame < frames.Length)
                {
                    myRend.sprite = frames[curFrame];
                }
                else if(playCounter > 0)
                {
                    --playCounter;
                    curFrame = 0;
                    myRend.sprite = frames[curFrame];
                }
                else
                {
                    Deset();
                }
            }
        }
    }

    public void Deset()
    {
        transform.localEulerAngles = defaultRotation;
        myRend.color = defaultColor;
        Whatabled(false);
        myLink.ReturnToPool();
    }
    private void Whatabled(bool state)
    {
        isLiving = state;
        myRend.enabled = state;
    }
}
