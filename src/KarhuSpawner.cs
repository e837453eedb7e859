/*
 * Scene singleton that keeps bears coming. A timer queues one bear every spawnTime seconds while
 * bears in play plus queued bears stay below MaxBearCount, which itself grows by one every
 * maxIncreaseRate seconds.
 */
using UnityEngine;

public class KarhuSpawner : MonoBehaviour {
    public static KarhuSpawner instance;

    int bearsInGame;
    float additionTimer;
    float spawnTimer;
    int bearsInQueue;
    public GameObject karhu;
    public Transform[] spawnPoints;
    public int MaxBearCount = 1;
    public float maxIncreaseRate = 1f;
    public float spawnTime = 1f;
    public float spawnDistanceToPlayer = 1f;

    private void Awake() {
        if (instance != null && instance != this) {
            Destroy(this.gameObject);
        }
        else {
            instance = this;
        }
    }

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        if (bearsInGame + bearsInQueue < MaxBearCount) {
            spawnTimer += Time.deltaTime / spawnTime;

            if (spawnTimer >= 1) {
                spawnTimer = 0;
                bearsInQueue++;
            }
        }

        additionTimer += Time.deltaTime / maxIncreaseRate;
        if (additionTimer >= 1) {
            // Subtracting 1 keeps the overshoot, so growth stays on schedule across uneven frames.
            additionTimer -= 1;
            MaxBearCount += 1;
        }

        // At most one bear spawns per frame, and QueueBears can push the queue past the cap.
        if (bearsInQueue > 0) {
            SpawnBear();
        }
	}

    public void QueueBears(int amount) {
        bearsInQueue += amount;
    }

    public void IncreseMaxBears(int amount) {
        MaxBearCount += amount;
    }

    public void ChangeBearCount(int amount) {
        bearsInGame += amount;
    }

    void SpawnBear() {
        int rnd = UnityEngine.Random.Range(0, spawnPoints.Length);

        // A random spawn point too close to the player's manager is skipped, leaving the bear
        // queued for another try next frame.
        if (Vector3.Distance(spawnPoints[rnd].position, ClientManager.instance.myManager.transform.position) >= spawnDistanceToPlayer) {
            Instantiate(karhu, spawnPoints[rnd].position, Quaternion.identity);
            bearsInGame++;
            bearsInQueue--;
        }
    }
}
