/*
 * Supplies shared spawn-position and roaming helpers for the controllers that derive from it.
 * Awake fixes how many objects to spawn and, in step mode, fills a grid of candidate positions
 * that GetNewPosition then draws from and shrinks, so Awake must run first. spawnedObj and
 * destPositions are read by index i as a pair, and nothing in this class adds to them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BaseSpawnableController : MonoBehaviour
{
    public delegate void OnInteractedWithObject<T>(T param);
    [HideInInspector] public float _roamingRange = 1;
    [HideInInspector] public float _roamingSpeed = 1;
    public bool _createSpecial;
    public Vector2 _specialPosition;
    public bool _randomSpecialPosition;
    public GameObject _specialObj;
    public float _specialSpeedMultuplier = 1;

    public GameObject _obj;
    public int _amount;
    public Vector2 _XSpawnRange;
    public Vector2 _YSpawnRange;
    public bool _useRandomAmount;
    public int _minAmount;
    public int _maxAmount = 2;
    public bool _useStep;
    public Vector2 _step = Vector2.one;
    public bool _randomizeStepPosOnX = false;
    /// <summary>
    /// Unused step-mode positions; GetNewPosition removes each one it returns, so no two spawns
    /// share a cell.
    /// </summary>
    protected List<Vector2> stepPositions = new List<Vector2>();
    [HideInInspector] public bool _randomDestPointOnX = true;
    [HideInInspector] public bool _randomDestPointOnY = true;

    protected List<GameObject> spawnedObj = new List<GameObject>();
    protected List<Vector2> startPositions = new List<Vector2>();
    protected List<Vector2> destPositions = new List<Vector2>();
    protected GameObject specialObject;

    public virtual void OnEnable()
    {
    }

    protected void Awake()
    {
        if (_useRandomAmount)
        {
            // Random.Range with ints excludes the max, so the +1 lets _maxAmount itself be picked.
            _amount = UnityEngine.Random.Range(_minAmount, _maxAmount + 1);
        }

        if (_useStep)
        {
            // Abs makes the column count the same whichever end of the range is larger.
            float difference = Mathf.Abs(_XSpawnRange.x - _XSpawnRange.y);
            // Both counts take the far edge too: a range of 0..10 with step 2 gives 6 columns.
            int maxRange = Mathf.RoundToInt(difference / _step.x) + 1;

            float differenceY = Mathf.Abs(_YSpawnRange.x - _YSpawnRange.y);

            int maxRangeY = Mathf.RoundToInt(differenceY / _step.y) + 1;

            for (int sy = 0; sy < maxRangeY; sy++)
            {
                for (int sx = 0; sx < maxRange; sx++)
                {
                    if (_randomizeStepPosOnX)
                    {
                        // Randomised mode ignores _step.x: even columns get a random X between the
                        // range's first end and 0, odd columns between 0 and the second end, so
                        // each row alternates sides of X=0.
                        if (sx % 2 == 0)
                        {
                            stepPositions.Add(new Vector2(UnityEngine.Random.Range(_XSpawnRange.x, 0), _YSpawnRange.x + (sy * _step.y)));
                        }
                        else
                        {
                            stepPositions.Add(new Vector2(UnityEngine.Random.Range(0, _XSpawnRange.y), _YSpawnRange.x + (sy * _step.y)));
                        }
                    }
                    else
                    {
                        stepPositions.Add(new Vector2(_XSpawnRange.x + (sx * _step.x), _YSpawnRange.x + (sy * _step.y)));
                    }
                }
            }

            int allStepCount = stepPositions.Count;

            // Capping _amount at the grid size keeps a spawner from drawing more positions than
            // exist, e.g. _amount 10 with a 3x2 grid becomes 6.
            if (_amount > allStepCount)
            {
                _amount = allStepCount;
            }
        }
    }

    public virtual void Start()
    {
    }

    protected void InstantiateSpecial(BaseSpawnableController controller)
    {
        // The flags are read from the controller passed in, while the position settings and prefab
        // come from this instance; OnSpecialInstantiated is called on that controller even when
        // nothing was created.
        if (controller._createSpecial && controller._specialObj != null)
        {
            Vector2 randomPos = _randomSpecialPosition ? new Vector2(UnityEngine.Random.Range(_XSpawnRange.x, _XSpawnRange.y), UnityEngine.Random.Range(_YSpawnRange.x, _YSpawnRange.y)) : _specialPosition;
            specialObject = Instantiate(_specialObj, randomPos, Quaternion.identity) as GameObject;
        }

        controller.OnSpecialInstantiated();
    }

    public virtual void OnSpecialInstantiated()
    {
    }

    protected Vector2 GetNewPosition(Vector2 xAxis, Vector2 yAxis)
    {
        if (_useStep)
        {
            // With int arguments any index in the list can come up; with an empty list the index
            // is 0 and the indexer throws.
            int ridx = UnityEngine.Random.Range(0, stepPositions.Count);

            Vector2 val = stepPositions[ridx];
            stepPositions.RemoveAt(ridx);
            return val;
        }

        float rX = UnityEngine.Random.Range(xAxis.x, xAxis.y);
        float rY = UnityEngine.Random.Range(yAxis.x, yAxis.y);
        return new Vector2(rX, rY);
    }

    protected bool CloseToDestination(Vector2 current, Vector2 dest)
    {
        // Mathf.Approximately only tolerates float rounding, so this means arrival on the exact
        // point, unlike the 1-unit radius below.
        if (Mathf.Approximately(current.x, dest.x) && Mathf.Approximately(current.y, dest.y))
        {
            return true;
        }

        return false;
    }

    protected bool CloseToDestinationDistance(Vector2 current, Vector2 dest)
    {
        if (Vector2.Distance(current, dest) < 1)
        {
            return true;
        }

        return false;
    }

    protected bool CloseToDestinationComparable(int i)
    {
        // This compares only the X values; the airships are pushed along X alone.
        if (Mathf.Abs(spawnedObj[i].transform.position.x - destPositions[i].x) < 1)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Picks a target within _roamingRange of current on each enabled axis; e.g. current (2,3),
    /// range 1, only X enabled gives x in 1..3 while y stays 3.
    /// </summary>
    protected Vector2 GetNewPoint(Vector2 current)
    {
        float x = current.x;
        float y = current.y;

        if (_randomDestPointOnX)
        {
            x = UnityEngine.Random.Range(current.x - _roamingRange, current.x + _roamingRange);
        }
        if (_randomDestPointOnY)
        {
            y = UnityEngine.Random.Range(current.y - _roamingRange, current.y + _roamingRange);
        }
        return new Vector2(x, y);
    }

    public virtual void UpdateDataOnCollected<T>(T param) { }

    /// <summary>
    /// Uses activeSelf, so an inactive parent does not change the result.
    /// </summary>
    protected bool DestianationChangeCondition(int i)
    {
        if (spawnedObj[i].activeSelf)
        {
            return true;
        }
        return false;
    }

    public virtual void Update()
    {
    }

    public virtual void OnDisable()
    {
    }
}
