/*
 * Shows a message in a shared info panel. When the panel is dismissed through HideDialoges, it
 * also hides any extra panels the caller registered with that message. Registered extras stay
 * stored until that dismissal clears them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class InfoDialoge : MonoBehaviour
{
    public Text infoText;
    public GameObject infoDialogeMenu;
    [SerializeField]
    private GameObject extraDialogeToHide;
    [SerializeField]
    private List<GameObject> extraDialogesToHide;
    public void ShowInformation(string msg)
    {
        infoText.text = msg;
        infoDialogeMenu.SetActive(true);
    }
    public void ShowInformation(string msg, GameObject extraObj)
    {
        infoText.text = msg;
        infoDialogeMenu.SetActive(true);
        // Replaces any earlier registered panel without hiding it.
        extraDialogeToHide = extraObj;
    }
    public void ShowInformation(string msg, List<GameObject> extraObjs)
    {
        infoText.text = msg;
        infoDialogeMenu.SetActive(true);
        extraDialogesToHide = extraObjs;
    }

    public void HideDialoges()
    {
        infoDialogeMenu.SetActive(false);
        if (extraDialogeToHide != null)
        {
            extraDialogeToHide.SetActive(false);
        }
        if (extraDialogesToHide.Count > 0)
        {
            foreach (GameObject g in extraDialogesToHide)
            {
                g.SetActive(false);
            }
        }
        extraDialogeToHide = null;
        // The field holds the caller's own list, so this empties the list that was passed to
        // ShowInformation.
        extraDialogesToHide.Clear();
        Splash s = FindObjectOfType<Splash>();
        if (s)
        {
            s.GDPRDone();
        }
    }
}
