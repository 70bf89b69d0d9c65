using UnityEngine;

/// <summary>
/// The coin counter: its label shows OpcoesDeJogo.Instance.moedas, with its sound when comSom.
/// </summary>
public class AtualizaMoedas : MonoBehaviour {

	public static AtualizaMoedas Instance;
	public bool comSom = true;

	void Awake () {
		Instance = this;
	}

	public void Atualiza () {
		GetComponent<UILabel>().text = OpcoesDeJogo.Instance.moedas.ToString();
		if (comSom) GetComponent<AudioSource>().Play();
	}
}
