/*
 * A lazily created singleton pool that reuses inactive GameObjects, keyed by name. GetObj
 * reactivates the first pooled object for a name, or instantiates the prefab found at Resources
 * "Prefab/" + name, caching that prefab. RecycleObj deactivates an object and files it under its
 * current name, so an object must keep the name GetObj gave it to be reused.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPool
{
    private static ObjectPool instance;
    //所有类型的东西对应的集合
    private Dictionary<string, List<GameObject>> pool;

    //所有的预设体
    private Dictionary<string, GameObject> prefabs;
    //私有化构造函数
    private ObjectPool()
    {
        pool = new Dictionary<string, List<GameObject>>();
        prefabs = new Dictionary<string, GameObject>();

    }

    public static ObjectPool GetInstance()
    {
        if (instance == null)
        {
            instance = new ObjectPool();
        }
        return instance;
    }


    //通过对象的名字去池子里面拿对象
    public GameObject GetObj(string objName)
    {
        GameObject obj = null;
        //如果存在这种类型且数量大于0
        if (pool.ContainsKey(objName) && pool[objName].Count > 0)
        {
            obj = pool[objName][0];
            obj.SetActive(true);
            pool[objName].Remove(obj);
            return obj;
        }

        //不存在就实例化一个新的对象
        GameObject prefab = null;
        if (prefabs.ContainsKey(objName))
        {
            prefab = prefabs[objName];
        }
        else
        {
            prefab = Resources.Load<GameObject>("Prefab/" + objName);
            prefabs.Add(objName, prefab);
        }
        obj = GameObject.Instantiate(prefab);
        // Instantiate normally adds a "(Clone)" suffix, so resetting the name lets RecycleObj file
        // the object under the same key GetObj looks up.
        obj.name = objName;
        return obj;

    }

    //把对象回收到池子里面
    public void RecycleObj(GameObject obj)
    {
        obj.SetActive(false);
        //池子里面有对应的
        if (pool.ContainsKey(obj.name))
        {
            pool[obj.name].Add(obj);
        }
        //没有要创建一个再赋值
        else
        {
            pool.Add(obj.name, new List<GameObject>() { obj });
        }
    }

    //清空池子
    public void ClearPool()
    {
        // This drops references only; pooled inactive objects are not destroyed and stay in the
        // scene.
        pool.Clear();
        prefabs.Clear();
    }

}
