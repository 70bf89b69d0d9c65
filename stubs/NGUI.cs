// Replacement for NGUI, written from the game's calls: the widgets as plain data, a colour tween and the
// localization table, read from the game's Localization.txt (key=text lines).
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class UIAtlas { }

public class UISprite : Behaviour
{
	public string spriteName;
	public UIAtlas atlas;
	public float alpha = 1, fillAmount = 1;
	public Color color = new Color(1, 1, 1, 1);
	/// <summary>Nothing is drawn: the size is not kept.</summary>
	public void SetDimensions(int w, int h) { }
}

public class UILabel : Behaviour { public string text = ""; }
public class UIButton : Behaviour { }
public class UITexture : Behaviour { }

/// <summary>Tweens a widget's colour to the colour given over the duration.</summary>
public class TweenColor : MonoBehaviour
{
	Color from, to;
	float duration, elapsed;

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		var t = go.GetComponent<TweenColor>() ?? go.AddComponent<TweenColor>();
		var sprite = go.GetComponent<UISprite>();
		t.from = sprite ? sprite.color : color; t.to = color; t.duration = duration; t.elapsed = 0; t.enabled = true;
		return t;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float p = duration <= 0 ? 1 : Mathf.Clamp(elapsed / duration, 0, 1);
		var sprite = GetComponent<UISprite>();
		if (sprite) sprite.color = new Color(from.r + (to.r - from.r) * p, from.g + (to.g - from.g) * p, from.b + (to.b - from.b) * p, from.a + (to.a - from.a) * p);
		if (p >= 1) enabled = false;
	}
}

public static class Localization
{
	static Dictionary<string, string> table;

	/// <summary>The text for a key; a key the file lacks comes back as itself.</summary>
	public static string Get(string key)
	{
		if (table == null)
		{
			var file = Path.Combine(System.AppContext.BaseDirectory, "Localization.txt");
			table = KeyValueFile.Read(file);
		}
		return table.TryGetValue(key, out var text) ? text : key;
	}
}
