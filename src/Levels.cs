/*
 * One entry in the level list, whose sibling index is its level number. On enable it finds its
 * animators, level panel, buttons and lock image by fixed child positions and hooks up the
 * buttons. It then chooses whether the open button, the ad button or the lock shows, based on the
 * saved level. Open reveals the level panel, Play stores the level and loads the next scene, and
 * the ad button asks LevelSelection to show a rewarded video; completing that video calls updateUI
 * again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Levels : MonoBehaviour {

#region butttons
    public Button   btnOpen, btnRewardedVideo, btnPlay;
    #endregion
#region images
    Image imgLock;
    #endregion
    Animator[] animators;

    GameObject level;

    SoundManager sound_manager;

    private void OnEnable()
    {
        LevelSelection.leveNum = PlayerPrefs.GetInt("VehicleNumber" + VehicleSelection.currentVehicle + "Level");
        #region gettingAnimators
        animators = new Animator[2];
        // Layout expected under the first child: 1 and 2 are animators, 3 is the level panel, 4
        // the open button, 5 the ad button and 6 the lock image.
        animators[0] = transform.GetChild(0).GetChild(1).GetComponent<Animator>();
        animators[1] = transform.GetChild(0).GetChild(2).GetComponent<Animator>();
        #endregion
        #region gettingGmaeObjects
        level = transform.GetChild(0).GetChild(3).gameObject;
        #endregion
        #region gettingButtons
        btnOpen = transform.GetChild(0).GetChild(4).GetComponent<Button>();
        btnOpen.onClick.AddListener(OpenButtonEvent);
        btnRewardedVideo = transform.GetChild(0).GetChild(5).GetComponent<Button>();
        btnRewardedVideo.onClick.AddListener(RewardButtonEvent);
        // The play button must be the level panel's last child.
        btnPlay = level.transform.GetChild(level.transform.childCount - 1).GetComponent<Button>();
        btnPlay.onClick.AddListener(PlayButtonEvent);
        #endregion
        #region gettingImages
        imgLock = transform.GetChild(0).GetChild(6).GetComponent<Image>();
        #endregion

        // Runs after every button and the lock image are found, since updateUI toggles them.
        updateUI();

        sound_manager = GameObject.FindWithTag("SoundManager").GetComponent<SoundManager>();
    }

    /// <summary>
    /// Removing the listeners here stops each new enable from adding a second handler to the same
    /// buttons.
    /// </summary>
    private void OnDisable()
    {
        btnOpen.onClick.RemoveListener(OpenButtonEvent);
        btnRewardedVideo.onClick.RemoveListener(RewardButtonEvent);
        btnPlay.onClick.RemoveListener(PlayButtonEvent);
    }

    public void OpenButtonEvent()
    {
        for (int i = 0; i < animators.Length; i++)
        {
            animators[i].enabled = true;
        }
        level.SetActive(true);
        btnOpen.gameObject.SetActive(false);
        sound_manager.ButtonClickSound();
    }

    public void PlayButtonEvent()
    {
        // The level is set before the load so GameManager reads the entry that was clicked.
        LevelSelection.leveNum = transform.GetSiblingIndex();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        sound_manager.ButtonClickSound();
    }

    public void RewardButtonEvent()
    {
        LevelSelection.RewardedVideoShow();
        sound_manager.ButtonClickSound();
    }

    public void updateUI()
    {
        // Example with leveNum 2: entries 0 to 2 show the open button, entry 3 shows the ad
        // button, and entries 4 and up show the lock. Entries 8 and up never offer the ad.
        if (transform.GetSiblingIndex() <= LevelSelection.leveNum)
        {
            btnOpen.gameObject.SetActive(true);
            btnRewardedVideo.gameObject.SetActive(false);
            imgLock.gameObject.SetActive(false);
        }
        else if(LevelSelection.leveNum + 1 == transform.GetSiblingIndex() && transform.GetSiblingIndex() < 8)
        {
            btnOpen.gameObject.SetActive(false);
            btnRewardedVideo.gameObject.SetActive(true);
            imgLock.gameObject.SetActive(false);
        }
        else
        {
            btnOpen.gameObject.SetActive(false);
            btnRewardedVideo.gameObject.SetActive(false);
            imgLock.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Same three states, but the unlocked test uses val while the ad test still uses leveNum. Here
    /// the ad can show up to index 8.
    /// </summary>
    public void updateUI(int val)
    {
        if (transform.GetSiblingIndex() <= val)
        {
            btnOpen.gameObject.SetActive(true);
            btnRewardedVideo.gameObject.SetActive(false);
            imgLock.gameObject.SetActive(false);
        }
        else if (LevelSelection.leveNum + 1 == transform.GetSiblingIndex() && transform.GetSiblingIndex() < 9)
        {
            btnOpen.gameObject.SetActive(false);
            btnRewardedVideo.gameObject.SetActive(true);
            imgLock.gameObject.SetActive(false);
        }
        else
        {
            btnOpen.gameObject.SetActive(false);
            btnRewardedVideo.gameObject.SetActive(false);
            imgLock.gameObject.SetActive(true);
        }
    }

}
