using UnityEngine;

/// <summary>
/// Holds per-platform anchor points set in the Inspector; it has no behaviour.
/// </summary>
public class PlatformContainer : MonoBehaviour {

    public Transform PlayerDestinationPosition;
    public Transform LineGenerationPoint;

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
