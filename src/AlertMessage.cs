/*
 * Blinks a given message on the first child's text mesh, switching between it and blank every
 * quarter second until hide stops and clears it.
 */
using UnityEngine;

public class AlertMessage : MonoBehaviour
{
	private tk2dTextMesh tm;
	private string myText;

	void Start()
	{
		tm = transform.GetChild(0).GetComponent<tk2dTextMesh>();

		hide();
	}

	public void show_message( string message )
	{
		// Kept so toggle can put the message back on each visible phase.
		myText = message;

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
		if (tm.text == string.Empty)
		{
			tm.text = myText;
		}
		else
		{
			tm.text = string.Empty;
		}
		tm.Commit();
	}
}
