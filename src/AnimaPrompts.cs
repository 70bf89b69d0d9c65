/*
 * Pops in, over 0.5 s, and shrinks away, in 0.3 s, the prompt named by qualPrompt, which is looked
 * up by name on each call.
 */
using UnityEngine;

/// <summary>
/// Shows and hides the prompt object named by qualPrompt.
/// </summary>
public class AnimaPrompts : MonoBehaviour {

	public static AnimaPrompts Instance;
	public string qualPrompt;
	public bool tutorial;

	void Awake () {
		Instance = this;
	}

	public void PoePrompt () {
		GameObject prompt = GameObject.Find(qualPrompt);
		// Starting at zero makes the pop play even when the prompt is already showing.
		prompt.transform.localScale = Vector3.zero;
		iTween.ScaleTo(prompt, iTween.Hash("scale", new Vector3(1f, 1f, 1f), "time", 0.5f, "easeType", "easeOutBack"));
	}

	public void TiraPrompt () {
		iTween.ScaleTo(GameObject.Find(qualPrompt), iTween.Hash("scale", new Vector3(0f, 0f, 1f), "time", 0.3f, "easeType", "easeInBack"));
	}
}
