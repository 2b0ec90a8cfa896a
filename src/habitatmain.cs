/*
 * Acts as a resupply point that copies its tech_hab level from MissionController at start. Every
 * 21 frames it measures the distance to Player_object, and within 800 units it tops up cannon
 * ammo, health and the radar timer depending on that level. At level 2 or more, Start also adds
 * two to MissionController.Player_DroneAvaiable, once.
 */
using System;
using UnityEngine;

[System.Serializable]
public class habitatmain : MonoBehaviour
{
    public GameObject Player_object;
    public float Player_distance;

    public int tech_hab;

    public int check_timer;

    void Start()
    {
        tech_hab = MissionController.tech_hab;
        if (tech_hab >= 2)
        {
            MissionController.Player_DroneAvaiable += 2;
        }
    }

    void Update()
    {
        check_timer++;
        // check_timer climbs to 21 and then resets to 0, so the distance test and the refills run
        // once per 21 frames.
        if (check_timer > 20)
        {
            Player_distance = Vector3.Distance(transform.position, Player_object.transform.position);
            check_timer = 0;

            if (Player_distance < 800)
            {
                if (tech_hab == 0)
                {
                    if (Player.CannonAmount < MissionController.gun_storage)
                    {
                        Player.CannonAmount += 5;
                    }
                }
                // Any level above zero restores health in steps of 1500 and cannon ammo in steps
                // of 50, while level zero only adds 5 ammo.
                if (tech_hab > 0)
                {
                    if (Player.health < MissionController.PlayerMaxHealth)
                    {
                        Player.health += 1500;
                    }

                    if (Player.CannonAmount < MissionController.gun_storage)
                    {
                        Player.CannonAmount += 50;
                    }
                }

                if (tech_hab > 1)
                {
                    MissionController.RadarEnabled = true;
                    if (MissionController.RadarTimer < 600)
                    {
                        MissionController.RadarTimer += 1500;
                    }
                }

                if (tech_hab > 2)
                {
                    MissionController.RadarEnabled = true;
                    if (MissionController.RadarTimer < 600)
                    {
                        MissionController.RadarTimer += 1500;
                    }
                }
            }
        }

    }
}
