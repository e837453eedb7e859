using UnityEngine;


public class JumpCheck : MonoBehaviour
{
    public PlayerControl myCon;
    public LayerMask resetMask;

    // Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    void OnTriggerStay(Collider colleisson)
    {
        if (!colleisson.isTrigger && (1 << colleisson.gameObject.layer & resetMask.value) > 0)
        {
            myCon.ResetJumpCounter();
        }
    }
}
