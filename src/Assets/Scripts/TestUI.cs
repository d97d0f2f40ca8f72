/*
 * Appends each finished edit of the attached InputField as a new output line, then clears and
 * refocuses the field for the next entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestUI : MonoBehaviour
{
	private InputField input;
	private InputField.SubmitEvent se;

	public Text output;

	void Start()
	{
		input = this.gameObject.GetComponent<InputField>();
		se = new InputField.SubmitEvent();
		se.AddListener(ReplaceText);
		input.onEndEdit = se;
	}

	public void ReplaceText(string args)
	{
		output.text += "\n" + args;
		input.text = string.Empty;
		input.ActivateInputField();
	}
}
