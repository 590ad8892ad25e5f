/*
 * Clones the Spawner/Spawner prefab from Resources at a given pose and produces one of five cat
 * gems, chosen at random, at the spawner's position and rotation. Each gem raises isWait, so at
 * most one gem comes out until that flag is cleared.
 */
using UnityEngine;

public class SpawnerCat : Spawner {

    public SpawnerCat(string name, Vector3 position, Quaternion rotation)
    {
        _isStart = false;
        isWait = false;
        // The prefab needs a SpawnerController, which is fetched just below; without it,
        // StartSpawner would hit a null controller.
        _spawnerGameObject = GameObject.Instantiate(Resources.Load("Spawner/Spawner"),position,rotation) as GameObject;
        _spawnerGameObject.name = name;
        _spawnerController = _spawnerGameObject.GetComponent<SpawnerController>();
    }

    public override Gem CreateNewGem(GameObject parent)
    {
        if (!isWait)
        {
            isWait = true;

            Gem gem = null;
            // Random.Range with int arguments excludes the upper bound, so the value is 0 to 4,
            // each colour has a one-in-five chance, and the default branch is not reached.
            switch (Random.Range(0, 5))
            {
                case 0:
                    gem = new GreenCat(gameObject.transform.position, gameObject.transform.rotation, parent);
                    break;
                case 1:
                    gem = new BlueCat(gameObject.transform.position, gameObject.transform.rotation, parent);
                    break;
                case 2:
                    gem = new RedCat(gameObject.transform.position, gameObject.transform.rotation, parent);
                    break;
                case 3:
                    gem = new WhiteCat(gameObject.transform.position, gameObject.transform.rotation, parent);
                    break;
                case 4:
                    gem = new YellowCat(gameObject.transform.position, gameObject.transform.rotation, parent);
                    break;
                default:
                    gem = new GreenCat(gameObject.transform.position, gameObject.transform.rotation, parent);
                    break;
            }

            return gem;

        }
        // Returned while isWait is still set, so callers must handle a null gem.
        return null;
    }
}
