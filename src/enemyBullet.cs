/*
 * Moves an enemy projectile forward every frame at a speed that grows with
 * MissionController.Difficulty. For a short opening window it steers at Target. It removes itself
 * after 150 frames or below height -2, and when it hits an object tagged player it subtracts a
 * random amount from Player.health.
 */
using System;
using UnityEngine;

[System.Serializable]
public class enemyBullet : MonoBehaviour
{
    public int timer;
    public GameObject ExplodeObject;
    public GameObject Target;
    public int speedboost;

    void Start()
    {
        speedboost = MissionController.Difficulty * 100;
    }

    void Update()
    {
        // Difficulty 2 gives speedboost 200, so the projectile travels 600 units per second.
        transform.Translate(Vector3.forward * Time.deltaTime * (400 + speedboost));
        timer++;
        // Homing lasts while timer is below 5 + 5 × Difficulty, so at Difficulty 2 only the first
        // 14 frames turn toward Target.
        if (Target != null && timer < 5 + (MissionController.Difficulty * 5))
        {
            transform.LookAt(Target.transform.position);
        }

        if (timer > (150)) { Destroy(gameObject); }
        if (transform.position.y < -2) { Destroy(gameObject); }
    }

    void OnCollisionEnter(Collision collision)
    {
        int damage = UnityEngine.Random.Range(50, MissionController.Difficulty * 150);
        if (collision.gameObject.tag == "player")
        {
            damage = UnityEngine.Random.Range(150, 150 + (MissionController.Difficulty * 100) + (EnviromentSetup.Level * 30));
            Player.health -= damage;
            Player.PlayerDrone_DamageTimer = 18;
            Destroy(gameObject);
        }
    }

    void Expolsion()
    {
        GameObject explodeobject;
        explodeobject = Instantiate(ExplodeObject, transform.position, Quaternion.identity) as GameObject;
        explodeobject.SetActive(true);
        explodeobject.transform.localScale = new Vector3(3, 3, 3);

        Destroy(gameObject);
    }
}
