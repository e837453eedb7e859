/*
 * Shatters a pane once: BreakGlass hides its own collider and mesh, activates the piece bodies and
 * flings them, and Update then counts lifeTime down and destroys rootObj.
 */
using UnityEngine;

public class GlassBehaviour : MonoBehaviour
{
    public Rigidbody[] pieces;
    public float breakForce;

    private Interract myI;
    private Collider myCol;
    private MeshRenderer myRend;

    private bool isHit;
    public float lifeTime;
    public GameObject rootObj;

	void Start ()
    {
        myCol = GetComponent<Collider>();
        myRend = GetComponent<MeshRenderer>();

        myI = GetComponent<Interract>();
    }

    void Update()
    {
        if (isHit)
        {
            lifeTime -= Time.deltaTime;
            if(lifeTime <= 0)
            {
                Destroy(rootObj);
            }
        }
    }

    public void BreakGlass()
    {
        if (!isHit)
        {
            AchievementManager.instance.AddIntToAchievement(achv.kovis, 0, 1);

            AudioBank.instance.GetAudio(this.transform.position, ae.lasiBreak);
            isHit = true;
            myCol.enabled = false;
            myRend.enabled = false;

            Vector3 pushTarget = Vector3.zero;

            try{
                // The push direction is the forward of an ancestor eleven levels above the
                // interacting object; if any link is missing the catch leaves it at zero.
                pushTarget = myI.CurInterractor.transform.parent.parent.parent.parent.parent.parent.parent.parent.parent.parent.parent.forward;
            }
            catch{
                
            }

            for (int i = 0; i < pieces.Length; i++)
            {
                pieces[i].gameObject.SetActive(true);
                // Each piece is pushed outward from the centre using its local z and y, plus the
                // push direction, scaled by breakForce as an impulse.
                pieces[i].AddForce((Vector3.Normalize(new Vector3(pieces[i].transform.localPosition.z, pieces[i].transform.localPosition.y, 0)) + pushTarget) * breakForce, ForceMode.Impulse);
            }
        }
    }
}
