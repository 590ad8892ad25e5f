/*
 * Base for spawners that pair a plain C# object with a scene GameObject and its SpawnerController.
 * Subclasses build the GameObject and produce gems through CreateNewGem, and StartSpawner
 * registers the object with its controller and copies the started flag to it.
 */
using UnityEngine;

public abstract class Spawner {

    protected bool _isStart = false;
    protected GameObject _spawnerGameObject;
    protected SpawnerController _spawnerController;
    protected Block _spawnDestination;
    /// <summary>
    /// Raised by SpawnerCat when it hands out a gem; while it is true, its CreateNewGem returns
    /// null.
    /// </summary>
    public bool isWait = false;

    public GameObject gameObject
    {
        get
        {
            return _spawnerGameObject;
        }
    }

    public string objectName
    {
        set
        {
            _spawnerGameObject.name = value;
        }
        get
        {
            return _spawnerGameObject.name;
        }
    }

    public bool isStart
    {
        get
        {
            return _isStart;
        }
    }

    public void StartSpawner(bool start)
    {
        _isStart = start;
        _spawnerController.LinkSpwaner(this);
        _spawnerController.isStart = start;
    }

    public void SetParent(GameObject parent)
    {
        _spawnerGameObject.transform.parent = parent.transform;
    }

    public abstract Gem CreateNewGem(GameObject parent);
}
