using UnityEngine;

/// <summary>
/// Adds nothing to BackButton; it lets the panel use the shared back behaviour.
/// </summary>
public class ToySelectPanel : BackButton {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
