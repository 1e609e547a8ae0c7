/*
 * Shows the static message in its text, copied once on Start, so set it before opening.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlertDialogManager : MonoBehaviour
{
    public static string descriptionText;
    public Text description;

    void Start()
    {
        description.text = descriptionText;
    }
}
