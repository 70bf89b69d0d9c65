using UnityEngine;

/// <summary>
/// A skill's buy button; valorInicial is the price of its next level.
/// </summary>
public class CompraSkill : MonoBehaviour {

	public int valorInicial;
}
