/*
 * Acts as a placeholder game screen whose end button reports a fixed four-element int array to
 * Data.inst.OnEndGame.
 */
using UnityEngine;

public class TempGameManager : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void OnBtnEndGame()
    {
        Data.inst.OnEndGame(new int[] { 1, 2, 3, 4 });
    }
}
