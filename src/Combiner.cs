/*
 * Runs a timed round: each frame it counts the clock down, shows time, points and streak, and
 * shows the game-over canvas once time runs out. Tiles read and write its public fields during a
 * pair: a first click stores the tile's level and color in holdlevel and holdcolor and sets
 * adding, and a matching second click sets added. Each frame, after the clock, it asks all sixteen
 * tiles to check for respawn and then clears added. The high score is kept in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class Combiner : MonoBehaviour
{
    public bool adding;
    public bool added;
    public float time = 30f;
    public float points;
    public float streak = 1f;
    [SerializeField] private TMP_Text pointstext;
    [SerializeField] private TMP_Text timetext;
    [SerializeField] public Canvas gameovertext;
    [SerializeField] public TMP_Text selectiontext;
    [SerializeField] private TMP_Text highscoretext;
    [SerializeField] private TMP_Text streaktext;
    [SerializeField] private Button restartbutton;
    public int holdlevel;
    public int holdcolor;
    [SerializeField] private ButtonClass a1;
    [SerializeField] private ButtonClass a2;
    [SerializeField] private ButtonClass a3;
    [SerializeField] private ButtonClass a4;
    [SerializeField] private ButtonClass b1;
    [SerializeField] private ButtonClass b2;
    [SerializeField] private ButtonClass b3;
    [SerializeField] private ButtonClass b4;
    [SerializeField] private ButtonClass c1;
    [SerializeField] private ButtonClass c2;
    [SerializeField] private ButtonClass c3;
    [SerializeField] private ButtonClass c4;
    [SerializeField] private ButtonClass d1;
    [SerializeField] private ButtonClass d2;
    [SerializeField] private ButtonClass d3;
    [SerializeField] private ButtonClass d4;

    void Awake()
    {
        gameovertext.enabled = false;
    }
    void Start()
    {
        restartbutton.onClick.AddListener(Reset);

        highscoretext.text = string.Format("High Score: {0}", PlayerPrefs.GetFloat("HighScore", 0));
        timetext.text = time.ToString("0.00") + " Points";
        pointstext.text = points.ToString();
    }

    void Update()
    {
        // Time only falls while above zero, so it can end one frame's delta below zero and then
        // stays there.
        if (time > 0f)
            time -= Time.deltaTime;

        timetext.text = time.ToString("0.00");
        pointstext.text = points.ToString();
        streaktext.text = streak.ToString();

        if (time <= 0f)
        {
            gameover();
        }
        replacement();
    }
    
    /// <summary>
    /// Reloading the active scene restores every field, including time, points and streak, to its
    /// scene value; only the PlayerPrefs high score carries over.
    /// </summary>
    public void Reset()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    void gameover()
    {
        gameovertext.enabled = true;
    }

    /// <summary>
    /// Added is cleared only after all sixteen checks, so the tile flagged by a matching click sees
    /// it set in this pass and respawns.
    /// </summary>
    void replacement()
    {
        a1.checkreplace();
        a2.checkreplace();
        a3.checkreplace();
        a4.checkreplace();
        b1.checkreplace();
        b2.checkreplace();
        b3.checkreplace();
        b4.checkreplace();
        c1.checkreplace();
        c2.checkreplace();
        c3.checkreplace();
        c4.checkreplace();
        d1.checkreplace();
        d2.checkreplace();
        d3.checkreplace();
        d4.checkreplace();
        added = false;
    }

    public void checkScore()
    {
        // With no stored score the default is 0, so any positive points are saved on the first
        // check.
        if (points>PlayerPrefs.GetFloat("HighScore",0))
        {
            PlayerPrefs.SetFloat("HighScore",points);
        }
        highscoretext.text = string.Format("High Score: {0}", PlayerPrefs.GetFloat("HighScore"));
    }
}
