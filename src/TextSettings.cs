/*
 * ApplyGlobalFont assigns globalFontStyle to every active UI Text that FindObjectsOfType returns,
 * and the component also runs in edit mode.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class TextSettings : MonoBehaviour
{
    public Font globalFontStyle;

    Text[] textsInTHeScene;

    public void ApplyGlobalFont()
    {
        textsInTHeScene = FindObjectsOfType<Text>();
        for (int i = 0; i < textsInTHeScene.Length; i++)
        {
            textsInTHeScene[i].font = globalFontStyle;
        }
    }
}
