using UnityEngine;

/// <summary>
/// Switches menus by name: the menu shown gets TiraMenu and the one named by menuNovo gets PoeMenu. Each
/// menu object is named after its script; "PromptMenu" is the screen where only a prompt shows.
/// </summary>
public class ControlaMenus : MonoBehaviour {

	public static ControlaMenus Instance;
	public string menuNovo = "MenuInicial";
	private string menuAtual;

	void Awake () {
		Instance = this;
	}

	void Start () {
		TrocaMenus();
	}

	public void TrocaMenus () {
		if (menuAtual != null) GameObject.Find(menuAtual).SendMessage("TiraMenu", SendMessageOptions.DontRequireReceiver);
		GameObject.Find(menuNovo).SendMessage("PoeMenu", SendMessageOptions.DontRequireReceiver);
		menuAtual = menuNovo;
	}
}
