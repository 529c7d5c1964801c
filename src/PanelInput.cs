/*
 * Runs a throwaway input dialog: Show sets the title, optional password mode and prefill, and
 * connects OK to the caller's action. Close destroys the dialog, so each use needs a new instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class PanelInput : ShowHideObject
{
    public Text textTitle;
    public Button btnClose;
    public Button btnOk;
    public InputField input;

    public void Show(string title,System.Action<string,System.Action>  action, string text = null, bool isPsd = false)
    {
		textTitle.text = title;
		if (isPsd)
		{
			input.contentType = InputField.ContentType.Password;
		}
		// A null or empty text keeps the prefab's existing input text.
		if (!string.IsNullOrEmpty(text))
		{
			input.text = text;
		}
		btnClose.onClick.AddListener(Close);
		btnOk.onClick.AddListener(delegate
		{
		    // The caller decides when to close by calling the Close it receives.
		    action(input.text, Close);
		});
    }

    public void Close()
    {
		Object.Destroy(gameObject);
	}
}
