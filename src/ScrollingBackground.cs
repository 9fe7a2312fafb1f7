using UnityEngine;

public class ScrollingBackground : MonoBehaviour
{
    public float speed;
    [SerializeField] private Renderer Renderer;

    // Update is called once per frame
    private void Update()
    {
        // The offset keeps growing without limit; the texture should use repeat wrapping so it
        // tiles.
        Renderer.material.mainTextureOffset += new Vector2(speed * Time.deltaTime, 0);
    }
}
