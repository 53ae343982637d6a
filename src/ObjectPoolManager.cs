using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every pool of the play scene. A pooled object is made inactive from the DataResourceInGame
/// prefab of its id, told its id once, and handed out inactive; disabling it stores it back.
/// </summary>
public class ObjectPoolManager : Singleton<ObjectPoolManager>
{
    [NonSerialized]
    public Dictionary<int, ObjectPool<AbsEnemyController>> dicPoolEnemy;
    [NonSerialized]
    public Dictionary<int, ObjectPool<GameObject>> dicPoolGameObj;
    [NonSerialized]
    public Dictionary<int, ObjectPool<AbsItemInGame>> dicPoolItemInGame;
    [NonSerialized]
    public Dictionary<int, ObjectPool<AbsDecorateController>> dicDecorate;
    [NonSerialized]
    public Dictionary<int, ObjectPool<AbsDecorateController>> dicLights;

    private Dictionary<int, List<UbhBullet>> dicPoolBullet;
    private Dictionary<int, List<BaseDroneController>> dicPoolDrone;

    private DataResourceInGame dataResource;
    private bool isInitPools;
    private Transform mTrans;
    private Transform tranHolderNew;

    /// <summary>
    /// Zone prefabs are kept under keys of their own, so the same index in two zones never shares
    /// a pool.
    /// </summary>
    private const int KEY_ZONE_FACTOR = 1000;

    public void Init(DataResourceInGame dataResource)
    {
        // A pool kept from the garage preview gives way to the one of the loaded scene.
        ObjectPoolManager oldPool = Singleton<ObjectPoolManager>.Instance;
        if (oldPool != this)
        {
            Destroy(oldPool.gameObject);
        }

        this.dataResource = dataResource;
        if (isInitPools)
        {
            return;
        }
        isInitPools = true;

        mTrans = transform;
        // New copies are made under an inactive holder, so none wakes before it has its id.
        GameObject holder = new GameObject("PoolHolderNew");
        holder.SetActive(false);
        tranHolderNew = holder.transform;
        tranHolderNew.SetParent(mTrans, false);

        dicPoolEnemy = new Dictionary<int, ObjectPool<AbsEnemyController>>();
        dicPoolGameObj = new Dictionary<int, ObjectPool<GameObject>>();
        dicPoolItemInGame = new Dictionary<int, ObjectPool<AbsItemInGame>>();
        dicDecorate = new Dictionary<int, ObjectPool<AbsDecorateController>>();
        dicLights = new Dictionary<int, ObjectPool<AbsDecorateController>>();
        dicPoolBullet = new Dictionary<int, List<UbhBullet>>();
        dicPoolDrone = new Dictionary<int, List<BaseDroneController>>();
    }

    /// <summary>
    /// Fills each pool to its count. Ids without a prefab in the resource are skipped.
    /// </summary>
    public void InitCreateObject(List<ObjectInit> weapons, List<ObjectInit> others, List<ObjectInit> items,
        List<ObjectInit> enemies, List<ObjectInit> enemiesWithZone)
    {
        for (int i = 0; i < weapons.Count; i++)
        {
            FillBullet(weapons[i].key, weapons[i].count);
        }

        for (int i = 0; i < others.Count; i++)
        {
            GetPoolGameObj(others[i].key).Fill(others[i].count);
        }

        for (int i = 0; i < items.Count; i++)
        {
            GetPoolItem(items[i].key).Fill(items[i].count);
        }

        for (int i = 0; i < enemies.Count; i++)
        {
            GetPoolEnemy(enemies[i].key).Fill(enemies[i].count);
        }

        for (int i = 0; i < enemiesWithZone.Count; i++)
        {
            GetPoolEnemy(enemiesWithZone[i].key).Fill(enemiesWithZone[i].count);
        }
    }

    #region Spawn

    /// <summary>
    /// The ship is not pooled; it comes back active and must then get Init.
    /// </summary>
    public AbsVehicleController SpawnShip(int idVehicle)
    {
        GameObject prefab = GetPrefab(dataResource.listObjShip, DataConfig.HASH_ID_VEHICLE[idVehicle]);
        AbsVehicleController ship = Instantiate(prefab).GetComponent<AbsVehicleController>();
        ship.InitConstant(idVehicle);
        return ship;
    }

