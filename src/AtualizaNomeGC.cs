using UnityEngine;

/// <summary>
/// The player's name (PlayerPrefs "nomeGC"): Atualiza shows it, Retira hides it.
/// </summary>
public class AtualizaNomeGC : MonoBehaviour {

	public static AtualizaNomeGC Instance;

	void Awake () {
		Instance = this;
	}

	public void Atualiza () {
		GetComponent<UILabel>().text = PlayerPrefs.GetString("nomeGC");
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.5f, "easeType", "easeOutBack"));
	}

	public void Retira () {
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
	}
}
