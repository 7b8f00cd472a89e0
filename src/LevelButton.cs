/*
 * Shows one level-select button: its 1-based number, a lock or completed marker, and an ad-unlock
 * button. setButton refreshes the display and rewires the click so it reports this button's index;
 * updateButton sets the visuals and then UpdateLock.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour
{

    #region variables
    public Text levelIndex;
    public GameObject completed;
    public GameObject locked;
    public GameObject unlockButton;
    internal int localIndex;

    #endregion

    #region RDA
    /// <summary>
    /// Clearing listeners first keeps a reused button from also firing an earlier action;
    /// clickAction receives the 0-based index.
    /// </summary>
    public void setButton(int index, bool isFree, bool isDone, Action<int> clickAction)
    {
        updateButton(index, isFree, isDone);
        GetComponent<Button>().onClick.RemoveAllListeners();
        GetComponent<Button>().onClick.AddListener(() => clickAction(index));
    }

    public void updateButton(int index, bool isFree, bool isDone)
    {
        localIndex = index;
        // Index 0 shows "1".
        levelIndex.text = (index + 1).ToString("0");
        locked.SetActive(isFree == false);
        if (isFree == false)
        {
            levelIndex.gameObject.SetActive(false);
            locked.SetActive(true);
        }
        else
        {
            levelIndex.gameObject.SetActive(true);
            locked.SetActive(false);
        }
        if (isDone == true)
            completed.SetActive(true);
        else
            completed.SetActive(false);

        UpdateLock();
    }

    /// <summary>
    /// The unlock button is only changed while a rewarded video is ready; otherwise it keeps its
    /// last state. For index 0 it shows in any pack after the first, with no level-activity check.
    /// </summary>
    internal void UpdateLock()
    {
        if (PersistentLocalSingleton<GlobalAdManager>.Instance.hasVideo("rewardedVideo"))
        {
            if (localIndex > 0)
            {
                // Shown when the previous level is active and this one is not.
                unlockButton.SetActive(PersistentLocalSingleton<GlobalAdManager>.Instance.hasVideo("rewardedVideo") && DataManager.Instance.isLevelActive(DataManager.Instance.currentPack, localIndex - 1) && !DataManager.Instance.isLevelActive(DataManager.Instance.currentPack, localIndex));
            }
            else if (localIndex == 0 && DataManager.Instance.currentPack > 0)
            {
                unlockButton.SetActive(PersistentLocalSingleton<GlobalAdManager>.Instance.hasVideo("rewardedVideo"));
            }
        }
    }
    #endregion
}
