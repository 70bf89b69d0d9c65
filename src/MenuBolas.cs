/*
 * Animates a ball-selection menu in and out and marks which saved balls are owned and which one is
 * in use. PoeMenu collapses the bar to zero width and every ball, value label and back button to
 * zero scale. It then starts iTween scale-ups back to full size and finally calls VerificaBolas,
 * which reads the owned-ball list from the ES2 save file and updates scene objects whose names are
 * built from each ball id. TiraMenu runs the reverse tweens and leaves the objects in the scene at
 * zero scale.
 */
using UnityEngine;

public class MenuBolas : MonoBehaviour
{
	public GameObject MenuBolasBarra;
	public GameObject MenuBola1;
	public GameObject MenuBola2;
	public GameObject MenuBola3;
	public GameObject MenuBola4;
	public GameObject MenuBola5;
	public GameObject MenuBolasValor1;
	public GameObject MenuBolasValor2;
	public GameObject MenuBolasValor3;
	public GameObject MenuBolasValor4;
	public GameObject MenuBolasValor5;
	public GameObject MenuBolasBack;

	public void PoeMenu()
	{
		// Resetting scales before the tweens makes each ScaleTo animate from nothing; the bar
		// keeps y and z at 1, so it only grows in width.
		MenuBolasBarra.transform.localScale = new Vector3(0f, 1f, 1f);
		MenuBola1.transform.localScale = Vector3.zero;
		MenuBola2.transform.localScale = Vector3.zero;
		MenuBola3.transform.localScale = Vector3.zero;
		MenuBola4.transform.localScale = Vector3.zero;
		MenuBola5.transform.localScale = Vector3.zero;
		MenuBolasValor1.transform.localScale = Vector3.zero;
		MenuBolasValor2.transform.localScale = Vector3.zero;
		MenuBolasValor3.transform.localScale = Vector3.zero;
		MenuBolasValor4.transform.localScale = Vector3.zero;
		MenuBolasValor5.transform.localScale = Vector3.zero;
		MenuBolasBack.transform.localScale = Vector3.zero;
		iTween.ScaleTo(this.MenuBolasBarra, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(1f, 1f, 1f),
			"time",
			0.5f,
			"easeType",
			"easeOutBack"
		}));
		// Durations mirror around ball 3: 0.3 s for the middle, 0.6 s for balls 2 and 4, and 0.9 s
		// for balls 1 and 5, so the row settles from the centre outward. The value labels repeat
		// the same pattern.
		iTween.ScaleTo(this.MenuBola1, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(1f, 1f, 1f),
			"time",
			0.9f,
			"easeType",
			"easeOutBack"
		}));
		iTween.ScaleTo(this.MenuBola2, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(1f, 1f, 1f),
			"time",
			0.6f,
			"easeType",
			"easeOutBack"
		}));
		iTween.ScaleTo(this.MenuBola3, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(1f, 1f, 1f),
			"time",
			0.3f,
			"easeType",
			"easeOutBack"
		}));
		iTween.ScaleTo(this.MenuBola4, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(1f, 1f, 1f),
			"time",
			0.6f,
			"easeType",
			"easeOutBack"
		}));
		iTween.ScaleTo(this.MenuBola5, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(1f, 1f, 1f),
			"time",
			0.9f,
			"easeType",
			"easeOutBack"
		}));
		iTween.ScaleTo(this.MenuBolasValor1, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(1f, 1f, 1f),
			"time",
			0.9f,
			"easeType",
			"easeOutBack"
		}));
		iTween.ScaleTo(this.MenuBolasValor2, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(1f, 1f, 1f),
			"time",
			0.6f,
			"easeType",
			"easeOutBack"
		}));
		iTween.ScaleTo(this.MenuBolasValor3, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(1f, 1f, 1f),
			"time",
			0.3f,
			"easeType",
			"easeOutBack"
		}));
		iTween.ScaleTo(this.MenuBolasValor4, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(1f, 1f, 1f),
			"time",
			0.6f,
			"easeType",
			"easeOutBack"
		}));
		iTween.ScaleTo(this.MenuBolasValor5, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(1f, 1f, 1f),
			"time",
			0.9f,
			"easeType",
			"easeOutBack"
		}));
		iTween.ScaleTo(this.MenuBolasBack, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(1f, 1f, 1f),
			"time",
			0.9f,
			"easeType",
			"easeOutBack"
		}));
		// Runs after the scale-ups have started, so the iTween.Stop inside it can cancel a tween
		// already running on a value object.
		this.VerificaBolas();
	}

	public void TiraMenu()
	{
		iTween.ScaleTo(this.MenuBolasBarra, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(0f, 1f, 1f),
			"time",
			0.5f,
			"easeType",
			"easeInBack"
		}));
		// Reverse of PoeMenu: balls 1 and 5 now take 0.3 s and ball 3 takes 0.9 s, so the row
		// empties from the edges inward; z stays at 1.
		iTween.ScaleTo(this.MenuBola1, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(0f, 0f, 1f),
			"time",
			0.3f,
			"easeType",
			"easeInBack"
		}));
		iTween.ScaleTo(this.MenuBola2, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(0f, 0f, 1f),
			"time",
			0.6f,
			"easeType",
			"easeInBack"
		}));
		iTween.ScaleTo(this.MenuBola3, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(0f, 0f, 1f),
			"time",
			0.9f,
			"easeType",
			"easeInBack"
		}));
		iTween.ScaleTo(this.MenuBola4, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(0f, 0f, 1f),
			"time",
			0.6f,
			"easeType",
			"easeInBack"
		}));
		iTween.ScaleTo(this.MenuBola5, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(0f, 0f, 1f),
			"time",
			0.3f,
			"easeType",
			"easeInBack"
		}));
		iTween.ScaleTo(this.MenuBolasValor1, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(0f, 0f, 1f),
			"time",
			0.3f,
			"easeType",
			"easeInBack"
		}));
		iTween.ScaleTo(this.MenuBolasValor2, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(0f, 0f, 1f),
			"time",
			0.6f,
			"easeType",
			"easeInBack"
		}));
		iTween.ScaleTo(this.MenuBolasValor3, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(0f, 0f, 1f),
			"time",
			0.9f,
			"easeType",
			"easeInBack"
		}));
		iTween.ScaleTo(this.MenuBolasValor4, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(0f, 0f, 1f),
			"time",
			0.6f,
			"easeType",
			"easeInBack"
		}));
		iTween.ScaleTo(this.MenuBolasValor5, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(0f, 0f, 1f),
			"time",
			0.3f,
			"easeType",
			"easeInBack"
		}));
		iTween.ScaleTo(this.MenuBolasBack, iTween.Hash(new object[]
		{
			"scale",
			new Vector3(0f, 0f, 1f),
			"time",
			0.3f,
			"easeType",
			"easeInBack"
		}));
	}

	/// <summary>
	/// Hides the owned marker and the price of every saved ball, then shows the marker for the ball
	/// currently in use.
	/// </summary>
	private void VerificaBolas()
	{
		// Number of saved ball entries; with 0 the loop does nothing and only the in-use marker is
		// set. Example: a count of 2 reads the tags bola1 and bola2.
		int contagemBolas = ES2.Load<int>("pinhockey.txt?tag=contagemBolas");
		for (int i = 1; i <= contagemBolas; i++)
		{
			// Each loaded id must match an active object named CompradoBola followed by that id,
			// because the result of Find is used without a null check.
			GameObject.Find("CompradoBola" + ES2.Load<int>("pinhockey.txt?tag=bola" + i)).GetComponent<UISprite>().enabled = false;
			GameObject valorBola = GameObject.Find("Bola" + ES2.Load<int>("pinhockey.txt?tag=bola" + i) + "Valor");
			// Stopping first keeps a scale-up started in PoeMenu from growing the label back after
			// it is set to zero here.
			iTween.Stop(valorBola);
			valorBola.transform.localScale = Vector3.zero;
		}
		// Runs after the loop has disabled the marker of every saved ball, so among those only the
		// ball in use ends up with its marker shown.
		GameObject.Find("CompradoBola" + ES2.Load<int>("pinhockey.txt?tag=bolaEmUso")).GetComponent<UISprite>().enabled = true;
	}
}
