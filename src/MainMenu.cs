/*
 * Runs the title screen. On Start it restores the saved mute choices into AudioManager, then
 * paints the level and teddy buttons from saved progress while summing the hearts that later
 * decide which seasons Play unlocks. Each public handler plays a click first. Play and CloseLevels
 * move the MenuCamera by flipping camAtA. ResetProgress clears both saved lists, saves them and
 * reloads the scene, so Start repaints everything from empty.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{

    public static MainMenu inst;

    public GameObject musicBtn, soundBtn;
    public GameObject levels, startMenu;
    public Animator levelAnim;
    public Button helpBtn;
    public GameObject helpPanel;
    public Sprite notYetUnlockedSprite;
    public GameObject elevenToTwentyLock;
    public GameObject twentyOneToThirtyLock;
    public GameObject thirtyOneToFourtyLock;
    public Button autumn;
    public Button winter;
    public Button spring;
    public GameObject resetPanel;
    /// <summary>
    /// Sum of every saved Passed entry, built in Start; Play compares it against 20, 50 and 80.
    /// </summary>
    public int totalHearts;
    public Sprite nextLevel;
    public List<Sprite> achievements;
    public List<GameObject> levelButtons;
    public List<Sprite> teddiesprites;
    public List<GameObject> levelTeddies;

    private void Awake()
    {
        inst = this;
    }

    private void Start()
    {
        // PlayerPrefs.GetFloat returns 0 for an unset key, so a fresh install counts as unmuted
        // and the music plays.
        if (PlayerPrefs.GetFloat("MusicMute") != 1)
        {
            AudioManager.inst.PlayMusic("MenuMusic");
        }
        else
        {
            musicBtn.GetComponent<Image>().sprite = AudioManager.inst.musicmute;
            AudioManager.inst.musicEnabled = false;
        }

        if (PlayerPrefs.GetFloat("SoundMute") == 1)
        {
            soundBtn.GetComponent<Image>().sprite = AudioManager.inst.soundmute;
            AudioManager.inst.soundEnabled = false;
        }
        AudioManager.inst.Stop("LevelMusic");

        // x counts passed levels and is also the index of each level button. Entry value i picks
        // achievements[i-1], so every entry must be at least 1.
        int x = 0;
        foreach (int i in XMLManager.ins.le.Passed)
        {
            levelButtons[x].GetComponent<Image>().sprite = achievements[i-1];
            totalHearts += i;
            x++;
        }

        // Each gathered value indexes teddiesprites directly from zero, while y walks levelTeddies
        // in order.
        int y = 0;
        foreach (int i in XMLManager.ins.tp.Gathered)
        {
            levelTeddies[y].GetComponent<Image>().sprite = teddiesprites[i];
            y++;
        }

        Debug.Log(x);
        // After three passed levels x is 3, so the fourth button gets the nextLevel sprite; the
        // guard skips this once every button is passed.
        if(x < levelButtons.Count)
            levelButtons[x].GetComponent<Image>().sprite = nextLevel;
    }

    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            Application.Quit();
    }

    public void MoreApps()
    {
        AudioManager.inst.Play("Click");
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    public void Play()
    {
        AudioManager.inst.Play("Click");
        if (!levels.activeInHierarchy)
        {
            levels.SetActive(true);

            // The thresholds are nested, so unlocks come in tiers: with 60 hearts autumn and
            // winter open, while spring needs more than 80.
            if (totalHearts > 20)
            {
                if (totalHearts > 50)
                {
                    if (totalHearts > 80)
                    {
                        thirtyOneToFourtyLock.SetActive(false);
                        spring.interactable = true;
                    }
                    twentyOneToThirtyLock.SetActive(false);
                    winter.interactable = true;
                }
                elevenToTwentyLock.SetActive(false);
                autumn.interactable = true;
            }

            startMenu.GetComponent<Animator>().SetTrigger("Closing");

            Camera.main.GetComponent<MenuCamera>().camAtA = false;
        }
    }

    public void Music()
    {
        AudioManager.inst.Play("Click");
        AudioManager.inst.Music();
    }

    public void Sound()
    {
        AudioManager.inst.Play("Click");
        AudioManager.inst.Sound();
    }

    public void LoadLevel(GameObject button)
    {
        AudioManager.inst.Play("Click");
        AudioManager.inst.Stop("MenuMusic");
        // Locked buttons are recognised only by carrying notYetUnlockedSprite. Any other sprite
        // loads the scene named Level plus the button's name, such as Level7 for a button named 7.
        if (button.GetComponent<Image>().sprite != notYetUnlockedSprite)
            SceneManager.LoadScene("Level" + button.name);
    }

    public void CloseLevels()
    {
        AudioManager.inst.Play("Click");
        ZenvirixCMS.Instance.StartCMSAction("Back");
        levelAnim.SetTrigger("Back");
        startMenu.SetActive(true);
        Camera.main.GetComponent<MenuCamera>().camAtA = true;
    }

    public void ResetProgress()
    {
        AudioManager.inst.Play("Click");
        // Both saves run before the reload, so the reloaded menu's Start finds nothing passed or
        // gathered.
        XMLManager.ins.le.Passed = new List<int>();
        XMLManager.ins.tp.Gathered = new List<int>();

        XMLManager.ins.SaveTeddyProgress();
        XMLManager.ins.SaveGameProgress();

        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void OpenResetPrompt()
    {
        resetPanel.SetActive(true);
    }

    public void ShowHelp()
    {
        AudioManager.inst.Play("Click");

        helpBtn.interactable = false;
        startMenu.SetActive(false);
        helpPanel.SetActive(true);
    }

    public void CloseHelp()
    {
        AudioManager.inst.Play("Click");

        helpPanel.GetComponent<Animator>().SetTrigger("Closing");
        startMenu.SetActive(true);

        helpBtn.interactable = true;
    }

    public void ActivateMenu(GameObject go)
    {
        AudioManager.inst.Play("Click");
        go.SetActive(true);
        levelAnim.SetTrigger("Back");
    }

    /// <summary>
    /// Does nothing while the level list is already active, so repeated presses don't retrigger the
    /// Closing animation.
    /// </summary>
    public void Back(GameObject go)
    {
        AudioManager.inst.Play("Click");
        if (!levels.activeInHierarchy)
        {
            levels.SetActive(true);
            go.GetComponent<Animator>().SetTrigger("Closing");
        }

    }
}
