using UnityEngine;

public class SplashInit : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Debug.Log("Game_Init");
        // Activates the first child; it must exist or GetChild throws.
        transform.GetChild(0).gameObject.SetActive(true); 
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
