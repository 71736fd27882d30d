/*
 * On Awake, replaces a UILabel's text with the localized text looked up by that text.
 */
using UnityEngine;

[AddComponentMenu("ProjectT/UI/Util/UILocalizationLabel")]
public class UILocalizationLabel : MonoBehaviour
{
	void Awake()
	{
		UILabel label = GetComponent<UILabel>();
		if (label == null)
		{
			return;
		}

		label.text = LocalizationManager.Instance.GetText(label.text);
	}
}
