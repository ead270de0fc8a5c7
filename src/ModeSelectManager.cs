/*
 * Runs the top-level mode menu: Left and Right move a highlight over modeBtns, and A hides
 * topPanel and opens the matching entry of modePanels, which must line up index for index with the
 * buttons. The static inst lets those panels show topPanel again when they go back.
 */
using UnityEngine;
using UnityEngine.UI;

public class ModeSelectManager : MonoBehaviour
{
    public static ModeSelectManager inst;
    public GameObject topPanel;
    public GameObject[] modePanels;

    public Image[] modeBtns;
    public int currSelection;

    private void Awake()
    {
        inst = this;
    }

    void Start()
    {
        Reflash();
    }

    void Update()
    {
        // While a mode panel is open the top panel is hidden, so this menu leaves input to that
        // panel.
        if (!topPanel.gameObject.activeSelf)
        {
            return;
        }


        if (InputManager.GetKeyDown(InputType.Left))
        {
            currSelection = CommonList.Loop.Down(modeBtns.Length, currSelection);
            Reflash();
        }
        else if (InputManager.GetKeyDown(InputType.Right))
        {
            currSelection = CommonList.Loop.Up(modeBtns.Length, currSelection);
            Reflash();
        }
        else if (InputManager.GetKeyDown(InputType.A))
        {
            topPanel.gameObject.SetActive(false);
            modePanels[currSelection].SetActive(true);
        }
        
    }
    /// <summary>
    /// Also hides every mode panel, so the first call in Start leaves only the top menu showing.
    /// </summary>
    void Reflash()
    {
        foreach (GameObject g in modePanels)
            g.SetActive(false);
        foreach (Image img in modeBtns)
            img.color = new Color(1, 1, 1, .5f);
        modeBtns[currSelection].color = new Color(1, 1, 1, 1);
    }
}
