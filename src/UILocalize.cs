/*
 * Sets the text of the attached UI component from a localization key. OnLocalize runs once in
 * Start and again on each later enable. When no key is set, it uses the legacy Text's current
 * content as the key. It looks the key up with Localization.Get and writes the result through the
 * value setter, which targets a legacy Text, the InputField that owns it, or a TextMeshProUGUI.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// Localize the target label.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(ILayoutElement))]
public class UILocalize : LocalizeBehaviour
{
	/// <summary>
	/// Localization key.
	/// </summary>

	public string key;

	/// <summary>
	/// Lets OnEnable skip the first enable, because Start already localizes once.
	/// </summary>
	bool mStarted = false;

    public string value
    {
        set
        {
            // A null or empty result is ignored, so the label keeps its current text.
            if (!string.IsNullOrEmpty(value))
            {
                ILayoutElement component = GetComponent<ILayoutElement>();
                UnityEngine.UI.Text label = component as UnityEngine.UI.Text;
                Image image = component as Image;
				TextMeshProUGUI textMeshProUGUI = component as TextMeshProUGUI;
                if (label != null)
                {
                    InputField inputField = label.GetComponentInParent<InputField>();
                    // When the Text is the InputField's display component, setting the text
                    // through the InputField keeps its stored text in step with what is shown.
                    if (inputField != null && inputField.textComponent == label)
                    {
                        inputField.text = value;
                    }
                    else
                    {
                        label.text = value;
                    }
                }
                else if (image == null && textMeshProUGUI != null)
                {
                    textMeshProUGUI.text = value;
                }
            }
        }
    }


    void OnEnable()
	{
		if (mStarted)
        {
            OnLocalize();
        }
	}

	void Start()
	{
		mStarted = true;
		OnLocalize();
	}

	/// <summary>
	/// Localize the widget.
	/// </summary>
	public override void OnLocalize()
	{
		if (string.IsNullOrEmpty(key))
		{
			// If no key was specified, use the data on the label
			var lbl = GetComponent<Text>();
			// Once copied, the key is kept, so later calls look up this original text rather than
			// the translated text now on the label.
			if (lbl != null) key = lbl.text;
		}

		if (!string.IsNullOrEmpty(key))
			value = Localization.Get(key);
	}
}
