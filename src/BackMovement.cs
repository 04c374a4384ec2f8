using UnityEngine;

public class BackMovement : MonoBehaviour
{
    public Renderer rend;
    public float scrollSpeed = 0.01f;

    // Use this for initialization
    void Start()
    {
        rend = GetComponent<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {
        float offset = Time.time * scrollSpeed;
        // Offset grows with Time.time without wrapping, so the texture must use repeat wrap to
        // keep tiling; at 0.01 it shifts one full tile every 100 seconds.
        rend.material.mainTextureOffset = new Vector2(offset, 0);
    }
}
