/*
 * Simulates a fireplace whose heat rises while added fuel burns and decays once the fuel is gone.
 * Fuel comes in through AddBurningHeld or the drop handlers called from OnTriggerStay and sits in
 * unburnedAmount. Each Update turns fuel into curHeat, tints materials, stones and metal by heat
 * bands, and calls CalculateDusts to size ash, flames and light. WaterHit lets outside code lower
 * the heat and read what it was.
 */
using UnityEngine;

public class FirePlaceBehaviour : MonoBehaviour
{
    private float curHeat;
    /// <summary>
    /// Fuel still waiting to burn; it feeds curHeat in Update and drives the ash, flame and light
    /// sizes.
    /// </summary>
    private float unburnedAmount;

    private Interract myInterract;

    public float maxHeat = 1;
    public float startHeat = 0;

    public float cooldownRate;
    public float solidCooldownAmount;

    public float burningSpeedRate;
    public float solidBurningAmount;

    public items[] burnablesA;
    public items[] burnablesB;
    public float burnValueOfAny;

    public TextMesh DEBUG;
    public TextMesh DEBUGB;

    public float massPerDust = 30;
    public Transform[] dusts;
    public Transform[] fires;
    public Vector3 fireDefaultScale = new Vector3(0.1f, 0.1f, 0.1f);

    public ObjMaterial[] metalPieces;
    public MeshRenderer[] stonePieces;
    float stoneDefaultRed;

    public MeshRenderer pesaHeatRend;
    public int pesaHeatMaterialId = 0;
    float pesaHeatDefaultRed;

    public MeshRenderer pesaHeatRend2;
    public int pesaHeatMaterialId2 = 0;
    float pesaHeatDefaultRed2;

    public Transform dust0;
    public Transform fire0;

    public Light pesaLight;

    public AudioSource myA;

    #region PROPERTIES
    public float CurHeat { get { return curHeat; } }
    #endregion

