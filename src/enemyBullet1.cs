/*
 * Attaches as a component whose Start and Update do nothing.
 */
using System;
using UnityEngine;

[System.Serializable]
public class enemyBullet1 : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }
}
