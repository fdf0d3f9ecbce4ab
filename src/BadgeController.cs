/*
 * Spawns collectible badges at random positions, moves them between roaming points each frame, and
 * shows collection progress in text and a fill bar. Coin invokes the static _badgeCollected
 * delegate, which this class subscribes to while it is enabled. Each call adds potatoes and plays
 * a sound by badge type, then raises the counter. When the counter reaches _amount, it reports to
 * RMController. The special badge, if any, is added last and moves faster.
 */
using UnityEngine.UI;
using UnityEngine;

public class BadgeController : BaseSpawnableController {

    public Text _collected;
    public Text _badgesLeft;
    public Image _collectedFill;
    public static OnInteractedWithObject<CollectibleType> _badgeCollected;
    int collectedBadges;
    /// <summary>
    /// Index of the special badge in spawnedObj. -1 means there is none, so no index in Update
    /// matches it.
    /// </summary>
    int indexOfLast = -1;
    
    public override void OnEnable()
    {
        _badgeCollected += UpdateDataOnCollected;
    }

    public override void Start()
    {

        // Written before spawning, so the total shown at first is the regular count, before a
        // special badge raises _amount.
        _badgesLeft.text = collectedBadges.ToString() + "/" + _amount.ToString();

        for (int i = 0; i < _amount; i++)
        {


            Vector2 facter = GetNewPosition(_XSpawnRange, _YSpawnRange);



            GameObject go = (GameObject)Instantiate(_obj, facter, Quaternion.identity);
            spawnedObj.Add(go);

            startPositions.Add(facter);
          

            destPositions.Add(facter);
        }

        InstantiateSpecial(this);
    }

    public override void OnSpecialInstantiated()
    {
        if (specialObject != null)
        {
            spawnedObj.Add(specialObject);
            // _amount is raised to include the special badge, so both the counter's total and the
            // completion check count it. Example: 5 regular badges plus a special gives 6.
            _amount = spawnedObj.Count;

            startPositions.Add(specialObject.transform.position);
            destPositions.Add(specialObject.transform.position);

            indexOfLast = spawnedObj.Count - 1;
        }
    }


    
    public void UpdateDataOnCollected(CollectibleType type)
    {
        if(type == CollectibleType.badge)
        {
            GameData._totalPotatos++;
            GameData.PlaySound(Settings.MySettings._potatoCollected);
        }
        else
        if(type == CollectibleType.superBadge)
        {
            GameData._totalPotatos += Settings.MySettings._superPotatoReward;
            GameData.PlaySound(Settings.MySettings._superPotatoCollected);
        }

        // The counter goes up on every call, whatever the type, even when neither reward branch
        // ran.
        collectedBadges++;
        _badgesLeft.text = collectedBadges.ToString() + "/" + _amount.ToString();

        _collected.text =GameData._totalPotatos.ToString();
        // The float cast avoids integer division: 3 of 6 gives 0.5 rather than 0.
        _collectedFill.fillAmount = collectedBadges / (float)_amount;

        if (collectedBadges == _amount)
        {
            RMController._allBadgesCollected(_amount);
        }
    }

    public override void Update() {
        if (!RMController._updateSpawned)
        {
            return;
        }

        for (int i = 0; i < spawnedObj.Count; i++)
        {
            if (DestianationChangeCondition(i))
            {
                if (CloseToDestination(spawnedObj[i].transform.position, destPositions[i]))
                {
                    // The new destination comes from the base GetNewPoint, using the badge's start
                    // position.
                    destPositions[i] = GetNewPoint(startPositions[i]);
                }
                else
                {
                    // The special badge moves at twice the roaming speed times
                    // _specialSpeedMultuplier. Example: a roaming speed of 1 and a multiplier of
                    // 1.5 give 3 units per second.
                    spawnedObj[i].transform.position = Vector2.MoveTowards(spawnedObj[i].transform.position, destPositions[i], i == indexOfLast ? 2f * Time.deltaTime * _roamingSpeed *_specialSpeedMultuplier :  Time.deltaTime * _roamingSpeed);
                }

            }

        }
    }

    public override void OnDisable()
    {
        _badgeCollected -= UpdateDataOnCollected;
    }
}