    // Use this for initialization
    void Start()
    {
        curHeat = startHeat;
        myInterract = GetComponent<Interract>();

        // The stone base red comes from the first stone piece alone, so stonePieces must not be
        // empty.
        stoneDefaultRed = stonePieces[0].material.color.r;
        pesaHeatDefaultRed = pesaHeatRend.materials[pesaHeatMaterialId].color.r;
        pesaHeatDefaultRed2 = pesaHeatRend2.materials[pesaHeatMaterialId2].color.r;
        

        for (int i = 0; i < metalPieces.Length; i++)
        {
            metalPieces[i].Setup();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(unburnedAmount > 0)
        {
            // Burn rate grows with the fuel left: with solidBurningAmount 1, burningSpeedRate 0.5,
            // 10 fuel and a 0.1 s frame, 0.6 moves from fuel to heat.
            float addAmmount = Time.deltaTime * (solidBurningAmount + burningSpeedRate * unburnedAmount);
            unburnedAmount -= addAmmount;
            if(unburnedAmount < 0)
            {
                // On overshoot the negative remainder trims the step, so heat gains only the fuel
                // that was left: 0.3 fuel and a 0.6 step add 0.3.
                addAmmount += unburnedAmount;
                unburnedAmount = 0;
                myA.Stop();
            }
            curHeat += addAmmount;
                     
        }
        else if(curHeat > 0)
        {
            // Cooling only runs when no fuel is left and, like burning, has a fixed part plus a
            // part proportional to current heat.
            curHeat -= Time.deltaTime * (solidCooldownAmount + cooldownRate * curHeat);
            if (curHeat < 0)
            {
                curHeat = 0;
            }
        }

        DEBUG.text = "Cur: " + curHeat;
        DEBUGB.text = "Add: " + unburnedAmount;

        float usedHeat = curHeat;
        if (usedHeat > 75) usedHeat = 75;
        // Red is blended from the stored base toward 1 over heats 0 to 75 while green and blue are
        // kept: base 0.2 at heat 37.5 gives 0.6. The next renderer uses the same blend over 0 to
        // 150.
        pesaHeatRend2.materials[pesaHeatMaterialId2].color = new Color(pesaHeatDefaultRed2 + (1 - pesaHeatDefaultRed2) * (usedHeat/75f), pesaHeatRend2.materials[pesaHeatMaterialId2].color.g, pesaHeatRend2.materials[pesaHeatMaterialId2].color.b);
        usedHeat = curHeat;
        if (usedHeat > 150) usedHeat = 150;
        pesaHeatRend.materials[pesaHeatMaterialId].color = new Color(pesaHeatDefaultRed + (1 - pesaHeatDefaultRed) * (usedHeat / 150f), pesaHeatRend.materials[pesaHeatMaterialId].color.g, pesaHeatRend.materials[pesaHeatMaterialId].color.b);

        if (curHeat > 25)
        {
            // Stones start reddening above 25 and reach full red at 150, using the first stone's
            // green and blue for all of them.
            float betweenCalculated = curHeat - 25;
            if (betweenCalculated > 125) betweenCalculated = 125;   
            Color newColor = new Color(stoneDefaultRed + (1-stoneDefaultRed) * (betweenCalculated/125f), stonePieces[0].materials[0].color.g, stonePieces[0].materials[0].color.b);
            for (int i = 0; i < stonePieces.Length; i++)
            {
                stonePieces[i].material.color = newColor;
            }
        }
        if (curHeat > 150)
        {
            // Past 150 the excess, capped at 150, is handed to each metal piece with 150 as the
            // top of the range.
            float betweenCalculated = curHeat - 150;
            if (betweenCalculated > 150) betweenCalculated = 150;
            for (int i = 0; i < metalPieces.Length; i++)
            {
                metalPieces[i].HeatToColor(betweenCalculated, 150);
            }
        }

        CalculateDusts();

        #region ACHIEVEMENTS
        AchievementManager.instance.CompareFloatAchievemet(achv.lammitin2, 0, curHeat);


        AchievementManager.instance.CompareFloatAchievemet(achv.mansikka, 0, curHeat);
        #endregion
    }

    public void AddBurningHeld()
    {
        myA.Play();
        AudioBank.instance.GetAudio(this.transform.position, ae.puuUuniin);

        AchievementManager.instance.AddIntToAchievement(achv.lammitin1, 0, 1);

        // The fuel value comes from the item currently interacting with this object, which is then
        // killed.
        unburnedAmount += myInterract.CurInterractor.customValue[0];
        myInterract.CurInterractor.Kill();
    }

    /// <summary>
    /// Only loose items, not held in a hand, are burned; burnablesA is checked first, so a type in
    /// both lists adds its own first custom value, not burnValueOfAny. Exceptions are caught and
    /// only printed.
    /// </summary>
    void OnTriggerStay(Collider colleisson)
    {
        try
        {
            Item itemm = colleisson.gameObject.GetComponent<Item>();

            if (itemm != null && itemm.CurHand == null)
            {
                for (int i = 0; i < burnablesA.Length; i++)
                {
                    if (burnablesA[i] == itemm.myType)
                    {
                        AddBurningDropped(itemm);
                        return;
                    }
                }
                for (int i = 0; i < burnablesB.Length; i++)
                {
                    if (burnablesB[i] == itemm.myType)
                    {
                        AddBurningANYDroppe(itemm);
                        return;
                    }
                }
            }
        }
        catch
        {
            print("katti");
        }
    }

    public void AddBurningDropped(Item targI)
    {
        myA.Play();
        AudioBank.instance.GetAudio(this.transform.position, ae.puuUuniin);

        AchievementManager.instance.AddIntToAchievement(achv.lammitin1, 0, 1);

        EffectThing fx = (EffectThing)PoolOfThings.instance.GetThing(PEffect.cubeHit003).MainScript;
        fx.Set(this.transform.position, Color.red);
        fx = (EffectThing)PoolOfThings.instance.GetThing(PEffect.cubeHit003).MainScript;
        fx.Set(this.transform.position, Color.yellow);
        fx = (EffectThing)PoolOfThings.instance.GetThing(PEffect.cubeHit003).MainScript;
        fx.Set(this.transform.position, Color.black);

        unburnedAmount += targI.customValue[0];
        targI.Kill();
    }

    public void AddBurningANYDroppe(Item targI)
    {
        myA.Play();

        AudioBank.instance.GetAudio(this.transform.position, ae.puuUuniin);

        AchievementManager.instance.AddIntToAchievement(achv.lammitin1, 0, 1);

        unburnedAmount += burnValueOfAny;
        targI.Kill();
    }

    public float WaterHit(float damage)
    {
        // Returns the heat from before the hit, not after; the new heat is clamped at 0.
        float ret = curHeat;
        curHeat -= damage;
        if (curHeat < 0) curHeat = 0;
        return ret;
    }

    /// <summary>
    /// Fills dusts in order, each taking up to massPerDust of fuel: with 30 per dust and 70 fuel
    /// the first two are full, the third is at one third, later ones scale to zero. fires is
    /// indexed alongside dusts, so it needs as many entries.
    /// </summary>
    void CalculateDusts()
    {
        float curMass = unburnedAmount;
        // Light intensity is linear in fuel up to 8 at 50 units: 25 fuel gives 4.
        pesaLight.intensity = (unburnedAmount / 50) * 8;
        if (pesaLight.intensity > 8) pesaLight.intensity = 8;
        // The first ash pile and half-size flame grow over the first 3 units of fuel and stay full
        // above that.
        if (curMass > 3)
        {
            dust0.localScale = Vector3.one;
            fire0.localScale = fireDefaultScale / 2;
        }
        else
        {
            float botta = curMass / 3;
            dust0.localScale = Vector3.one * botta;
            fire0.localScale = fireDefaultScale / 2 * botta;
        }

        for (int i = 0; i < dusts.Length; i++)
        {            
            if (curMass >= massPerDust)
            {
                dusts[i].localScale = Vector3.one;
                fires[i].localScale = fireDefaultScale;              
                curMass -= massPerDust;
            }
            else
            {
                float betweenCalculation = curMass / massPerDust;
                dusts[i].localScale = Vector3.one * betweenCalculation;
                fires[i].localScale = fireDefaultScale * betweenCalculation;
                curMass = 0;
            }
        }
    }
}
