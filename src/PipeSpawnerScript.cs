using UnityEngine;

/// <summary>
/// Spawns logs on a timer, but only while the leaf is alive.
/// </summary>
public class PipeSpawnerScript : MonoBehaviour
{
    public GameObject Log;
    public float spawnRate = 1.2f; // this is the time between Log spawns
    private float timer = 0; // this is to count how long the script have to run
    public float heightOffset = 2; // this is the highest spawn height of the Log
    public GameObject leafObject; // Reference to the Leaf object
    private LeafScript leafScript;

    // Start is called before the first frame update
    void Start()
    {
        // This aquire the componant from the leaf
        if (leafObject != null)
        {
            leafScript = leafObject.GetComponent<LeafScript>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // This Spawn Log in a game if the leaf is alive.
        if (leafScript != null && leafScript.leafAlive)
        {
            // This is How we use our timing
            if (timer < spawnRate)
            {
                // Count the time until the next Log spawn
                timer = timer + Time.deltaTime;
            } else 
            {
                // Once the time is up we spawn a Log and reset the timer
                spawnPipe();
                // Time left over past spawnRate is dropped, so the gaps between spawns are
                // slightly longer than spawnRate.
                timer = 0;
            }
        }
    }
    // This is how we spawn the Log
    void spawnPipe()
    {
        // The spawn height is random between 0.2 and heightOffset above the spawner, e.g. 0.2 to 2
        // by default.
        float lowestPoint = transform.position.y + 0.2f;
        float highestPoint = transform.position.y + heightOffset;

        Instantiate(Log, new Vector3(transform.position.x, Random.Range(lowestPoint, highestPoint), 0), transform.rotation);
    }
}
