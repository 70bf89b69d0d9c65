/*
 * Animates the world cup purchase menu in and out and marks teams already bought, using its own
 * set of objects in the same way as the European menu. PoeMenu sets OpcoesDeJogo.Instance.qualCopa
 * to "MUNDO" before animating. VerificaTimes runs after the scale-up tweens have started, and
 * TiraMenu shrinks everything back to zero.
 */
using UnityEngine;

public class MenuCompraMundo : MonoBehaviour
{
	public GameObject MenuCompraMNDLinha1;

	public GameObject MenuCompraMNDLinha2;

	public GameObject MenuCompraMNDBack;

	public GameObject MenuCompraMNDBarra1;

	public GameObject MenuCompraMNDBarra2;

	public GameObject MenuTacasMND;

	public void PoeMenu()
	{
		OpcoesDeJogo.Instance.qualCopa = "MUNDO";
		// Zero width with height kept makes the bar tweens grow horizontally; lines, back button
		// and trophies start from zero scale.
		this.MenuCompraMNDBarra1.transform.localScale = new Vector3(0f, 1f, 1f);
		this.MenuCompraMNDBarra2.transform.localScale = new Vector3(0f, 1f, 1f);
		this.MenuCompraMNDLinha1.transform.localScale = Vector3.zero;
		this.MenuCompraMNDLinha2.transform.localScale = Vector3.zero;
		this.MenuCompraMNDBack.transform.localScale = Vector3.zero;
		this.MenuTacasMND.transform.localScale = Vector3.zero;
		iTween.ScaleTo(this.MenuCompraMNDBarra1, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(1f, 1f, 1f),
			"time",
			0.4f,
			"easeType",
			"easeOutBack"
		}));
		iTween.ScaleTo(this.MenuCompraMNDBarra2, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(1f, 1f, 1f),
			"time",
			0.5f,
			"easeType",
			"easeOutBack"
		}));
		iTween.ScaleTo(this.MenuCompraMNDLinha1, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(1f, 1f, 1f),
			"time",
			0.3f,
			"easeType",
			"easeOutBack"
		}));
		iTween.ScaleTo(this.MenuCompraMNDLinha2, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(1f, 1f, 1f),
			"time",
			0.6f,
			"easeType",
			"easeOutBack"
		}));
		iTween.ScaleTo(this.MenuCompraMNDBack, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(1f, 1f, 1f),
			"time",
			0.9f,
			"easeType",
			"easeOutBack"
		}));
		iTween.ScaleTo(this.MenuTacasMND, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(1f, 1f, 1f),
			"time",
			0.9f,
			"easeType",
			"easeOutBack"
		}));
		this.VerificaTimes();
	}

	public void TiraMenu()
	{
		// Exit timings differ from entry: Barra1 takes 0.5 s, Barra2 0.3 s, Linha1 0.6 s, and the
		// remaining items 0.3 s.
		iTween.ScaleTo(this.MenuCompraMNDBarra1, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(0f, 1f, 1f),
			"time",
			0.5f,
			"easeType",
			"easeInBack"
		}));
		iTween.ScaleTo(this.MenuCompraMNDBarra2, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(0f, 1f, 1f),
			"time",
			0.3f,
			"easeType",
			"easeInBack"
		}));
		iTween.ScaleTo(this.MenuCompraMNDLinha1, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(0f, 0f, 1f),
			"time",
			0.6f,
			"easeType",
			"easeInBack"
		}));
		iTween.ScaleTo(this.MenuCompraMNDLinha2, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(0f, 0f, 1f),
			"time",
			0.3f,
			"easeType",
			"easeInBack"
		}));
		iTween.ScaleTo(this.MenuCompraMNDBack, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(0f, 0f, 1f),
			"time",
			0.3f,
			"easeType",
			"easeInBack"
		}));
		iTween.ScaleTo(this.MenuTacasMND, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(0f, 0f, 1f),
			"time",
			0.3f,
			"easeType",
			"easeInBack"
		}));
	}

	private void VerificaTimes()
	{
		// Same save-file count as the European menu; only counts of 10 or more lead to any team
		// being marked.
		int contagemTimes = ES2.Load<int>("pinhockey.txt?tag=contagemTimes");
		if (contagemTimes > 9)
		{
			for (int i = 1; i <= contagemTimes; i++)
			{
				string nomeTime = ES2.Load<string>("pinhockey.txt?tag=time" + i);
				// Skips saved names with no active object, and names whose Find result, for
				// example through a slash path, carries a different name.
				if (GameObject.Find(nomeTime) && nomeTime == GameObject.Find(nomeTime).name)
				{
					GameObject TimeBotao = GameObject.Find(nomeTime);
					// Disabling the collider blocks further purchase clicks on a bought team; the
					// price child is hidden and the Comprado sprite enabled.
					TimeBotao.GetComponent<Collider>().enabled = false;
					foreach (Transform child in TimeBotao.transform)
					{
						if (child.name == "TimeValor")
						{
							child.localScale = Vector3.zero;
						}
						if (child.name == "Comprado")
						{
							child.GetComponent<UISprite>().enabled = true;
						}
					}
				}
			}
		}
	}
}
