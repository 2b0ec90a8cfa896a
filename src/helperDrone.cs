/*
 * Keeps a companion drone trailing FollowPosition. While Player.RocketTarget is set, it fires
 * Bullet from ShootObject at that target every 31 frames. Above tech_fle 2 it spends its own
 * slowly refilling ammo; otherwise each shot uses one of the player's cannon rounds.
 */
using System;
using UnityEngine;

[System.Serializable]
public class helperDrone : MonoBehaviour
{
    public GameObject FollowPosition;
    public bool selfAmmo;
    public float EnemyDistance;
    public Quaternion targetRotation;
    public UnityEngine.Vector3 LocalStartVector;
    public UnityEngine.Vector3 LocalMoveToVector;
    public GameObject HiglightPos;
    public int SmotthMoveRange = 2;
    public int SmotthMoveTimer;
    public int SmotthMoveTimerMax;
    public float speed; 

    public int ShootTimer;
    public GameObject Bullet;
    public GameObject ShootObject;

    public int ammo;
    public int ammo_timer;

    void Start()
    {
        if (MissionController.tech_fle > 2) { selfAmmo = true; }
        else { selfAmmo = false; }
        // The drone snaps onto FollowPosition and records its local origin for the wander offsets.
        transform.position = FollowPosition.transform.position;
        LocalStartVector = transform.localPosition;
        SmotthMoveTimerMax = UnityEngine.Random.Range(100, 500);
        // Integer Random.Range excludes its maximum, so with SmotthMoveRange 2 each axis offset is
        // -2, -1, 0 or 1.
        LocalMoveToVector = new UnityEngine.Vector3(LocalStartVector.x + UnityEngine.Random.Range(-SmotthMoveRange, SmotthMoveRange), LocalStartVector.y + UnityEngine.Random.Range(-SmotthMoveRange, SmotthMoveRange), LocalStartVector.z + UnityEngine.Random.Range(-SmotthMoveRange, SmotthMoveRange));
    }

    void Update()
    {
        if (Player.RocketTarget != null)
        {
            // The rotation is built from the vector running from the target to the drone; the shot
            // direction comes separately from ShootObject.LookAt in Shoot.
            targetRotation = Quaternion.LookRotation(transform.position - Player.RocketTarget.transform.position);
            Shoot();
        }
        else
        {
            EnemyDistance = 999;
            targetRotation = FollowPosition.transform.rotation;
        }

        // Both Lerp steps use 0.9 × deltaTime, so at 60 fps the drone closes about 1.5% of the gap
        // each frame.
        transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime * 0.9f);
        transform.position = UnityEngine.Vector3.Lerp(transform.position, FollowPosition.transform.position, Time.deltaTime * 0.9f);

        if (selfAmmo) { SelfReloadAmmo(); }
    }

    void SmothMoveAround()
    {
        SmotthMoveTimer++;
        if (SmotthMoveTimer > SmotthMoveTimerMax)
        {
            SmotthMoveTimer = 0;
            LocalMoveToVector = new UnityEngine.Vector3(LocalStartVector.x + UnityEngine.Random.Range(-SmotthMoveRange, SmotthMoveRange), LocalStartVector.y + UnityEngine.Random.Range(-SmotthMoveRange, SmotthMoveRange), LocalStartVector.z + UnityEngine.Random.Range(-SmotthMoveRange, SmotthMoveRange));
            SmotthMoveTimerMax = UnityEngine.Random.Range(50, 400);
        }
        speed = 0.18f;
        // Applying SmoothStep twice to 0.18 gives about 0.021, so each call moves the local
        // position roughly 2% toward the wander point.
        transform.localPosition = UnityEngine.Vector3.Lerp(transform.localPosition, LocalMoveToVector, Mathf.SmoothStep(0, 1, Mathf.SmoothStep(0, 1, speed)));
    }

    void Shoot()
    {
        if (Player.RocketTarget != null)
        {
            ShootTimer++;
            ShootObject.transform.LookAt(Player.RocketTarget.transform.position);
            // ShootTimer resets even when no ammo is available, so an empty drone still waits a
            // full 31-frame cycle.
            if (ShootTimer > 30)
            {
                ShootTimer = 0;

                if (selfAmmo)
                {
                    if (ammo > 0)
                    {
                        ammo--;
                        GameObject bullet;
                        bullet = Instantiate(Bullet, ShootObject.transform.position, ShootObject.transform.rotation) as GameObject;
                        bullet.SetActive(true);
                    }
                }
                else
                {
                    if (Player.CannonAmount > 0)
                    {
                        Player.CannonAmount--;
                        GameObject bullet;
                        bullet = Instantiate(Bullet, ShootObject.transform.position, ShootObject.transform.rotation) as GameObject;
                        bullet.SetActive(true);
                    }
                }

            }
        }
    }

    void SelfReloadAmmo()
    {
        // While ammo is below 120 it gains 50 every 1001 frames, so it can end above 120; for
        // example, 110 becomes 160.
        if (ammo < 120)
        {
            ammo_timer++;
            if (ammo_timer > 1000)
            {
                ammo_timer = 0;
                ammo += 50;
            }
        }
    }
}
