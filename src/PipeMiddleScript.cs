using UnityEngine;

/// <summary>
/// Trigger in a log gap that scores one point when the leaf passes through.
/// </summary>
public class PipeMiddleScript : MonoBehaviour
{
    public LogicScript logic;
    public LeafScript leaf;
    public AudioSource pointSound;
    public AudioClip pointSoundClip;

    // Start is called before the first frame update
    void Start()
    {
        logic=GameObject.FindGameObjectWithTag("Logic").GetComponent<LogicScript>();
        leaf=GameObject.FindGameObjectWithTag("Player").GetComponent<LeafScript>();
        if (pointSound == null)
        {
            pointSound = GameObject.FindGameObjectWithTag("Sound").GetComponent<AudioSource>();
        }
        // Assign the provided clip if available
        if (pointSoundClip != null)
        {
            // Every gap assigns its clip to the same shared source, so the last one assigned wins.
            pointSound.clip = pointSoundClip;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    
    private void OnTriggerEnter2D(Collider2D collision)
        {
            // Only objects on layer 3 score, and only while the leaf is alive, so nothing scores
            // after game over.
            if (collision.gameObject.layer == 3 && leaf.leafAlive)
            {
                logic.addScore(1);
                pointSound.Play();
            }
        }
}
