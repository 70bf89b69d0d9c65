using UnityEngine;

/// <summary>
/// The loading panel: opens at the size given, shrinks to half, or closes.
/// </summary>
public class Loading : MonoBehaviour {

	public static Loading Instance;

	void Awake () {
		Instance = this;
	}

	public void AbreLoading (int tamanho) {
		transform.localScale = new Vector3(tamanho, tamanho, 1f);
	}

	public void ReduzLoading () {
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(0.5f, 0.5f, 1f), "time", 0.3f, "ignoretimescale", true));
	}

	public void FechaLoading () {
		iTween.ScaleTo(gameObject, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack", "ignoretimescale", true));
	}
}
