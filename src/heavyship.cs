/*
 * Drives a large enemy ship that steers toward random waypoints, attacks the player with missiles
 * and four-gun volleys, sweeps a laser when Class is above 2, spawns escort craft and casts an
 * obstacle ray. Update calls these in a fixed order. Movment therefore reads the PrayOK value left
 * by the previous frame's PRay_error, while LaserBeam reuses the playerdistance and Attack_mode
 * that FightSystem has just set. On death it updates MissionController counters and the
 * PlayerPrefs rank and upgrade totals, then spawns drops and explosions.
 */
using System;
using UnityEngine;

[System.Serializable]
public class heavyship : MonoBehaviour
{
    public int health;
    public object addUpgradePoint;
    public AudioClip fireAudio;

    public int BaseHealth;
    public float Class;

    public bool CloningEnabled;
    public GameObject[] CloneTypes;
    public GameObject ClonePosition;
    public int CloneIntervall;

    public int MaxCloneNumber;

    public Vector3 TargetPosition;
    public float TargetPosition_Distance;

    public GameObject EXplosion_Root;
    public GameObject Missle_root;
    public GameObject Bullet_root;
    public bool Attack_mode;
    public int Launch_timer;
    public int Bullet_timer;

    public float playerdistance;
    public GameObject PlayerObject;
    public GameObject MissleStartPosition;
    public GameObject[] BulletPostions;

    public GameObject BeamObject_rootobject;
    public GameObject BeamObject_fireposition;
    public GameObject BeamObject;
    public int BeamTimer;

    public float BeamAngleDifference;
    public float TurnSpeed;

    public GameObject ErrorRayStart;
    public bool PrayOK;

    public GameObject drop;

    void Start()
    {
        // TurnSpeed is read only by LaserBeam; Difficulty 2 gives 0.7.
        TurnSpeed = 0.1f + (MissionController.Difficulty * 0.3f);
        // Integer Random.Range excludes its maximum. For Difficulty 2, BaseHealth 1000, Level 1
        // and Class 2 the roll is 2000..9999, which doubles to 4000..19998 before truncation to
        // int.
        health = (int)(UnityEngine.Random.Range(MissionController.Difficulty * BaseHealth, BaseHealth + ((MissionController.Difficulty * MissionController.Difficulty) * (BaseHealth)) + (EnviromentSetup.Level * 5000)) * Class);
        // Waypoints span ±8000 horizontally at heights of 900 to 1399, and Movment re-rolls them
        // on arrival.
        TargetPosition = new Vector3(UnityEngine.Random.Range(-8000, 8000), UnityEngine.Random.Range(900, 1400), UnityEngine.Random.Range(-8000, 8000));
        if (CloneTypes.Length > 0)
        {
            CloningEnabled = true;
        }
        else { CloningEnabled = false; }

        if (Class > 2)
        {
            LaserBeamStart();
        }
    }

    void Update()
    {
        Movment();
        FightSystem();

        if (Class > 2)
        {
            LaserBeam();
        }

        HealthMonitor();
        CloneObjects();
        PRay_error();
    }

    void CloneObjects()
    {
        // Each time CloneIntervall passes MissionController.CloningIntervall, the first clone type
        // spawns if the jet count is below its limit. The second type, when present, spawns if the
        // bomber count is below its limit, so both can appear in the same tick.
        if (CloningEnabled)
        {
            CloneIntervall++;
            if (CloneIntervall > MissionController.CloningIntervall)
            {
                CloneIntervall = 0;
                if (MissionController.Active_Jet < MissionController.MaximumEnemyAmountOnLevel)
                {
                    GameObject drone;
                    drone = Instantiate(CloneTypes[0], ClonePosition.transform.position, ClonePosition.transform.rotation) as GameObject;
                    drone.SetActive(true);
                    // The spawned craft ignores collisions with this ship, so it is not pushed by
                    // the hull it launches from.
                    Physics.IgnoreCollision(drone.GetComponent<Collider>(), GetComponent<Collider>());
                }
                if (CloneTypes.Length > 1 && MissionController.Active_Bomber < MissionController.MaximumBomberAmountOnLevel)
                {
                    GameObject drone;
                    drone = Instantiate(CloneTypes[1], ClonePosition.transform.position, ClonePosition.transform.rotation) as GameObject;
                    drone.SetActive(true);
                    Physics.IgnoreCollision(drone.GetComponent<Collider>(), GetComponent<Collider>());
                }
            }
        }
    }