    /// <summary>
    /// Comes back inactive; the caller runs Init and then activates it.
    /// </summary>
    public AbsEnemyController SpawnEnemy(int id)
    {
        return GetPoolEnemy(id).Get();
    }

    /// <summary>
    /// Comes back inactive; AbsItemInGame.Init activates it.
    /// </summary>
    public AbsItemInGame SpawnItem(int id)
    {
        return GetPoolItem(id).Get();
    }

    /// <summary>
    /// Comes back inactive; the caller runs the Init of its AbsObjectController and activates it.
    /// </summary>
    public GameObject SpawnGameObj(int key)
    {
        return GetPoolGameObj(key).Get();
    }

    /// <summary>
    /// Returns an inactive bullet of this weapon, or null when the resource has no prefab for it.
    /// </summary>
    public UbhBullet SpawnBullet(int id)
    {
        List<UbhBullet> listBullet = GetListBullet(id);
        for (int i = 0; i < listBullet.Count; i++)
        {
            if (listBullet[i] != null && !listBullet[i].gameObject.activeSelf)
            {
                return listBullet[i];
            }
        }
        return CreateBullet(id);
    }

    /// <summary>
    /// Reuses an inactive drone of this id or makes one; it comes back active.
    /// </summary>
    public BaseDroneController SpawnDrone(int idDrone)
    {
        List<BaseDroneController> listDrone;
        if (!dicPoolDrone.TryGetValue(idDrone, out listDrone))
        {
            listDrone = new List<BaseDroneController>();
            dicPoolDrone.Add(idDrone, listDrone);
        }

        BaseDroneController drone = null;
        for (int i = 0; i < listDrone.Count; i++)
        {
            if (listDrone[i] != null && !listDrone[i].gameObject.activeSelf)
            {
                drone = listDrone[i];
                break;
            }
        }

        if (drone == null)
        {
            GameObject obj = CreateCopy(GetPrefab(dataResource.listObjDrone, DataConfig.HASH_ID_DRONE[idDrone]));
            drone = obj.GetComponent<BaseDroneController>();
            drone.InitConstant(idDrone, this);
            listDrone.Add(drone);
            Release(obj);
        }

        drone.gameObject.SetActive(true);
        return drone;
    }

    /// <summary>
    /// A light of the zone's lights list, by its index there; it comes back inactive.
    /// </summary>
    public AbsDecorateController SpawnDecorateOutLane(int index, TypeZone zone)
    {
        int key = (int)zone * KEY_ZONE_FACTOR + index;
        ObjectPool<AbsDecorateController> pool;
        if (!dicLights.TryGetValue(key, out pool))
        {
            GameObject prefab = GetPrefab(dataResource.listLights[zone].m_objects, index);
            pool = new ObjectPool<AbsDecorateController>(() => CreateDecorate(key, prefab));
            dicLights.Add(key, pool);
        }
        return pool.Get();
    }

    /// <summary>
    /// A decoration of the zone's decorations list, by its index there; it comes back inactive.
    /// </summary>
    public AbsDecorateController SpawnDecorate(int index, TypeZone zone)
    {
        int key = (int)zone * KEY_ZONE_FACTOR + index;
        ObjectPool<AbsDecorateController> pool;
        if (!dicDecorate.TryGetValue(key, out pool))
        {
            GameObject prefab = GetPrefab(dataResource.lisDecorates[zone].m_objects, index);
            pool = new ObjectPool<AbsDecorateController>(() => CreateDecorate(key, prefab));
            dicDecorate.Add(key, pool);
        }
        return pool.Get();
    }

    #endregion

    #region Pools

    private ObjectPool<AbsEnemyController> GetPoolEnemy(int id)
    {
        ObjectPool<AbsEnemyController> pool;
        if (!dicPoolEnemy.TryGetValue(id, out pool))
        {
            pool = new ObjectPool<AbsEnemyController>(() => CreateEnemy(id));
            dicPoolEnemy.Add(id, pool);
        }
        return pool;
    }

    private ObjectPool<GameObject> GetPoolGameObj(int key)
    {
        ObjectPool<GameObject> pool;
        if (!dicPoolGameObj.TryGetValue(key, out pool))
        {
            pool = new ObjectPool<GameObject>(() => CreateGameObj(key));
            dicPoolGameObj.Add(key, pool);
        }
        return pool;
    }

