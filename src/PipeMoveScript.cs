using UnityEngine;

/// <summary>
/// Scrolls a log leftwards at a speed that does not depend on frame rate.
/// </summary>
public class PipeMoveScript : MonoBehaviour
{
    public float moveSpeed = 3;
    public float deadZone = -7.5f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // This moves the Log to the left.
        transform.position = transform.position + (Vector3.left * moveSpeed) * Time.deltaTime;

        // This destroy Gameobject after Dead Zone
        if (transform.position.x < deadZone)
        {
            // At 3 units per second a log spawned near x = 0 lives about 2.5 seconds before
            // reaching -7.5.
            Debug.Log("Log Destroyed!");
            // Remove Logs from Screeen
            Destroy(gameObject);
        }
    }
}
