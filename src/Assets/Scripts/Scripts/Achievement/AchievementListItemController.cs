/*
 * Binds one row of the achievement list to an entry, and assigning Info redraws the icon, texts
 * and buttons. Finished entries show a receive button, which is disabled once claimed, while
 * unfinished ones show a view button. Both buttons open the detail popup. After a receive, the
 * list is re-sorted so that claimed entries move down.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AchievementListItemController : MonoBehaviour
{
    #region Properties

    public Image ImageIcon;
    public Text TextName;
    public Text TextDescription;
    public Button ButtonReceive;
    public Button ButtonView;
    public AchievementListController listController;

	[SerializeField]
	AchievementDetailInfo info;
    public AchievementDetailInfo Info {
        get {
            return info;
        }
        set {
            info = value;
            DoRefresh ();
        }
    }

    #endregion

    #region Methods

    public void DoRefresh ()
    {
        Sprite spriteIcon = Resources.Load<Sprite> (Info.imageIconPath);
        if (spriteIcon != null) {
            ImageIcon.sprite = spriteIcon;
        }
        TextName.text = Info.name;
        TextDescription.text = Info.description;
        
        // Clamped progress of exactly 1 means the current value has reached the target.
        bool isCompleteDetail = Info.valueInfo.GetProgess () == 1;
        ButtonReceive.gameObject.SetActive (isCompleteDetail);
        ButtonView.gameObject.SetActive (!isCompleteDetail);
        ButtonReceive.interactable = !Info.isReceived;
    }

    public void OnClickButtonView ()
    {
        AchievementDetailsManager.DoShow (Info);
    }

    public void OnClickButtonReceive ()
    {
        StartCoroutine (CoroutineReceive ());
    }

    IEnumerator CoroutineReceive ()
    {
        yield return AchievementDetailsManager.DoShow (info);
        // The re-sort happens only if the player claimed in the popup, and it needs listController
        // to be assigned.
        if (Info.isReceived) {
            listController.DoUpdate ();
        }
    }
    #endregion
}
