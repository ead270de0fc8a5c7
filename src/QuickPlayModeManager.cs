/*
 * Runs the quick-play menu, which highlights one of the mode panels and starts a session from it;
 * Unity only updates active objects, so it takes input only while ModeSelectManager has shown it.
 */
using UnityEngine;
using UnityEngine.UI;
public class QuickPlayModeManager : MonoBehaviour
{
    public Image[] modePanels;
    public int currSelection;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (InputManager.GetKeyDown(InputType.Left))
        {
            currSelection = CommonList.Loop.Down(modePanels.Length, currSelection);
            Reflash();
        }
        else if (InputManager.GetKeyDown(InputType.Right))
        {
            currSelection = CommonList.Loop.Up(modePanels.Length, currSelection);
            Reflash();
        }
        else if (InputManager.GetKeyDown(InputType.A))
        {
            // Index 0 starts Classic; any other index starts Endless.
            if (currSelection == 0)
                Data.inst.StartGameMode(GameMode.Classic);
            else
                Data.inst.StartGameMode(GameMode.Endless);
        }
        else if(InputManager.GetKeyDown(InputType.B))
        {
            // Back hides this panel and reshows the top menu, whose Update then resumes taking
            // input.
            gameObject.SetActive(false);
            ModeSelectManager.inst.topPanel.SetActive(true);
        }
    }
    void Reflash()
    {
        foreach (Image img in modePanels)
            img.color = new Color(1, 1, 1, .5f);
        modePanels[currSelection].color = new Color(1, 1, 1, 1);
    }
}
