/*
 * Fills the attached popup list with the names of Localization's language assets and switches the
 * current language when the user picks one. Start wires the popup to send OnLanguageSelection
 * messages to this object.
 */
using UnityEngine;

[RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NGUI/Interaction/Language Selection")]
public class LanguageSelection : MonoBehaviour
{
    private UIPopupList mList;

    private void Start()
    {
        this.mList = base.GetComponent<UIPopupList>();
        this.UpdateList();
        this.mList.eventReceiver = base.gameObject;
        this.mList.functionName = "OnLanguageSelection";
    }

    private void UpdateList()
    {
        // When Localization is absent or has no languages, the list is left untouched. Null assets
        // are skipped, so the list can hold fewer items than there are languages.
        if (Localization.instance != null && Localization.instance.languages != null && Localization.instance.languages.Length > 0)
        {
            this.mList.items.Clear();
            int i = 0;
            int num = Localization.instance.languages.Length;
            while (i < num)
            {
                TextAsset textAsset = Localization.instance.languages[i];
                if (textAsset != null)
                {
                    this.mList.items.Add(textAsset.name);
                }
                i++;
            }
            this.mList.selection = Localization.instance.currentLanguage;
        }
    }

    private void OnLanguageSelection(string language)
    {
        if (Localization.instance != null)
        {
            Localization.instance.currentLanguage = language;
        }
    }
}
