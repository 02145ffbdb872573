// Stand-in for 2D Toolkit: a text mesh that prints its text when committed, a UI item whose
// release sends its message to its target, and a scrollbar's value.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color;

	public void Commit()
	{
		Debug.Log(Time.stamp + " text " + gameObject.name + ": " + text);
	}
}

public class tk2dUIItem : MonoBehaviour
{
	public GameObject sendMessageTarget;
	public string SendMessageOnReleaseMethodName;

	// The host's click: the button is released.
	public void release()
	{
		if (sendMessageTarget != null) sendMessageTarget.SendMessage(SendMessageOnReleaseMethodName);
	}
}

public class tk2dUIScrollbar : MonoBehaviour
{
	// 0..1
	public float Value;
}
