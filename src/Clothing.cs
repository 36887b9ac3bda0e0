using UnityEngine;

/// <summary>
/// Carries no state and no behaviour of its own.
/// </summary>
public class Clothing : MonoBehaviour {
    
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
