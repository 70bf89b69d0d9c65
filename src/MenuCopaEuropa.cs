/*
 * Opens and closes the Europe cup menu with iTween scale tweens, following MenuCopaBrasil but
 * without a tutorial branch. PoeMenu jumps straight to the Copa scene when a Europe cup is saved
 * as current. Otherwise it sets qualCopa to "EUROPA", unlocks saved teams, and grows the rows,
 * Back and title. TiraMenu shrinks them again.
 */
using UnityEngine;

public class MenuCopaEuropa : MonoBehaviour {

    public GameObject MenuCopaEUROLinha1;
    public GameObject MenuCopaEUROLinha2;

    public GameObject MenuCopaEUROBack;

    public GameObject MenuCopaEUROTitulo;

    public void PoeMenu()
    {
		if(ES2.Load<string>(Funcoes.dataPath + "tag=CopaAtual") == ("EUROPA")){Destroy(ControlaMenus.Instance); Destroy(AnimaPrompts.Instance); Application.LoadLevel("Copa");}
        // Only the rows and Back are zeroed here; the title is not, so its 0.3 s tween starts from
        // whatever scale it already has.
        MenuCopaEUROLinha1.transform.localScale = Vector3.zero;
        MenuCopaEUROLinha2.transform.localScale = Vector3.zero;
        MenuCopaEUROBack.transform.localScale = Vector3.zero;
		OpcoesDeJogo.Instance.qualCopa = "EUROPA";
		VerificaTimesTournament();
        iTween.ScaleTo(MenuCopaEUROLinha1, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.3f, "easeType", "easeOutBack"));
        iTween.ScaleTo(MenuCopaEUROLinha2, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.6f, "easeType", "easeOutBack"));
        // Back is always scaled up here, over 0.9 s, since this menu has no tutorial check.
        iTween.ScaleTo(MenuCopaEUROBack, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuCopaEUROTitulo, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.3f, "easeType", "easeOutBack"));
    }

    public void TiraMenu()
    {

        iTween.ScaleTo(MenuCopaEUROLinha1, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.6f, "easeType", "easeInBack"));
        iTween.ScaleTo(MenuCopaEUROLinha2, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
        iTween.ScaleTo(MenuCopaEUROBack, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuCopaEUROTitulo, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.6f, "easeType", "easeInBack"));
    }

	/// <summary>
	/// Unlocks team buttons only when the saved count is above 9, reading time1 up to timeN. A
	/// button named name + "TOUR" gets usar = 1, and its "Cadeado" sprites are hidden.
	/// </summary>
	void VerificaTimesTournament () {
		int contador = ES2.Load<int>(Funcoes.dataPath + "tag=" + "contagemTimes");
		if(contador >9){
			for(int count = 1; count <= contador; count ++){
				string nomeTime = ES2.Load<string>(Funcoes.dataPath + "tag=" + "time" + count.ToString());
				if((GameObject.Find(nomeTime + "TOUR")) && (nomeTime + "TOUR" == GameObject.Find(nomeTime + "TOUR").name)){
					GameObject TimeBotao = GameObject.Find(nomeTime + "TOUR");
					TimeBotao.GetComponent<EscolheTime>().usar = 1;
					foreach(Transform child in TimeBotao.transform){
						if(child.name == "Cadeado"){child.GetComponent<UISprite>().enabled = false;}
					}
				}
			}
		}
	}
}
