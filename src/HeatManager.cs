/*
 * Simulates a heat value that is fed by queued heat and a fireplace-driven room temperature and
 * lowered by drop rates, shown on a rotating gauge needle. AddHeat only queues heat; Update
 * releases the queue gradually, applies drops, clamps at zero and reports heat to two
 * achievements.
 */
using UnityEngine;

public class HeatManager : MonoBehaviour {
    float curHeat;
    float roomTemperature;
    float heatToAdd;
    public float CurHeat {
        get {
            return curHeat;
        }
        set{
            curHeat = value;
            UpdateHeat();
        }
    }
    public float staticHeatingRate;
    public float heatingPercentage;
    public float heatDropRate;
    public float windowHeatDropRate;
    public float doorHeatDropRate;
    public float pesaHeatRateToTemperature;
    public float roomTemperatureAffectSpeed;
    public Transform viisari;
    public GameObject window;
    public DoorBehaviour door;
    public TextMesh DEBUG;
    public TextMesh DEBUGB;
    public FirePlaceBehaviour pesa;
    public float anglePerHeat = .5f;
    public float beginRotation = -35;
    public float startHeat = 20;
    public float maxMeasuredHeat = 165;

    public void AddHeat(float amount) {
        heatToAdd += amount;
    }

    void AddHeatDirectly(float amount) {
        CurHeat += amount;

        if (CurHeat < 0) {
            CurHeat = 0;
        }

        UpdateHeat();
    }

	// Use this for initialization
	void Start () {
        CurHeat = startHeat;
        roomTemperature = startHeat;
    }
	
    // Update is called once per frame
    void Update() {
        UpdateRoomTemperature();

        if (heatToAdd <= 0 && CurHeat > roomTemperature / 2f)
            AddHeatDirectly(Time.deltaTime * heatDropRate);
        else {
            // Releases heatingPercentage of the queue per second plus staticHeatingRate, capped at
            // what is queued. With 10 queued, 0.5, 2 and a 0.1 s frame, 0.7 is added; with only
            // 0.1 queued, just 0.1 is added.
            float temp = 0;
            temp += heatToAdd * heatingPercentage * Time.deltaTime;
            temp += staticHeatingRate * Time.deltaTime;
            heatToAdd -= temp;
            if (heatToAdd < 0) {
                temp += heatToAdd;
                heatToAdd = 0;
            }
            AddHeatDirectly(temp);
        }

        // Drop rates are added as given, so they cool only when negative; this one applies once
        // the window object is gone.
        if (window == null && CurHeat > roomTemperature / 4f)
            AddHeatDirectly(Time.deltaTime * windowHeatDropRate);

        if (door.Dir < 0 && CurHeat > roomTemperature / 2f)
            AddHeatDirectly(Time.deltaTime * doorHeatDropRate);

        DEBUG.text = "Cur: " + CurHeat;
        DEBUGB.text = "Add: " + heatToAdd;

        AchievementManager.instance.CompareFloatAchievemet(achv.paleltuu, 0, CurHeat);
        AchievementManager.instance.CompareFloatAchievemet(achv.poistuis, 0, CurHeat);
    }

    void UpdateRoomTemperature() {
        // Room temperature rises with the fireplace heat, and heat below it climbs at
        // roomTemperatureAffectSpeed per second.
        roomTemperature = startHeat + pesa.CurHeat * pesaHeatRateToTemperature;
        
        if(CurHeat < roomTemperature)
            AddHeatDirectly(Time.deltaTime * roomTemperatureAffectSpeed);
    }

    void UpdateHeat() {
        // Up to maxMeasuredHeat the needle turns on X (with defaults, 20 gives -25 degrees). Above
        // it, X stays at 47.5 and the excess tilts Y and Z, so 175 gives -5 and 5.
        if (CurHeat <= maxMeasuredHeat) {
            viisari.localEulerAngles = new Vector3(beginRotation + CurHeat * anglePerHeat, 0, 0);
        }else{
            viisari.localEulerAngles = new Vector3(maxMeasuredHeat * anglePerHeat + beginRotation, -(CurHeat - maxMeasuredHeat) * anglePerHeat, (CurHeat - maxMeasuredHeat) * anglePerHeat);
        }
    }
}
