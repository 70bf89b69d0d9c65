using UnityEngine;

/// <summary>
/// A team's button in a cup; usar is 1 once the team can be chosen.
/// </summary>
public class EscolheTime : MonoBehaviour {

	public int usar;
}
