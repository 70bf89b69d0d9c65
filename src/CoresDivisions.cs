using UnityEngine;

/// <summary>
/// Colours a division badge, one colour a division from 1 (the best) to 10.
/// </summary>
public class CoresDivisions : MonoBehaviour {

	public Color[] cores = {
		new Color(1f, 0.84f, 0f), new Color(0.75f, 0.75f, 0.75f), new Color(0.8f, 0.5f, 0.2f), new Color(0.6f, 0f, 0.8f), new Color(0f, 0.4f, 1f),
		new Color(0f, 0.8f, 0.8f), new Color(0f, 0.7f, 0f), new Color(1f, 1f, 0f), new Color(1f, 0.5f, 0f), new Color(1f, 0f, 0f)
	};

	/// <summary>
	/// The player's division.
	/// </summary>
	public void MudaCor () {
		MudaCorOP(OpcoesDeJogo.Instance.divisao);
	}

	public void MudaCorOP (int divisao) {
		GetComponent<UISprite>().color = cores[(int) Mathf.Clamp(divisao, 1, 10) - 1];
	}
}
