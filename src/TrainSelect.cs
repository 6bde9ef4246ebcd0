/*
 * Drives the selection screen and a timed session. Arrow buttons cycle through selectItems. Load
 * applies the matching dragon material and starts the session, and Update then counts
 * gameSessionLong down on the timer label. When time runs out, EndGame pays out the stored best
 * score and shows the end screen. Game time runs only between CloseSelect and EndGame.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrainSelect : MonoBehaviour
{
    public static TrainSelect Instance;

    public GameObject selectContainer, gameContainer, endGameContainer, LTAtext, jumptext;

    public GameObject[] selectItems;

    public Material[] dragonMaterial;

    public GameObject dragon;
    public GameObject dragonScripts;

    public float gameSessionLong;
    public UILabel timerLabel;
    public Image LTA;
    public Image jump;
    public Image joysticIm;
    public Color forUI;
    public Color forUIgame;

    private int itemIndex, maxIndex, prevIndex;
    private bool startGame;

    void Awake()
    {
        Instance = this;

        // selectItems must not be empty; the first item is shown at start.
        maxIndex = selectItems.Length - 1;
        selectItems[0].SetActive(true);
        startGame = false;
        joysticIm.enabled = false;
        LTA.color = forUI;
        jump.enabled = false;
        LTAtext.SetActive(false);
        jumptext.SetActive(false);
    }

    void Start()
    {
        ShowSelect();
    }

    public void Update()
    {
        if (gameSessionLong >= 0f && startGame == true)
        {
           gameSessionLong -= Time.deltaTime;
           timerLabel.text = SecondsToTime(gameSessionLong);

           // The LTA highlight set in CloseSelect lasts until the timer reaches 295 s, which is 5
           // s of a 300 s session.
           if (gameSessionLong <= 295f)
            {
                LTA.color = forUI;
                LTAtext.SetActive(false);
            }
      }
      else if (gameSessionLong <= 0f && startGame)
      {
            EndGame();
      }
    }
    
    public static string SecondsToTime(float seconds)
    {
        // The cast happens before % and /, so 125.9 gives 2 minutes and 5 seconds, shown as 2:05.
        int iSec = (int)seconds % 60;
        int iMin = (int)seconds / 60;
        return string.Format("{0:0}:{1:00}", iMin, iSec);
    }

    public void SwitchLeft()
    {
        // Both switches wrap around: left from 0 goes to the last item, and right from the last
        // goes to 0.
        prevIndex = itemIndex;

        if (itemIndex == 0)
        {
            itemIndex = maxIndex;
        }
        else
        {
            itemIndex--;
        }
        
        selectItems[prevIndex].SetActive(false);
        selectItems[itemIndex].SetActive(true);
    }

    public void SwitchRight()
    {
        prevIndex = itemIndex;

        if (itemIndex == maxIndex)
        {
            itemIndex = 0;
        }
        else
        {
            itemIndex++;
        }

        selectItems[prevIndex].SetActive(false);
        selectItems[itemIndex].SetActive(true);
    }

    public void ShowSelect()
    {
        selectContainer.SetActive(true);
        gameContainer.SetActive(false);
        endGameContainer.SetActive(false);
    }

    public void CloseSelect()
    {
        selectContainer.SetActive(false);
        gameContainer.SetActive(true);
        startGame = true;
        Time.timeScale = 1.0f;
        joysticIm.enabled = true;
        LTA.color = forUIgame;
        jump.enabled = true;
        LTAtext.SetActive(true);
        jumptext.SetActive(true);
    }

    public void ShowEndGame()
    {
        joysticIm.enabled = false;
        jump.color = forUI;
        jumptext.SetActive(false);
        gameContainer.SetActive(false);
        endGameContainer.SetActive(true);
    }

    public void EndGame()
    {
        startGame = false;
        // Pays out the saved best score as currency, then resets the current score before saving.
        RewardedVideoController.Instance.AddCurrency(PlayerPrefs.GetInt("BestScore"));
        BestScore.Instance.UpdateCurrentScore(0, ScoreType.BestScore);
        BestScore.Instance.SaveRecords();
        ShowEndGame();
        Time.timeScale = 0.0f;
    }

    public void Load()
    {
        // dragonMaterial is indexed by the selected item, so it needs an entry for each item.
        dragon.GetComponent<MeshRenderer>().material = dragonMaterial[itemIndex];
        CloseSelect();
    }
}
