/*
 * Drops bombs at _spawnPosition at random intervals between the two values of _minMaxSpawnRange,
 * but only while RMController._updateSpawned is true; the coroutine started in Start loops for the
 * object's lifetime.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bomber : MonoBehaviour
{
    public GameObject _bomb;
    public Vector2 _minMaxSpawnRange;
    public Transform _spawnPosition;

    private List<GameObject> spawnedBombs = new List<GameObject>();

    void Start()
    {
        StartCoroutine(SpawnBomb());
    }

    private IEnumerator SpawnBomb()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(_minMaxSpawnRange.x, _minMaxSpawnRange.y));

        while (true)
        {
            if (RMController._updateSpawned)
            {
                BombPool();
            }
            yield return new WaitForSeconds(UnityEngine.Random.Range(_minMaxSpawnRange.x, _minMaxSpawnRange.y));
        }
    }

    public void BombPool()
    {
        // Reuses the first inactive bomb before instantiating, so the pool grows only when every
        // earlier bomb is still active.
        for (int i = 0; i < spawnedBombs.Count; i++)
        {
            if (!spawnedBombs[i].activeSelf)
            {
                spawnedBombs[i].transform.position = _spawnPosition.position;
                spawnedBombs[i].SetActive(true);
                return;
            }
        }

        GameObject currentBomb = Instantiate(_bomb, _spawnPosition.position, Quaternion.identity) as GameObject;
        spawnedBombs.Add(currentBomb);
    }
}