    private ObjectPool<AbsItemInGame> GetPoolItem(int id)
    {
        ObjectPool<AbsItemInGame> pool;
        if (!dicPoolItemInGame.TryGetValue(id, out pool))
        {
            pool = new ObjectPool<AbsItemInGame>(() => CreateItem(id));
            dicPoolItemInGame.Add(id, pool);
        }
        return pool;
    }

    private List<UbhBullet> GetListBullet(int id)
    {
        List<UbhBullet> listBullet;
        if (!dicPoolBullet.TryGetValue(id, out listBullet))
        {
            listBullet = new List<UbhBullet>();
            dicPoolBullet.Add(id, listBullet);
        }
        return listBullet;
    }

    private void FillBullet(int id, int count)
    {
        for (int i = GetListBullet(id).Count; i < count; i++)
        {
            if (CreateBullet(id) == null)
            {
                return;
            }
        }
    }

    #endregion

    #region Create

    /// <summary>
    /// Trap ids take the prefab of the current zone; boss ids are listed from MINI_BOSS_1 on in
    /// the boss list; other enemies are listed by id.
    /// </summary>
    private AbsEnemyController CreateEnemy(int id)
    {
        GameObject prefab;
        IdEnemy idEnemy = (IdEnemy)id;
        if (dataResource.trapMapWithZone != null && dataResource.trapMapWithZone.ContainsKey(idEnemy))
        {
            prefab = GetPrefab(dataResource.trapMapWithZone[idEnemy].m_objects, (int)GetZone());
        }
        else if (id >= (int)IdBoss.MINI_BOSS_1)
        {
            prefab = GetPrefab(dataResource.listObjEnemyBoss, id - (int)IdBoss.MINI_BOSS_1);
        }
        else
        {
            prefab = GetPrefab(dataResource.listObjEnemy, id);
        }
        if (prefab == null)
        {
            return null;
        }

        GameObject obj = CreateCopy(prefab);
        AbsEnemyController enemy = obj.GetComponent<AbsEnemyController>();
        enemy.InitFisrt(id);
        Release(obj);
        return enemy;
    }

    private GameObject CreateGameObj(int key)
    {
        GameObject prefab = GetPrefab(dataResource.listObjInGame, key);
        if (prefab == null)
        {
            return null;
        }

        GameObject obj = CreateCopy(prefab);
        AbsObjectController objectController = obj.GetComponent<AbsObjectController>();
        if (objectController != null)
        {
            objectController.InitFisrt(key, this);
        }
        Release(obj);
        return obj;
    }

    private AbsItemInGame CreateItem(int id)
    {
        GameObject prefab = GetPrefab(dataResource.listObjItemInGame, id);
        if (prefab == null)
        {
            return null;
        }

        GameObject obj = CreateCopy(prefab);
        AbsItemInGame item = obj.GetComponent<AbsItemInGame>();
        item.InitFisrt(id, this);
        Release(obj);
        return item;
    }

    private AbsDecorateController CreateDecorate(int key, GameObject prefab)
    {
        if (prefab == null)
        {
            return null;
        }

        GameObject obj = CreateCopy(prefab);
        AbsDecorateController decorate = obj.GetComponent<AbsDecorateController>();
        decorate.InitFisrt(key, this);
        Release(obj);
        return decorate;
    }

    private UbhBullet CreateBullet(int id)
    {
        GameObject prefab = GetPrefab(dataResource.listObjWeapon, id);
        if (prefab == null)
        {
            return null;
        }

        GameObject obj = CreateCopy(prefab);
        UbhBullet bullet = obj.GetComponent<UbhBullet>();
        GetListBullet(id).Add(bullet);
        Release(obj);
        return bullet;
    }

    private GameObject CreateCopy(GameObject prefab)
    {
        return Instantiate(prefab, tranHolderNew);
    }

    /// <summary>
    /// Deactivates a new copy before moving it out of the inactive holder, so it stays asleep.
    /// </summary>
    private void Release(GameObject obj)
    {
        obj.SetActive(false);
        obj.transform.SetParent(mTrans, true);
    }

    private static GameObject GetPrefab(GameObject[] listPrefab, int index)
    {
        if (listPrefab == null || index < 0 || index >= listPrefab.Length)
        {
            return null;
        }
        return listPrefab[index];
    }

    private TypeZone GetZone()
    {
        return DataController.instance.UserProfile.levelBossData.typeZone;
    }

    #endregion
}
