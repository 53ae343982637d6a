using System;
using System.Collections.Generic;

/// <summary>
/// Stack of inactive pooled objects of one id. Storing the same object twice keeps one entry, and
/// Get makes a new object when none is stored.
/// </summary>
public class ObjectPool<T> where T : UnityEngine.Object
{
    private readonly List<T> listStored;
    private readonly Func<T> create;

    public ObjectPool(Func<T> create)
    {
        this.create = create;
        listStored = new List<T>();
    }

    public int Count
    {
        get { return listStored.Count; }
    }

    public void Store(T obj)
    {
        if (obj == null || listStored.Contains(obj))
        {
            return;
        }
        listStored.Add(obj);
    }

    /// <summary>
    /// Returns null only when the object could not be made.
    /// </summary>
    public T Get()
    {
        while (listStored.Count > 0)
        {
            T obj = listStored[listStored.Count - 1];
            listStored.RemoveAt(listStored.Count - 1);
            // Objects destroyed with their scene are skipped.
            if (obj != null)
            {
                return obj;
            }
        }

        T created = create();
        listStored.Remove(created);
        return created;
    }

    public void Fill(int count)
    {
        for (int i = listStored.Count; i < count; i++)
        {
            T created = create();
            if (created == null)
            {
                return;
            }
            Store(created);
        }
    }
}
