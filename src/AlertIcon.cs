/*
 * Blinks a "!" on the first child's text mesh, switching every quarter second after show_alert
 * until hide stops and clears it.
 */
using UnityEngine;

public class AlertIcon : MonoBehaviour
{
	private tk2dTextMesh tm;

	void Start()
	{
		tm = transform.GetChild(0).GetComponent<tk2dTextMesh>();

		hide();
	}

	public void show_alert()
	{
		tm.text = string.Empty;
		tm.Commit();

		this.InvokeRepeating("toggle", 0f, 0.25f);
	}

	public void hide()
	{
		this.CancelInvoke("toggle");

		tm.text = string.Empty;
		tm.Commit();
	}

	void toggle()
	{
		// Empty text shows the mark and anything else clears it, so each call flips.
		if (tm.text == string.Empty)
		{
			tm.text = "!";
		}
		else
		{
			tm.text = string.Empty;
		}
		tm.Commit();
	}
}
