/*
 * Keeps the set of enemies currently inside the laser's 2D trigger and, while firing, damages each
 * of them every timeTick seconds in UpdateFrame, which its owner must call each frame. InitFirst
 * and EndFrame stop firing, empty the set and hide the object. Init resets the tick timer and
 * shows the object.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Laser of the FEVER2 dragon: while it fires, every enemy or trap inside its trigger takes damage
/// each timeTick seconds.
/// </summary>
public class Lazer : MonoBehaviour
{
    [SerializeField]
    private float damage = 50f;
    [SerializeField]
    private float timeTick = 0.1f;

    private readonly List<AbsEnemyController> listEnemyInLazer = new List<AbsEnemyController>();
    private bool isFiring;
    private float timer;

    public void InitFirst()
    {
        isFiring = false;
        listEnemyInLazer.Clear();
        gameObject.SetActive(false);
    }

    public void Init()
    {
        timer = 0;
        isFiring = true;
        gameObject.SetActive(true);
    }

    public void UpdateFrame()
    {
        if (!isFiring)
        {
            return;
        }

        timer += Time.deltaTime;
        // Damage comes in whole ticks: with 0.1 s and 50 damage, an enemy held for one second
        // takes about 500.
        if (timer < timeTick)
        {
            return;
        }

        timer = 0;
        // Walks backwards so that RemoveAt keeps unvisited indices valid; the bounds check covers
        // the list shrinking inside the loop.
        for (int i = listEnemyInLazer.Count - 1; i >= 0; i--)
        {
            if (i >= listEnemyInLazer.Count)
            {
                continue;
            }

            AbsEnemyController enemy = listEnemyInLazer[i];
            // Destroyed or inactive enemies are dropped instead of being damaged.
            if (enemy == null || !enemy.gameObject.activeInHierarchy)
            {
                listEnemyInLazer.RemoveAt(i);
                continue;
            }
            enemy.HP(damage, true);
        }
    }

    public void EndFrame()
    {
        isFiring = false;
        listEnemyInLazer.Clear();
        gameObject.SetActive(false);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Only colliders tagged Enemy or Trap are listed, and only while the laser is firing.
        if (!isFiring || !(other.CompareTag("Enemy") || other.CompareTag("Trap")))
        {
            return;
        }

        AbsEnemyController enemy = other.GetComponent<AbsEnemyController>();
        if (enemy != null && !listEnemyInLazer.Contains(enemy))
        {
            listEnemyInLazer.Add(enemy);
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        AbsEnemyController enemy = other.GetComponent<AbsEnemyController>();
        if (enemy != null)
        {
            listEnemyInLazer.Remove(enemy);
        }
    }
}
