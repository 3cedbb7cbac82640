/*
 * Tracks score, combo and game-over state and drives the matching UI animators. AddScore adds
 * points and, each time accumulated points reach hiddenDifficulty, calls IncreaseDifficulty on the
 * MeteorManager on the same object. AddCombo counts calls with the same tag, and Update runs
 * ComboTimer while a combo is active to step the animator through its states before resetting.
 */
using UnityEngine;
using TMPro;

public class GameController : MonoBehaviour
{

    [Header("Score Info")]
    public int score = 0;
    public int hiddenDifficulty = 2000;
    private int t_hiddenD = 0;
    public GameObject scoreGUI;
    public TMP_Text scoreText;

    [Header("Combo Info")]
    public int combo = 0;
    public GameObject comboGUI;
    public TMP_Text comboText;
    public Animator comboAnimator;
    public float comboStartToEnd =5;
    public float comboEnding =10;
    public bool isInCombo = false;

    [Header("Gestion du GameOver")]
    public TMP_Text gameOverText;
    public GameObject retryButton;
    public string[] gameOverTextes;

    public TMP_Text deathByText;
    public string deathBy;

    public int lvl;
    public bool victory;
    public bool gameOver;
    public float myTime;

    private string t_Tag;

    void Start()
    {
        victory = false;
        gameOver = false;

        scoreGUI = GameObject.FindGameObjectWithTag("GUI - Score");
        scoreText = scoreGUI.GetComponentInChildren<TMP_Text>();
        scoreText.text = "0 pts";
        comboGUI = GameObject.FindGameObjectWithTag("GUI - Combo");
        comboAnimator = comboGUI.GetComponent<Animator>();

        // gameOverText, deathByText and comboText are not looked up here and must already be
        // assigned.
        gameOverText.text = "";
        deathByText.text = "";
        retryButton = GameObject.FindGameObjectWithTag("GUI - Retry");
        retryButton.SetActive(false);

    }

    public void AddScore(int points)
    {
        score += points;
        t_hiddenD += points;
        // The counter is reset to 0 rather than reduced: with a threshold of 2000, 1800 plus a
        // 500-point award triggers one increase and drops the extra 300.
        if (t_hiddenD >= hiddenDifficulty)
        {
            t_hiddenD = 0;
            GetComponent<MeteorManager>().IncreaseDifficulty();
        }

        scoreText.text = score + " pts";
        if (points >= 500)
        {
            scoreGUI.GetComponent<Animator>().SetTrigger("AddBigScore");
        }
        else 
        {
            scoreGUI.GetComponent<Animator>().SetTrigger("AddScore");
        }
    }
    public void AddCombo( string tag)
    {
        // A different tag ends any running combo, so the new tag's combo starts at 1.
        if (t_Tag != tag)
        {
            t_Tag = tag;
            if(combo > 0)
            {
                comboAnimator.SetTrigger("ComboEnd");
                isInCombo = false;
                combo = 0;
            }
        }
        combo += 1;
        myTime = 0.1f;
        comboText.text = combo.ToString();
        comboAnimator.SetTrigger("ComboAdd");
        isInCombo = true;

        // ComboEntry fires only on the call that reaches exactly 5.
        if (combo == 5)
        {
            comboAnimator.SetTrigger("ComboEntry");
        }
    }
    public void ComboTimer()
    {
        myTime += Time.deltaTime;

        // With the defaults 5 and 10: stay until 5 s, IsWaiting triggered every frame from 5 to 9
        // s, ComboEnd every frame after 9 s, and a full reset after 10 s; AddCombo restarts myTime
        // at 0.1.
        if (myTime > 0f && myTime < comboStartToEnd)
        {
            comboAnimator.SetBool("ComboStay",true);
        }
        if (myTime > comboStartToEnd && myTime < comboEnding - 1f)
        {
            comboAnimator.SetBool("ComboStay", false);
            comboAnimator.SetTrigger("IsWaiting");
        }
        if (myTime > comboEnding - 1f)
        {
            comboAnimator.SetTrigger("ComboEnd");
        }
        if(myTime > comboEnding)
        {
            comboAnimator.SetTrigger("ComboNone");

            isInCombo = false;
            combo = 0;
            myTime = 0;
            // The next AddCombo counts as a tag change, but with combo at 0 no ComboEnd is sent.
            t_Tag = null;
        }
    }
    public void GameOver()
    {
        gameOver = true;
        // gameOverTextes must hold at least one entry.
        gameOverText.text = gameOverTextes[Random.Range(0, gameOverTextes.Length)];
        scoreGUI.GetComponent<Animator>().SetTrigger("Defeat");
        // This also ends MeteorManager's spawning coroutine.
        GetComponent<MeteorManager>().StopAllCoroutines();
        retryButton.SetActive(true);
        deathByText.text = "Tué par : " + deathBy;
    }

    public void Victory()
    {
    }
    private void Update()
    {
        if (isInCombo)
        {
            ComboTimer();
        }
    }
}
