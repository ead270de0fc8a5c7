/*
 * Hub linking a scene's GameStart and SlinkySpawn: LinkReferences finds both on this GameObject
 * and gives each a reference back to this hub, so either can reach the other through Master.
 */
using UnityEngine;


public class MasterReferences : MonoBehaviour
{
    private GameStart _gameStarter;
    private SlinkySpawn _slinkySpawner;

    public GameStart GameStarter
    {
        get { return _gameStarter; }
        set { _gameStarter = value; }
    }

    public SlinkySpawn SlinkySpawner
    {
        get { return _slinkySpawner; }
        set { _slinkySpawner = value; }
    }


    public void LinkReferences()
    {
        GameStarter = GetComponent<GameStart>();
        GameStarter.SetupMasterReference(this);

        SlinkySpawner = GetComponent<SlinkySpawn>();
        SlinkySpawner.SetupMasterReference(this);
    }
}
