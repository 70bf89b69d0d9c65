/*
 * Opens and closes the Brazil cup menu by scaling its four pieces with iTween. If a Brazil cup is
 * already saved as current, PoeMenu destroys the menu and prompt singletons and loads the Copa
 * scene. Otherwise it sets qualCopa to "BRASIL", unlocks saved teams and animates the pieces in.
 * TiraMenu shrinks the same pieces.
 */
using UnityEngine;
using System.Collections;

public class MenuCopaBrasil : MonoBehaviour {

    public GameObject MenuCopaBRALinha1;
    public GameObject MenuCopaBRALinha2;

    public GameObject MenuCopaBRABack;

    public GameObject MenuCopaBRATitulo;

    public void PoeMenu()
    {
        if (ES2.Load<string>(Funcoes.dataPath + "tag=CopaAtual") == ("BRASIL"))
        { Destroy(ControlaMenus.Instance); Destroy(AnimaPrompts.Instance); Application.LoadLevel("Copa"); }
        // Zeroing every piece first makes each tween grow from nothing. The times stagger arrival:
        // the title and row 1 at 0.3 s, row 2 at 0.6 s and Back at 0.9 s.
        MenuCopaBRALinha1.transform.localScale = Vector3.zero;
        MenuCopaBRALinha2.transform.localScale = Vector3.zero;
        MenuCopaBRABack.transform.localScale = Vector3.zero;
        MenuCopaBRATitulo.transform.localScale = Vector3.zero;
		OpcoesDeJogo.Instance.qualCopa = "BRASIL";
		VerificaTimesTournament();
		iTween.ScaleTo(MenuCopaBRALinha1,iTween.Hash("scale", new Vector3(1f, 1f, 1f),"time",0.3f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuCopaBRALinha2,iTween.Hash("scale", new Vector3(1f, 1f, 1f),"time",0.6f, "easeType", "easeOutBack"));
		iTween.ScaleTo(MenuCopaBRATitulo,iTween.Hash("scale", new Vector3(1f, 1f, 1f),"time",0.3f, "easeType", "easeOutBack"));
        // With the saved tutorial flag at 0, Back stays hidden and the tutorial prompt opens
        // instead.
        if (ES2.Load<int>(Funcoes.dataPath + "tag=tutorial") == 0)
            { StartCoroutine("Tutorial"); }
        else
            {iTween.ScaleTo(MenuCopaBRABack, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.9f, "easeType", "easeOutBack")); }
	}

	public void TiraMenu()
	{
		iTween.ScaleTo(MenuCopaBRALinha1, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.6f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuCopaBRALinha2, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuCopaBRABack, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
		iTween.ScaleTo(MenuCopaBRATitulo, iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.6f, "easeType", "easeInBack"));
	}

	/// <summary>
	/// Acts only when the saved team count exceeds 9. Keys run from 1 to the count inclusive, so a
	/// count of 12 reads time1 through time12. Each name with a matching name + "TOUR" object gets
	/// usar = 1, and the sprites of its "Cadeado" children are turned off.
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
    IEnumerator Tutorial()
    {
        GameObject.Find("FraseTutorial").GetComponent<UILabel>().text = Localization.Get("Tutorial2");
        GameObject.Find("MaoTutorial0").transform.localScale = Vector3.zero;
        // Waits 0.6 s, as long as row 2 takes to grow, then assigns both AnimaPrompts fields so
        // they are in place when PoePrompt runs.
        yield return new WaitForSeconds(0.6f);
        AnimaPrompts.Instance.tutorial = true;
        AnimaPrompts.Instance.qualPrompt = "Tutorial";
        AnimaPrompts.Instance.PoePrompt();
    }
}
