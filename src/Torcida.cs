using UnityEngine;

/// <summary>
/// Disables itself on start, so Update-style work never runs.
/// </summary>
public class Torcida : MonoBehaviour {
	
	
	
	// Use this for initialization
	void Start () {
		
	enabled = false;
	
	}

	/// <summary>
	/// Empty; called by name it has no effect.
	/// </summary>
	void MudaOffSet(float newValue){
	
	}
	
}
