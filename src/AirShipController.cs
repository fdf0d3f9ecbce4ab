/*
 * Spawns a set number of airships at random positions from the base spawner's ranges and gives
 * each one a random sprite. Each frame it pushes the ships with physics forces toward roaming
 * destinations. Start and OnSpecialInstantiated add to the shared lists (spawned objects, start
 * positions, destination positions) and to this class's rigidbody list in the same order, so index
 * i means the same ship in all four. Update does nothing unless RMController._updateSpawned is
 * set.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class AirShipController : BaseSpawnableController
{

    /// <summary>
    /// Parallel to spawnedObj: Update indexes both lists with the same i, so an entry must be added
    /// here for every spawned ship.
    /// </summary>
    public List<Rigidbody2D> _airshipsRB = new List<Rigidbody2D>();
    public Vector2 _force;
    public Sprite[] _airshipsSprites;
    public static OnInteractedWithObject<CollectibleType> _shipAction;

    public override void OnEnable()
    {
        // Added on enable and removed in OnDisable, so the static delegate drops this handler
        // while the controller is disabled.
        _shipAction += UpdateDataOnCollected <CollectibleType>;
    }


    public override void Start()
    {
        for (int i = 0; i < _amount; i++)
        {
            Vector2 facter = GetNewPosition(_XSpawnRange, _YSpawnRange);

            GameObject go = (GameObject)Instantiate(_obj, facter, Quaternion.identity);
            go.GetComponent<SpriteRenderer>().sprite = _airshipsSprites[Random.Range(0, _airshipsSprites.Length)];
            spawnedObj.Add(go);

            startPositions.Add(facter);
            destPositions.Add(facter);

            // Unparents the spawned ship's children so they stop following the ship's transform.
            go.transform.DetachChildren();

            _airshipsRB.Add(go.GetComponent<Rigidbody2D>());
        }

        InstantiateSpecial(this);
    }


    public override void OnSpecialInstantiated()
    {
        if (specialObject != null)
        {
            Rigidbody2D specialBody = specialObject.GetComponent<Rigidbody2D>();
            // If the special object has no Rigidbody2D, it is added to none of the lists, which
            // keeps the four lists the same length.
            if (specialBody == null)
            {
                Debug.LogWarning("Object requires rigibody attached");
                return;
            }
            spawnedObj.Add(specialObject);
            startPositions.Add(specialObject.transform.position);
            destPositions.Add(specialObject.transform.position);
            _airshipsRB.Add(specialBody);
        }
    
    }


    public override void UpdateDataOnCollected<CollectibleType>(CollectibleType type)
    {
        
      
    }

    /// <summary>
    /// Keeps the ship on its starting side of x = 0. A start x of -3 picks a new x between
    /// -_roamingRange and 0, and a start x of 2 picks one between 0 and _roamingRange. y is drawn
    /// again across the spawn Y range only when enabled; otherwise each axis keeps its start value.
    /// </summary>
    Vector2 GetNewPoint(int i)
    {
        float x = startPositions[i].x;
        float y = startPositions[i].y;

        if (_randomDestPointOnX)
        {
            if (startPositions[i].x <= 0)
            {
                x = Random.Range(-_roamingRange, 0);
            }
            else
            {
                x = Random.Range(0, _roamingRange);
            }
        }

        if (_randomDestPointOnY)
        {
            y = Random.Range(_YSpawnRange.x, _YSpawnRange.y);
        }


        return new Vector2(x, y);
    }

    public override void Update()
    {

        if (!RMController._updateSpawned)
        {
            return;
        }

        for (int i = 0; i < spawnedObj.Count; i++)
        {
            if (DestianationChangeCondition(i))
            {
                // Picks a new destination in the same frame the old one is reached, so a ship
                // always has a target ahead.
                if (CloseToDestinationComparable(i)) // ship fly to point
                {
                    destPositions[i] = GetNewPoint(i); // get new dest right after reaching first one
                }


                // The force never falls to zero. A ship at or right of its destination x gets
                // -_force, otherwise _force, so it keeps being pushed back and forth across the
                // target x. The whole vector is used, including its y part.
                if (spawnedObj[i].transform.position.x >= destPositions[i].x )
                {
                    _airshipsRB[i].AddForce(-_force, ForceMode2D.Force);
                }
                else
                {
                    _airshipsRB[i].AddForce(_force, ForceMode2D.Force);
                }


            }



        }
    }

    public override void OnDisable()
    {
        _shipAction -= UpdateDataOnCollected<CollectibleType>; ;
    }
}
