/*
 * Runs one level: it counts the timer down, and on finish turns hearts and time left into points
 * and picks a medal. It records the medal and the teddy count for the level in the XMLManager
 * lists, then saves both. The lists are indexed by build index minus one, so level 1 is entry 0.
 * The remaining methods play a click and load scenes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Only the first Awake sets this; Teddy and GirlController reach teddies and FinishedLevel
    /// through it.
    /// </summary>
    public static GameManager instance;

    public Text timerTxt;
    public Animator anim;
    private float timer;
    public GameObject player;
    public int teddies;
    public int levelTimer = 60;
    public GameObject nextLvlBtn;

    public List<Sprite> teddySprites;
    public Image teddieDisplay;

    public int goldMedalScore;
    public int silverMedalScore;
    public int bronzeMedalScore;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        timer = levelTimer;
        AudioManager.inst.PlayMusic("LevelMusic");
    }

    public void Restart()
    {
        AudioManager.inst.Play("Click");
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// Only the label stops at zero: timer itself keeps falling below zero, which lowers the points
    /// of a late finish.
    /// </summary>
    void FixedUpdate() {
        timer -= Time.deltaTime;
        if (timer > 0) {
            timerTxt.text = ((int)timer).ToString();
        }
    }

    public void FinishedLevel()
    {
        AudioManager.inst.Play("LevelFinish");
        int index = SceneManager.GetActiveScene().buildIndex;
        // For example, 4 hearts and 12.5 s left give 4*10 + 12.5*20 = 290 points, and each medal
        // needs strictly more than its threshold.
        int points = (int)(player.GetComponent<GirlController>().hearts * 10 + timer * 20);
        if (points > goldMedalScore)
        {
            AudioManager.inst.Play("Gold");
            // An entry is appended only when the level has none yet, and Add lands at position
            // index-1 only if index is Count+1. That holds because LevelManager opens levels one
            // past the passed count. The gold branch overwrites the stored value, while the lower
            // branches only raise it.
            if (index > XMLManager.ins.le.Passed.Count)
            {
                XMLManager.ins.le.Passed.Add(3);
                Debug.Log("Dodata 3");
            }
            else
            {
                XMLManager.ins.le.Passed[index - 1] = 3;
            }
            anim.SetTrigger("ThreeHearts");
        }
        else if (points > silverMedalScore)
        {
            AudioManager.inst.Play("Silver");
            if (index > XMLManager.ins.le.Passed.Count)
            {
                XMLManager.ins.le.Passed.Add(2);
                Debug.Log("Dodata 2");
            }
            else if(XMLManager.ins.le.Passed[index - 1] < 2)
            {
                XMLManager.ins.le.Passed[index - 1] = 2;
            }
            anim.SetTrigger("TwoHearts");
        }
        else if (points > bronzeMedalScore)
        {
            AudioManager.inst.Play("Bronze");
            if (index > XMLManager.ins.le.Passed.Count)
            {
                XMLManager.ins.le.Passed.Add(1);
                Debug.Log("Dodata 1");
            }
            else if (XMLManager.ins.le.Passed[index - 1] < 1)
            {
                XMLManager.ins.le.Passed[index - 1] = 1;
            }
            anim.SetTrigger("OneHeart");
        }
        else
        {
            // With no medal, the next-level button is hidden and no medal is stored for the level.
            nextLvlBtn.SetActive(false);
        }
        if (SceneManager.GetActiveScene().buildIndex == 40)
        {
            nextLvlBtn.SetActive(false);
        }
        if (teddies == 3)
        {
            if (index > XMLManager.ins.tp.Gathered.Count)
            {
                XMLManager.ins.tp.Gathered.Add(3);
                Debug.Log("Dodata 3");
            }
            else
            {
                XMLManager.ins.tp.Gathered[index - 1] = 3;
            }
        }
        else if (teddies == 2)
        {
            if (index > XMLManager.ins.tp.Gathered.Count)
            {
                XMLManager.ins.tp.Gathered.Add(2);
                Debug.Log("Dodata 2");
            }
            else if (XMLManager.ins.tp.Gathered[index - 1] < 2)
            {
                XMLManager.ins.tp.Gathered[index - 1] = 2;
            }
        }
        else if (teddies == 1)
        {
            if (index > XMLManager.ins.tp.Gathered.Count)
            {
                XMLManager.ins.tp.Gathered.Add(1);
                Debug.Log("Dodata 1");
            }
            else if (XMLManager.ins.tp.Gathered[index - 1] < 1)
            {
                XMLManager.ins.tp.Gathered[index - 1] = 1;
            }
        }
        else if (points > bronzeMedalScore && index > XMLManager.ins.tp.Gathered.Count)
        {
            // With no teddies, a 0 is appended only when a medal was won and the level has no
            // teddy entry yet.
            XMLManager.ins.tp.Gathered.Add(0);
        }
        XMLManager.ins.SaveGameProgress();
        XMLManager.ins.SaveTeddyProgress();
        Debug.Log(teddies);
        // teddies indexes the sprite list directly, so the list needs an entry for every count
        // reached: four for counts 0 to 3.
        teddieDisplay.sprite = teddySprites[teddies];
    }

    public void NextLevel()
    {
        AudioManager.inst.Play("Click");
        XMLManager.ins.SaveGameProgress();
        XMLManager.ins.SaveTeddyProgress();
        ZenvirixCMS.Instance.StartCMSAction("Next");
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void MainMenu()
    {
        AudioManager.inst.Play("Click");
        // Time.timeScale is global and persists across scene loads, so it is reset to 1 before
        // leaving.
        Time.timeScale = 1;
        ZenvirixCMS.Instance.StartCMSAction("MainMenu");
        SceneManager.LoadScene("MainMenu");
    }
}
