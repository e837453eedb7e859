/*
 * Turns a water hit on the stove into steam: OnWaterHit cools the linked fireplace and sends a
 * share of its prior heat to the heat meter, with the effect size chosen by that heat.
 */
using UnityEngine;

public class KiuasBehaviour : MonoBehaviour
{
    private Interract myInteract;

    public FirePlaceBehaviour pesa;
    public HeatManager mittari;

    public float decreaseToPesaHeat = 2;
    public float pesaToMittariRate = 0.02f;

    void Start()
    {
        myInteract = GetComponent<Interract>();
    }

    public void OnWaterHit()
    {
        float pesaToMittariAmount = pesa.WaterHit(decreaseToPesaHeat);

        // Above 50 heat gives a big cloud with tripled start size and also checks the meter
        // achievement; above 15 a normal cloud; otherwise only a splash sound.
        if(pesaToMittariAmount > 50)
        {
            AchievementManager.instance.CompareFloatAchievemet(achv.vihdo, 0, mittari.CurHeat);

            AchievementManager.instance.AddIntToAchievement(achv.loylyt, 0, 1);

            EffectThing fx = (EffectThing)PoolOfThings.instance.GetThing(PEffect.loulyPilvi).MainScript;
            fx.MyEff.startSize *= 3;
            fx.Set(myInteract.CurCollider.transform.position + transform.up/5, new Vector3(-90, 0, 0));

            AudioBank.instance.GetAudio(transform.position, ae.loyly);

        }
        else if (pesaToMittariAmount > 15)
        {
            AchievementManager.instance.AddIntToAchievement(achv.loylyt, 0, 1);

            EffectThing fx = (EffectThing)PoolOfThings.instance.GetThing(PEffect.loulyPilvi).MainScript;
            fx.Set(myInteract.CurCollider.transform.position + transform.up / 5, new Vector3(-90, 0, 0));
            AudioBank.instance.GetAudio(transform.position, ae.loylySmall);
        }
        else
        {
            AudioBank.instance.GetAudio(transform.position, ae.vesiHitGround);
        }
        

        // The meter always gets the pre-hit heat times the rate: heat 100 at 0.02 adds 2, and a
        // cold fireplace adds 0.
        mittari.AddHeat(pesaToMittariAmount * pesaToMittariRate);
    }
}
