/*
 * Plays a pooled particle effect. Set places it, optionally turns and tints it, and plays it.
 * Once the ParticleSystem has stopped playing, Deset restores rotation, colour and start size
 * (callers may change MyEff.startSize before Set) and hands it back to the pool through
 * LinkOfThings. Start caches components once and leaves it stopped; OnInstantiate calls Start
 * early so Set has myEff and transform.
 */
using UnityEngine;

public class EffectThing : MonoBehaviour {

    private bool isSet = false;
    private bool isLiving = false;
    private Vector3 defaultRotation = Vector3.zero;
    private LinkOfThings myLink;
    private ParticleSystem myEff;
    private Color defaultColor;
    private float defaultSize;
    private Transform transform;

    public ParticleSystem MyEff { get { return myEff; } }

    void Start()
    {
        if(!isSet)
        {
            transform = gameObject.transform;
            myLink = GetComponent<LinkOfThings>();
            myEff = GetComponent<ParticleSystem>();
            defaultColor = myEff.startColor;
            defaultSize = myEff.startSize;
            defaultRotation = transform.localEulerAngles;
            Whatabled(false);
            isSet = true;
        }
    }
    public void OnInstantiate()
    {
        Start();
    }
    public void Set(Vector3 pos, Vector3 dir, Color color)
    {
        myEff.startColor = color;
        Set(pos, dir);
    }
    public void Set(Vector3 pos, Color color)
    {
        myEff.startColor = color;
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
        Whatabled(true);
    }

    void Update()
    {
        if(isLiving && !myEff.isPlaying)
        {
            Deset();
        }
    }

    private void Deset()
    {
        transform.localEulerAngles = defaultRotation;
        myEff.startColor = defaultColor;
        myEff.startSize = defaultSize;
        Whatabled(false);
        myLink.ReturnToPool();
    }
    private void Whatabled(bool state)
    {
        isLiving = state;
        if(state) myEff.Play();
        else myEff.Stop();
    }
}
