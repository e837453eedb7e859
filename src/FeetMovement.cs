/*
 * Swings two feet opposite ways along the first foot's right axis on each DoMovement call, around
 * rest positions that Start records; a shared offset moves at speed per second and bounces between
 * -moveAmount and moveAmount.
 */
using UnityEngine;

public class FeetMovement : MonoBehaviour
{
    public Transform feet1;
    public Transform feet2;

    float curPos;

    Vector3 defaultPos1;
    Vector3 defaultPos2;

    public float speed = 1;
    public float moveAmount = 1;

    int dir = 1;	

    // Use this for initialization
	void Start ()
    {
	    defaultPos1 = feet1.localPosition;
        defaultPos2 = feet2.localPosition;
	}
	
	public void DoMovement ()
    {
	    curPos += Time.deltaTime * speed * dir;
        if(curPos >= moveAmount)
        {
            curPos = moveAmount;
            dir *= -1;
        }
        else if (curPos <= -moveAmount)
        {
            curPos = -moveAmount;
            dir *= -1;
        }

        // Resetting to the rest pose first keeps offsets from piling up across calls.
        feet1.localPosition = defaultPos1;
        feet1.position += feet1.right * curPos;

        feet2.localPosition = defaultPos2;
        feet2.position -= feet1.right * curPos;
    }
}