    void Movment()
    {
        // A clear ray from PRay_error gives forward thrust; a blocked ray lifts the ship with a
        // small backward push.
        if (PrayOK)
        {
            rigidbody.AddRelativeForce(0, 0, 250);
        }
        else
        {
            rigidbody.AddRelativeForce(0, 250, -10);
        }
        // Arrival uses horizontal distance only, so a height difference never stops the ship from
        // picking a new waypoint once within 250 units.
        TargetPosition_Distance = Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(TargetPosition.x, TargetPosition.z));
        if (TargetPosition_Distance < 250)
        {
            TargetPosition = new Vector3(UnityEngine.Random.Range(-8000, 8000), UnityEngine.Random.Range(900, 1400), UnityEngine.Random.Range(-8000, 8000));
        }
        Quaternion newRotation = Quaternion.LookRotation(new Vector3(TargetPosition.x, TargetPosition.y, TargetPosition.z) - transform.position);
        transform.rotation = Quaternion.Slerp(transform.rotation, newRotation, Time.deltaTime * 0.4f);
    }

    void HealthMonitor()
    {
        // Only strictly negative health counts as death; exactly zero keeps the ship alive.
        if (health < 0) {
            MissionController.TotalHeavyEnemy--;
            MissionController.Active_Ship--;
            // Rank and upgrade totals persist in PlayerPrefs; at Difficulty 2 a kill adds 0.8 rank
            // and 1.6 upgrade points.
            float rankpoints = PlayerPrefs.GetFloat("rank");
            rankpoints += MissionController.Difficulty * 0.4f;
            PlayerPrefs.SetFloat("rank",rankpoints);

            float UpgradePoints = PlayerPrefs.GetFloat("upgradepoints");
            UpgradePoints += MissionController.Difficulty * 0.8f;
            MissionController.InfoMessage = "| HEAVY TARGET ELIMINATED |\n +" + (MissionController.Difficulty * 0.5f) + " rank point added " + "\n+" + (MissionController.Difficulty * 0.5f) + " upgrade point added";
            Player.music = 1;
            PlayerPrefs.SetFloat("upgradepoints", UpgradePoints);

            MissionController.local_stat_rankgot += MissionController.Difficulty * 0.4f;
            MissionController.local_stat_upgradegot += MissionController.Difficulty * 0.8f;
            MissionController.local_stat_totalkill++;
            // On Difficulty 2 or lower, the player's cannon, rocket and laser stores are refilled
            // to their MissionController maximums.
            if (MissionController.Difficulty <= 2)
            {
                Player.CannonAmount = MissionController.gun_storage;
                Player.RocketAmount = MissionController.rocket_storage;
                Player.laserCharge = MissionController.electric_storage;
            }
            
            Expolsion();
            Destroy(gameObject);
        }
    }

    void Expolsion()
    {
        GameObject explodeobject;
        Player.speechexec = 8;
        DropItem();
        DropItem();
        DropItem();
        // Five explosions scatter at integer offsets from -50 to 49 on each axis.
        for (int t = 0; t < 5; t++)
        {
            explodeobject = Instantiate(EXplosion_Root, transform.position + new Vector3(UnityEngine.Random.Range(-50, 50), UnityEngine.Random.Range(-50, 50), UnityEngine.Random.Range(-50, 50)), Quaternion.identity) as GameObject;
            explodeobject.SetActive(true);
            explodeobject.transform.localScale = new Vector3(3, 3, 3);   
        }
        Destroy(gameObject);
    }

    void FightSystem()
    {
        playerdistance = Vector3.Distance(transform.position, PlayerObject.transform.position);
        // Attack range grows with Class; Class 3 engages within 1800 units.
        if (playerdistance < 1050 + Class * 250)
        {
            Attack_mode = true;
        }
        else
        {
            Attack_mode = false;
        }

        if (Attack_mode)
        {
            Launch_timer++;
            // A missile launches every 251 frames of attack mode. It is aimed at PlayerObject
            // through its Rocket component and ignores this ship's collider.
            if (Launch_timer > 250)
            {
                Launch_timer = 0;
                GameObject bullet;
                bullet = Instantiate(Missle_root, MissleStartPosition.transform.position, MissleStartPosition.transform.rotation) as GameObject;
                bullet.GetComponent<Rocket>().MissleTarget = PlayerObject;
                bullet.GetComponent<Rocket>().JetRocket = true;

                bullet.SetActive(true);
                Physics.IgnoreCollision(bullet.GetComponent<Collider>(), GetComponent<Collider>());
            }

            // Gun volleys need a closer range of 800 + 180 × Class, for example 1340 units for
            // Class 3.
            if (playerdistance < 800 + Class * 180)
            {
                Bullet_timer++;
                if (Bullet_timer > 150)
                {
                    Bullet_timer = 0;
                    audio.PlayOneShot(fireAudio,1.4f);
                    // Each volley fires from exactly four BulletPostions entries, each turned
                    // toward the player first, so the array needs at least four elements.
                    for (int t = 0; t < 4; t++)
                    {
                        BulletPostions[t].transform.LookAt(PlayerObject.transform.position);
                        GameObject bullet;
                        bullet = Instantiate(Bullet_root, BulletPostions[t].transform.position, BulletPostions[t].transform.rotation) as GameObject;
                        bullet.SetActive(true);
                    }
                }
            }
        }
    }

    void LaserBeamStart()
    {
        // With no template assigned, this call only looks the template up by name. The beam is
        // instantiated and parented on the next call, which LaserBeam makes while BeamObject is
        // still null.
        if (BeamObject_rootobject == null)
        {
            BeamObject_rootobject = GameObject.Find("EnemyLaserBeamroot");
        }
        else
        {
            BeamObject = Instantiate(BeamObject_rootobject,transform.position,transform.rotation) as GameObject;
            BeamObject.SetActive(true);
            BeamObject.transform.parent = gameObject.transform;
        }
    }

    void LaserBeam()
    {
        if (BeamObject == null) { LaserBeamStart(); }
        // Outside attack mode the beam is hidden; inside attack mode it is shown before the range
        // logic below can make it flicker.
        if (Attack_mode == true && BeamObject.active == false) { BeamObject.SetActive(true); }
        else if (Attack_mode == false && BeamObject.active == true) { BeamObject.SetActive(false); }


        if (playerdistance < 1100 + MissionController.Difficulty * 300)
        {
            BeamTimer++;
            // While BeamTimer is between 11 and 18 the beam toggles visibility every frame, which
            // gives a flicker before each damage check.
            if (BeamTimer > 10)
            {
                if (BeamObject.active == false) { BeamObject.SetActive(true); }
                else if (BeamObject.active == true) { BeamObject.SetActive(false); }
            }

            // Determine direction from the beam to the player
            Quaternion rotate = Quaternion.LookRotation(PlayerObject.transform.position - BeamObject.transform.position);
            BeamObject.transform.rotation = Quaternion.Slerp(BeamObject.transform.rotation, rotate, TurnSpeed * Time.deltaTime);
            Vector3 relative = PlayerObject.transform.position - BeamObject.transform.position;
            Vector3 forward = BeamObject.transform.forward;
            // get the angle between them
            BeamAngleDifference = Vector3.Angle(relative, forward);  // AngleDifference 0 = beam is facing the player

            // Every 19 frames in range, damage applies only if the beam points within 2 degrees of
            // the player; at Difficulty 2 and Level 1 the damage is 80..204.
            if (BeamTimer > 18)
            {
                BeamTimer = 0;
                if (BeamAngleDifference < 2.0)
                {
                    int damage = UnityEngine.Random.Range(80, 150 + (MissionController.Difficulty * 20) + (EnviromentSetup.Level * 15));
                    Player.health -= damage;
                    Player.PlayerDrone_DamageTimer = 15;
                }
            }
        }
        else
        {
            if (BeamObject.active == true)
            {
                BeamObject.SetActive(false);
            }
        }
    }

    void PRay_error()
    {
        RaycastHit hit;
        hit = new RaycastHit();

        // Any collider within 1000 units ahead of ErrorRayStart marks the path as blocked.
        if (Physics.Raycast(ErrorRayStart.transform.position, ErrorRayStart.transform.forward, out hit, 1000))
        {
            PrayOK = false;
        }
        else { PrayOK = true; }
    }

    void DropItem()
    {
        // Each copy lands at an integer offset of -5 to 4 on each axis around the ship.
        if (this.drop != null)
        {
            GameObject item;
            item = Instantiate(this.drop, transform.position + new Vector3(UnityEngine.Random.Range(-5, 5), UnityEngine.Random.Range(-5, 5), UnityEngine.Random.Range(-5, 5)), transform.rotation) as GameObject;
            item.SetActive(true);
        }
    }
}
