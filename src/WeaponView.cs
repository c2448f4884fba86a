/*
 * Weapon selection screen. On each enable it fetches gun models and info panels from GunsStorage
 * and GunPanelsStorage, marks gun 0 as equipped and selects it. Selecting a gun shows only that
 * gun's model and panel and sets one of three buttons from PlayerPrefs. Locked shows when
 * "HasUnlockGun<id>" is 0; otherwise Equip or Unequip shows, depending on "HasEquipeGun<id>". Go
 * and Back first hide every model and panel. Go then loads scene 1, and Back returns to the level
 * select view.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WeaponView : MonoBehaviour
{
    public GameObject _buttonEquipe;
    public GameObject _buttonUnEquipe;
    public GameObject _buttonLocked;
    public GameObject[] _guns;
    public GameObject[] _gunPanels;
    
    // prev view
    public GameObject LevelSelectViewObj;
    
    /// <summary>
    /// Index of the selected gun in _guns and _gunPanels. GunButtonCallBack sets it, and equip,
    /// unequip and the gun 0 rule in RefreshButtons read it.
    /// </summary>
    private int CurrentGunID;

    // Use this for initialization
    void OnEnable()
    {
        SendToAndroid.Instance.SendToAndroidWithItemInfo(SendToAndroid.Instance.WeaponScene);
        // handgun becomes default gun that can be used always
        _guns = GunsStorage.share.GetGuns();
        _gunPanels = GunPanelsStorage.share.GetPanels();
        // This is written on every enable, so gun 0 is equipped each time the view opens, whatever
        // was saved before.
        PlayerPrefs.SetInt("HasEquipeGun0", 1);
        // Because GunButtonCallBack plays the button sound, opening the view plays it as well.
        GunButtonCallBack(0);
    }

    public void EquipeCallBack()
    {
        AudioManager.share.PlayAudio(AudioType.SoundButton);

        // The key is built by concatenation, for example gun 2 gives "HasEquipeGun2".
        PlayerPrefs.SetInt("HasEquipeGun"+CurrentGunID.ToString(), 1);
        RefreshButtons(CurrentGunID);
    }

    public void UnEquipeCallBack()
    {
        AudioManager.share.PlayAudio(AudioType.SoundButton);
        
        PlayerPrefs.SetInt("HasEquipeGun"+CurrentGunID.ToString(), 0);
        RefreshButtons(CurrentGunID);
    }
    
    public void GoCallBack()
    {
        AudioManager.share.PlayAudio(AudioType.SoundButton);
        
        // An index of -1 matches no element, so every panel and gun model is deactivated before
        // leaving.
        RefreshPanels(-1);
        RefreshGuns(-1);
        SceneManager.LoadScene(1);
    }

    public void BackCallBack()
    {
        SendToAndroid.Instance.SendToAndroidWithItemInfo(SendToAndroid.Instance.BackBtn);
        AudioManager.share.PlayAudio(AudioType.SoundButton);
        RefreshPanels(-1);
        RefreshGuns(-1);
        LevelSelectViewObj.SetActive(true);
        gameObject.SetActive(false);
    }

    public void GunButtonCallBack(int gunID)
    {
        AudioManager.share.PlayAudio(AudioType.SoundButton);
        
        CurrentGunID = gunID;
        RefreshGuns(gunID);
        RefreshPanels(gunID);
        // CurrentGunID is assigned before this call because RefreshButtons reads it to hide
        // Unequip for gun 0.
        RefreshButtons(gunID);
    }
    void RefreshGuns(int id)
    {
        // Index i of _guns and of _gunPanels is the gun id, so the same id selects a model and its
        // panel.
        for (int i = 0; i < _guns.Length; i++)
        {
            if (id == i)
            {
                _guns[i].gameObject.SetActive(true);
            }
            else
            {
                _guns[i].gameObject.SetActive(false);
            }
        }
    }
    void RefreshPanels(int id)
    {
        for (int i = 0; i < _gunPanels.Length; i++)
        {
            if (id == i)
            {
                _gunPanels[i].gameObject.SetActive(true);
            }
            else
            {
                _gunPanels[i].gameObject.SetActive(false);
            }
        }
    }
    void RefreshButtons(int id)
    {
        // A gun whose unlock key was never saved reads 0 and shows Locked. This applies to gun 0
        // too, since only its equip flag is written in this view.
        int hasUnlockedGun = PlayerPrefs.GetInt("HasUnlockGun"+id.ToString(), 0);
        if (hasUnlockedGun == 0)
        {
            _buttonEquipe.SetActive(false);
            _buttonUnEquipe.SetActive(false);
            _buttonLocked.SetActive(true);
        }
        else
        {
            int hasEquipeGun = PlayerPrefs.GetInt("HasEquipeGun"+id.ToString(), 0);
            if (hasEquipeGun == 0)
            {
                _buttonEquipe.SetActive(true);
                _buttonUnEquipe.SetActive(false);
            }
            else
            {
                _buttonEquipe.SetActive(false);
                // Gun 0 can never show Unequip, so it stays equipped once it is equipped.
                if (CurrentGunID==0)
                {
                    _buttonUnEquipe.SetActive(false);
                }
                else
                {
                    _buttonUnEquipe.SetActive(true);
                }
            }
            _buttonLocked.SetActive(false);
        }

    }
}
