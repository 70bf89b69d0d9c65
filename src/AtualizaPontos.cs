/*
 * Shows the player's points. Atualiza writes OpcoesDeJogo.Instance.pontos into this object's label
 * and springs it to full size in 0.5 s, and Retira shrinks it flat in 0.3 s.
 */
using UnityEngine;

/// <summary>
/// The points counter: Atualiza shows OpcoesDeJogo.Instance.pontos, Retira hides it.
/// </summary>
public class AtualizaPontos : MonoBehaviour {

	public static AtualizaPontos Instance;

	void Awake () {
		Instance = this;
	}

	public void Atualiza () {
		GetComponent<UILabel>().text = OpcoesDeJogo.Instance.pontos.ToString();
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.5f, "easeType", "easeOutBack"));
	}

	public void Retira () {
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
	}
}
