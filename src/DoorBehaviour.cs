using UnityEngine;

public class DoorBehaviour : MonoBehaviour {
    public float closedAngle;
    public float openAngle = 90;
    public float speed = 90;

    float dir = 1;
    float angle;

    // 1 while closed or closing, -1 while open or opening (HeatManager lets heat out then).
    public float Dir { get { return dir; } }

    void Start () {
        angle = closedAngle;
    }

    void Update () {
        angle = Mathf.MoveTowards(angle, dir > 0 ? closedAngle : openAngle, speed * Time.deltaTime);
        Vector3 rot = transform.localEulerAngles;
        transform.localEulerAngles = new Vector3(rot.x, angle, rot.z);
    }

    public void Use() {
        dir = -dir;
    }
}
