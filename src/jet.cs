/*
 * Controls an enemy jet through physics on every FixedUpdate. Each step refreshes distances, casts
 * an obstacle ray, flies toward a random waypoint, checks for death and fires homing missiles at
 * the player. The ray sets obstances, which MovementInRange reads in the same step to cut thrust
 * and apply torque. Death reports to MissionController, stores rank and upgrade points in
 * PlayerPrefs, and spawns an explosion and two drops before destroying the object.
 */
using System;
using UnityEngine;

[System.Serializable]
public class jet : MonoBehaviour
{
    public int health;
    public GameObject Player_Object;
    public UnityEngine.Vector3 NewPosition;
    public int RandomPeriod;
    public int speed;
    public int timer;

    public int BaseHealth;

    public GameObject Missle_root;

    public bool Attack_mode;
    public int Launch_timer;
    public float distance;
    public float playerdistance;

    public int collosionERROR;
    public int collider_decativateTimer;

    public bool obstances;

    public GameObject EXplosion_Root;

    public GameObject drop;

    void Start()
    {
        // Health is an integer roll that excludes its maximum; at Difficulty 2 with BaseHealth 500
        // it lies in 1000..2499.
        health = UnityEngine.Random.Range(MissionController.Difficulty * BaseHealth, BaseHealth + ((MissionController.Difficulty * MissionController.Difficulty) * (BaseHealth)));
        RandomPeriod = UnityEngine.Random.Range(8, 25);
        // The thrust force is rolled per jet; Difficulty 2 gives 300..569.
        speed = UnityEngine.Random.Range(300 , 460 + (MissionController.Difficulty * 55));
        NewPosition = new Vector3(UnityEngine.Random.Range(-2500, 2500), UnityEngine.Random.Range(150, 250), UnityEngine.Random.Range(-2500, 2500));
    }

    void FixedUpdate()
    {
        Calculations();
        PRayCollission_error();
        MovementInRange();
        HealthMonitor();
        FightSystem();
    }

    void HealthMonitor()
    {
        // Only negative health counts as death. Setting enabled to false stops further FixedUpdate
        // calls, because Destroy takes effect only at the end of the frame.
        if(health < 0)
        {
            MissionController.InfoMessage = "Target Eliminated";
            MissionController.kills++;
            MissionController.TotalEnemy--;
            MissionController.Active_Jet--;
            Expolsion();
            enabled = false;
        }
    }

    void FightSystem()
    {
        if (playerdistance < 450)
        {
            Attack_mode = true;
        }
        else
        {
            Attack_mode = false;
        }

        // Launch_timer stops at 1000, so a jet that has waited more than 550 steps fires as soon
        // as the player comes within 450 units, then waits 551 steps again.
        if (Launch_timer < 1000) { Launch_timer++; }
        if(Attack_mode && Launch_timer > 550)
        {
            Launch_timer = 0;
            GameObject bullet;
            bullet = Instantiate(Missle_root, transform.position, transform.rotation) as GameObject;
            bullet.GetComponent<Rocket>().MissleTarget = Player_Object;
            bullet.GetComponent<Rocket>().JetRocket = true;

            bullet.SetActive(true);
            Physics.IgnoreCollision(bullet.GetComponent<Collider>(), GetComponent<Collider>());
        }
    }

    void Calculations()
    {
        timer++;
        // Distances update only after the first ten steps. Until then distance stays 0, so
        // MovementInRange re-rolls the waypoint on each of those steps.
        if (timer > 10)
        {
            distance = Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(NewPosition.x, NewPosition.z));
            playerdistance = Vector3.Distance(transform.position, Player_Object.transform.position);
        }
    }

    void MovementInRange()
    {
        int tempmovementrange;
        // Arrival within 70 horizontal units picks a new waypoint within ±8000 at a height of 180
        // to 449.
        if(distance < 70)
        {
            tempmovementrange = 8000;
            NewPosition = new Vector3(UnityEngine.Random.Range(-tempmovementrange, tempmovementrange), UnityEngine.Random.Range(180, 450), UnityEngine.Random.Range(-tempmovementrange, tempmovementrange));
        }
        if (obstances == false)
        {
            rigidbody.AddRelativeForce(0, 0, speed);
        }
        else
        {
            // With an obstacle ahead, thrust drops to a fifth and a torque about the local x axis
            // pitches the jet.
            rigidbody.AddRelativeForce(0, 0, speed / 5);
            rigidbody.AddRelativeTorque(-350,0,0);
        }

        Quaternion newRotation = Quaternion.LookRotation(new Vector3(NewPosition.x, NewPosition.y, NewPosition.z) - transform.position);
        transform.rotation = Quaternion.Slerp(transform.rotation, newRotation, Time.deltaTime * 0.8f);
    }

    void OnCollisionEnter(Collision collision)
    {
        // Touching a levelComponent object lifts the jet straight to height 800.
        if (collision.gameObject.tag == "levelComponent")
        {
            transform.position = new Vector3(transform.position.x, 800, transform.position.z);
        }
    }

    void PRayCollission_error()
    {
        RaycastHit hit;
        hit = new RaycastHit();

        // Any hit within 750 units sets obstances; only levelComponent or secure surfaces also
        // push the jet up and back.
        if (Physics.Raycast(transform.position, transform.forward, out hit, 750))
        {
            obstances = true;
            if (hit.collider.gameObject.tag == "levelComponent")
            {
                rigidbody.AddForce(0, 300, 0);
                rigidbody.AddRelativeForce(0, 0, -120);
            }
            else if (hit.collider.gameObject.tag == "secure")
            {
                rigidbody.AddForce(0, 300, 0);
                rigidbody.AddRelativeForce(0, 0, -120);
            }
        }
        else { obstances = false; }
    }

    void Expolsion()
    {
        GameObject explodeobject;
        explodeobject = Instantiate(EXplosion_Root,transform.position,Quaternion.identity) as GameObject;
        explodeobject.SetActive(true);
        explodeobject.transform.localScale = new Vector3(3,3,3);
        MissionController.Kills++;
        DropItem();
        DropItem();

        AddRank();
        Destroy(gameObject);
    }

    /// <summary>
    /// Each call places one copy of drop at the jet's position and rotation.
    /// </summary>
    void DropItem() {
        GameObject item;
        item = Instantiate(this.drop, transform.position, transform.rotation) as GameObject;
        item.SetActive(true);
    }

    void AddRank()
    {
        float rankpoints = PlayerPrefs.GetFloat("rank");
        // At Difficulty 2 each kill adds 0.05 rank and 0.18 upgrade points.
        rankpoints += (0.025f * MissionController.Difficulty);
        PlayerPrefs.SetFloat("rank", rankpoints);

        float UpgradePoints = PlayerPrefs.GetFloat("upgradepoints");
        UpgradePoints += (0.09f * MissionController.Difficulty);
        PlayerPrefs.SetFloat("upgradepoints", UpgradePoints);

        MissionController.local_stat_totalkill++;
        MissionController.local_stat_rankgot += (0.025f * MissionController.Difficulty);
        MissionController.local_stat_upgradegot += (0.09f * MissionController.Difficulty);
    }
}
