/*
 * Makes a pool of pooledAmount inactive wave objects under WavesHolder. Starting one second after
 * StartWaves, it activates one inactive wave every cloudTime seconds. Each new wave is placed 5.45
 * units from the last one placed. Foreground waves chain rightward at y 0, background waves
 * leftward at y 0.5. LastWave moves to each newly placed wave.
 */
using System.Collections.Generic;
using UnityEngine;

public class Waves : MonoBehaviour
{

    public float cloudTime = 1f;
    public int pooledAmount = 2;
    public float xPos;
    public bool foregroundWave = true;
    public float backGroundWaveOffset = 1f;
    public Transform LastWave;
    public GameObject cloud;
    public Transform WavesHolder;
    private List<GameObject> clouds;
    private Vector2 newposition;
    
    public void StartWaves()
    {
        clouds = new List<GameObject>();

        for (int i = 0; i < pooledAmount; i++)
        {
            GameObject go = (GameObject)Instantiate(cloud);
            go.SetActive(false);
            go.transform.SetParent(WavesHolder,false);
            clouds.Add(go);

        }
        InvokeRepeating("CreateCloud", 1f, cloudTime);
    }

    void CreateCloud()
    {
        for (int i = 0; i < pooledAmount; i++)
        {
            // Only the first inactive wave is used on each tick. If all are active, the tick
            // places nothing.
            if (!clouds[i].activeInHierarchy)
            {

                // LastWave's world x is used, but the result is set as a local position under
                // WavesHolder.
                if(foregroundWave)
                newposition = new Vector2(LastWave.position.x + 5.45f, 0f);
                else
                newposition = new Vector2(LastWave.position.x - 5.45f, 0.5f);

                clouds[i].transform.localPosition = newposition;
                LastWave = clouds[i].transform;
                clouds[i].SetActive(true);

                break;
            }
        }

    }
}
