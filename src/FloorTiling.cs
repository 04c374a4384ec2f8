using UnityEngine;

public class FloorTiling : MonoBehaviour
{
    public Renderer rend;
    public float scrollSpeed = 0.02f;

    // Use this for initialization
    void Start()
    {
        rend = GetComponent<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {
        float offset = Time.time * scrollSpeed;
        // Offsetting both axes by the same value scrolls the floor diagonally, one tile every 50
        // seconds at 0.02.
        rend.material.SetTextureOffset("_MainTex", new Vector2(offset, offset));
    }
}
