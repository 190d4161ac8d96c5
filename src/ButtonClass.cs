using UnityEngine;
using TMPro;
using UnityEngine.UI;

/// <summary>
/// Tile on the grid. Its level climbs by one per valid merge; the merge that reaches level 4 flags
/// it for respawn as a fresh level-1 tile with a random colour.
/// </summary>
public class ButtonClass : MonoBehaviour
{
    public Button button;
    public Combiner controller;
    public Image colordisplay;
    public TMP_Text text;
    public int buttonlevel;
    public int color;
    public bool replace;

    // Start is called before the first frame update
    void Start()
    {
        buttonlevel = 1;
        // Random.Range with ints excludes the upper bound, so this yields 1, 2 or 3, one per
        // switch case.
        color = UnityEngine.Random.Range(1, 4);
        text.text = buttonlevel.ToString();
        switch (color)
        {
            case 1:
                colordisplay.color = Color.red;
                break;

            case 2:
                colordisplay.color = Color.green;
                break;

            case 3:
                colordisplay.color = Color.blue;
                break;
        }
        replace = false;
        button.onClick.AddListener(Adder);
    }

    /// <summary>
    /// First click stores this tile's level and colour in the controller; the second click compares
    /// against them.
    /// </summary>
    void Adder() {
        if (controller.adding == false && replace == false)
        {
            controller.holdlevel = buttonlevel;
            controller.holdcolor = color;
            controller.adding = true;
            // Marking the first tile stops it matching itself, and lets checkreplace reset it once
            // the merge succeeds.
            replace = true;
            Debug.Log("First Click");
            controller.selectiontext.text = gameObject.GetComponentInParent<Transform>().name + " selected";
        }
        else
        {
            if (controller.holdlevel == buttonlevel && controller.holdcolor == color && replace == false)
            {
                // Tells the controller a merge happened so the first tile, still flagged by
                // replace, is respawned this frame.
                controller.added = true;
                if (buttonlevel < 3)
                    buttonlevel++;
                else
                {
                    // Completing a level-4 tile pays an extra streak-scaled bonus before raising
                    // the streak. At streak 1.0 that is 100 here plus 125 below.
                    buttonlevel++;
                    replace = true;
                    controller.points = controller.points + Mathf.Round(100*controller.streak);
                    controller.streak = controller.streak + 0.25f;
                }
                controller.points = controller.points+Mathf.Round(100 * controller.streak);
                // Each merge adds 0.6 seconds to the clock.
                controller.time = controller.time + 0.6f;
                controller.selectiontext.text = "Let's Go!";
            }
            else
            {
                controller.selectiontext.text = "Invalid";
                // Clears the flag of a tile clicked twice; the first tile of any other pair is
                // cleared by checkreplace, so no failed match leaves a tile to be respawned.
                replace = false;
                controller.streak = 1f;
            }
            controller.adding = false;
        }

        controller.checkScore();
    }
    // Update is called once per frame
    void Update()
    {
        text.text = buttonlevel.ToString();

        if (controller.gameovertext.enabled == true)
        {
            button.enabled = false;
        }
    }
    /// <summary>
    /// Respawns only while both this tile's replace flag and the controller's added flag are set;
    /// a flag left while no selection is pending is cleared.
    /// </summary>
    public void checkreplace()
    {
        if (replace == true && controller.added == true)
        {
            buttonlevel = 1;
            color = UnityEngine.Random.Range(1, 4);
            switch (color)
            {
                case 1:
                    colordisplay.color = Color.red;
                    break;

                case 2:
                    colordisplay.color = Color.green;
                    break;

                case 3:
                    colordisplay.color = Color.blue;
                    break;
            }
            replace = false;
        }
        else if (controller.adding == false)
            replace = false;
    }
}
