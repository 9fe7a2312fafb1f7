using System.Collections;
using UnityEngine;

/// <summary>
/// Player control: Space holds the leaf up at a fixed upward velocity, and the run ends once, on
/// the first collision or exit from the screen band.
/// </summary>
public class LeafScript : MonoBehaviour
{
    public Rigidbody2D myRigidBody;
    public float flyUpForce = 2.5f;
    public LogicScript logic;
    public AudioSource jumpSound;
    public Animator animator;
    public bool leafAlive = false;
    public bool jumpSoundPlaying = false;
    public ParticleSystem flyingParticles;

    private Coroutine flyingCoroutine;
    // Start is called before the first frame update
    void Start()
    {
        // Needs exactly one object tagged "Logic" that carries LogicScript, or this line throws.
        logic=GameObject.FindGameObjectWithTag("Logic").GetComponent<LogicScript>();

    }

    // Update is called once per frame
    void Update()
    {
        // Leaf Flies On Space Key
        if (Input.GetKey(KeyCode.Space)&& leafAlive)
        {
            // Leaf Fly Up.
            myRigidBody.velocity = Vector2.up * flyUpForce;
            // Holding Space raises the lift a little every frame, e.g. after 100 held frames it is
            // 2.5 + 100 × 0.005 = 3.0; releasing resets it to 2.5.
            flyUpForce +=0.005f;

            // Flying Animation.
            if (flyingCoroutine != null)
            {
                StopCoroutine(flyingCoroutine);
            } // Start the animation coroutine
            // Restarting the coroutine on every held frame keeps "Flying" true until 0.5 seconds
            // after the key is released.
            flyingCoroutine = StartCoroutine(PlayFlyingAnimation());

            // Play Fly Sound
            if(!jumpSoundPlaying)
            {
                jumpSound.Play();
                // The flag keeps Play from restarting the clip each frame, which would leave only
                // its first frame audible.
                jumpSoundPlaying = true;
            }

            // Play Flying Particles
            if (!flyingParticles.isEmitting)
            {
                flyingParticles.Play();
            }

        }
        else
        {
            // Reset Leaf Force
            flyUpForce=2.5f;

            // Stop Jump Sound
            if (jumpSoundPlaying)
            {
                jumpSound.Stop();
                jumpSoundPlaying = false;
            }

            //Stop Flying Particles
            if (flyingParticles.isEmitting)
            {
                flyingParticles.Stop();
            }
        }
        //Leaf is Dead

        if (transform.position.y < -1.8f || transform.position.y >1.8f)
        {
            // Without this guard gameOver would run every frame while the leaf stays off screen.
            if(leafAlive)
            {
                leafAlive = false;
                logic.gameOver();
            }
        }
    }

    // When Leaf Hits Obstacle
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(leafAlive)
        {
            // Clearing the flag before gameOver means later contacts with logs or the ground
            // trigger nothing more.
            leafAlive = false;
            logic.gameOver();   
        }
    }

    // Coroutine for Flying Animation
    IEnumerator PlayFlyingAnimation()
    {
        // Play Flying Animation
        animator.SetBool("Flying",true);

        // Wait for the animation duration
        yield return new WaitForSeconds(0.5f);

        // Exit Flying Animation
        animator.SetBool("Flying",false);
    }

}
