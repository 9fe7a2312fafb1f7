using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Owns the score, the screens and the run state; the leaf stays frozen until startGame is called.
/// </summary>
public class LogicScript : MonoBehaviour
{
    public int playerScore;
    public Text scoreText;
    public Text finalScore;
    public GameObject gameOverScreen;
    public GameObject startScreen;
    public GameObject leafObject; // Reference to the Leaf object
    private LeafScript leafScript;
    private Rigidbody2D leafRigidbody; // Rigidbody of the Leaf
    public AudioSource backgroundMusic;
    public AudioSource gameOverSound;

    // Start is called before the first frame update
    void Start()
    {

        // This aquire the componant from the leaf
        if (leafObject != null)
        {
            leafScript = leafObject.GetComponent<LeafScript>();
            leafRigidbody = leafObject.GetComponent<Rigidbody2D>();
        }

        // Play Main Sound
        backgroundMusic.Play();

        // This is to set up the screen to start the game.
        gameOverScreen.SetActive(false);
        startScreen.SetActive(true);
        scoreText.gameObject.SetActive(false);

        // This freeze the componant
        if (leafScript != null)
        {
            // With leafAlive false the leaf ignores input and the spawner creates no logs.
            leafScript.leafAlive = false;
            // A kinematic body ignores gravity, so the leaf hangs still on the start screen.
            leafRigidbody.isKinematic = true;
        }
    }


    // The context menu calls methods with no arguments.
    [ContextMenu("Increase Score")]
    public void addScore()
    {
        addScore(1);
    }

    public void addScore(int scoreToAdd)
    {
        playerScore = playerScore + scoreToAdd;
        scoreText.text = playerScore.ToString();
    } 

    //This will start the game when the player start the game.
    public void startGame()
    {
        startScreen.SetActive(false);
        scoreText.gameObject.SetActive(true);
        
        // Allow the Leaf to start after restarting
        if (leafScript != null)
        {
            leafScript.leafAlive = true;
            // Physics is turned back on only here; leafAlive is set in the same step so input and
            // spawning begin together.
            leafRigidbody.isKinematic = false; // Re-enable leaf physics
        }
    }

    // This will make the player able to restart the game after the player loses the game.
    public void restartGame()
    {
        // Reloading the active scene resets every field, the logs and the screens back to their
        // Start state.
        UnityEngine.SceneManagement.SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    //This will show the screen that say you are game over.
    public void gameOver()
    {
        // Play GameOver Sound
        backgroundMusic.Stop();
        // The final text is copied from the label, so it shows whatever addScore last wrote there.
        finalScore.text = "Your Final Score: " + scoreText.text;
        gameOverScreen.SetActive(true);
        scoreText.gameObject.SetActive(false);
        gameOverSound.Play();
    }

    // Exit the game
    public void exitGame()
    {
        startScreen.SetActive(false);
        // Application.Quit has no effect in the editor, so hiding the start screen is the only
        // visible result there.
        Application.Quit();
    }
}
