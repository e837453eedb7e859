/*
 * Turns hits into damage, knockback and colour on a destructible object that needs a Rigidbody,
 * Collider and MeshRenderer. Once health reaches zero the object becomes kinematic, its collider
 * becomes a trigger and it turns translucent, after which hits are ignored.
 */
using UnityEngine;

public class ObjectHandler : MonoBehaviour
{
    private Rigidbody myRB;
    private bool isDead = false;

    public float maxHP = 1;
    public float defence = 1;

    public int scores = 1;

    private float curHP = 1;
    void Start()
    {
        curHP = maxHP;
        myRB = GetComponent<Rigidbody>();
    }

    void Update()
    {
    }

    public void DealDamage(Vector3 force)
    {
        if (!isDead)
        {
            // Only x and y count: force (3,-2,5) with defence 1 gives damage 2 plus 1, that is 3.
            float trueForceX = Mathf.Abs(force.x);
            trueForceX -= defence;
            if (trueForceX <= 0) trueForceX = 0;

            float trueForceY = Mathf.Abs(force.y);
            trueForceY -= defence;
            if (trueForceY <= 0) trueForceY = 0;

            float damage = trueForceX + trueForceY;

            curHP -= damage;

            myRB.AddForce((force + Vector3.up) * damage, ForceMode.Impulse);

            // Green and blue follow remaining health, so the colour goes from grey (150,150,150)
            // at full health to red at zero.
            float newColor = (curHP / maxHP) * 150;
            byte alpha = 255;

            if(newColor <= 0)
            {
                newColor = 0; isDead = true;
                damage += curHP;
                myRB.isKinematic = true;
                GetComponent<Collider>().isTrigger = true;
                alpha = 50;

                gameObject.GetComponent<MeshRenderer>().material.SetFloat("_Mode", 2);
            }

            Material oldMaterial = gameObject.GetComponent<MeshRenderer>().material;
            gameObject.GetComponent<MeshRenderer>().material = new Material(oldMaterial);
            Destroy(oldMaterial);
            gameObject.GetComponent<MeshRenderer>().material.color = new Color32(150, (byte)newColor, (byte)newColor, alpha);
        }
    }
}
