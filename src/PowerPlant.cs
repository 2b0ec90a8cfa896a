/*
 * Runs a rotating power station whose abilities grow with MissionController.tech_pow, which is
 * copied into FunctionMap once at Start. Every frame it turns, runs missile interception and
 * switches between the normal and red beams. About every 16 frames it repairs itself and heals the
 * player. When the player is close, it also fires rockets at bombers, enables interception, and
 * then either repairs faster or resupplies the player, depending on difficulty. It writes static
 * state on Player and MissionController. When its health falls below zero, it lowers Active_Tat
 * and explodes.
 */
using UnityEngine;

[System.Serializable]
public class PowerPlant : MonoBehaviour
{
    public float speed;
    public float health;
    public bool alive;
    public GameObject lightbeam;
    public GameObject lightbeam_normal;
    public GameObject lightbeam_red;
    public float ScaleY;
    public GameObject PlayerObject;
    /// <summary>
    /// Frame counter; the periodic block runs once it passes 15 and then resets it, so the block
    /// runs every 16th frame.
    /// </summary>
    public int updatetimer;
    public float Playerdistance;
    /// <summary>
    /// Tech level: 1 or more adds self-repair, 2 or more adds player healing, and 3 or more adds
    /// 42000 health, laser recharge and interception that stays on out of range.
    /// </summary>
    public int FunctionMap;
    public int maxHealth;
    public GameObject ExplodeObject;
    public int rocket_timer;
    public GameObject RocketTarget;
    public GameObject Rocket_Object;
    public int kill_rockets_timer;
    public bool kill_rockets_enabled;
    public GameObject kill_rockets_ray;
    /// <summary>
    /// True while the intercept ray is visible; KillRockets clears it after 20 frames.
    /// </summary>
    public bool RayEndabled;
    public int RayEndabled_timer;
    public GameObject nearest_rocket;
    public AudioClip fireAudio;
    public virtual void Start ()
    {
        FunctionMap = MissionController.tech_pow;
        // maxHealth keeps this starting value as the cap for repair and as the divisor for the
        // beam ratio.
        health = 22000;
        if (FunctionMap > 2) {
            health = 42000;
        }
        maxHealth = (int)health;
    }
    public virtual void Update (){
        updatetimer = updatetimer + 1;
        transform.Rotate(Vector3.up * Time.deltaTime * 5);
        KillRockets();

        // health is a float, so this divides as floats: 11000 / 22000 gives 0.5. The ratio sets
        // the beam height and turns the beam red at 0.4 or below.
        ScaleY = health / maxHealth;

        if (updatetimer > 15) {
            if (FunctionMap >= 1) {
                // The check comes before adding 30, so health can end up to 29 above maxHealth.
                if (!(health >= maxHealth)) {
                    health = health + 30;
                }
            }
            Playerdistance = Vector3.Distance(transform.position,PlayerObject.transform.position);

            if (FunctionMap >= 2) {
                if (Player.health < MissionController.PlayerMaxHealth) {
                    // Adds 100 per tick. Within range and at full health, the +90 below is added
                    // on top of this.
                    Player.health = Player.health + 100;
                }
            }

            // While this mission flag is set, health is reset to maxHealth on every tick.
            if (MissionController.PowerPlant_Repair) {
                health = maxHealth;
            }

            // The range grows with tech level: FunctionMap 0 gives 800, 2 gives 1280 and 3 gives
            // 1520.
            if (Playerdistance < 800 + (FunctionMap * 240)) {
                RocketLauncher();
                kill_rockets_enabled = true;
                if (!(health >= maxHealth)) {
                    // With PlayerHealthRegenerate 5, this adds 350 + 100 = 450 per tick. The
                    // resupply branch only runs once health has reached maxHealth.
                    health = health + 350 + (MissionController.PlayerHealthRegenerate * 20);
                    MissionController.MissionObjective = "| POWER PLAN REPARIR [" + health + "/" + maxHealth + "] |";
                } else {

                    if (FunctionMap > 0) {
                        if (Player.health < MissionController.PlayerMaxHealth) {
                            Player.health = Player.health + 90;
                        }
                    }
                    if (FunctionMap >= 3) {
                        if (Player.laserCharge < MissionController.electric_storage) {
                            Player.laserCharge = Player.laserCharge + 5;
                        }
                    }

                    // Below difficulty 3 the player gets cannon, missiles and radar time, with
                    // radar capped near 600 frames at +30 per tick.
                    if (MissionController.Difficulty < 3) {
                        if (Player.CannonAmount < MissionController.gun_storage) {
                            Player.CannonAmount = Player.CannonAmount + 20;
                        }
                        if (Player.RocketAmount < MissionController.rocket_storage) {
                            Player.RocketAmount = Player.RocketAmount + 5;
                        }
                        MissionController.RadarEnabled = true;
                        if (MissionController.RadarTimer < 600) {
                            MissionController.RadarTimer = MissionController.RadarTimer + 30;
                        }
                        // Integer division: a RadarTimer of 450 gives 7, which F1 shows as 7.0
                        // seconds.
                        int radarSeconds = MissionController.RadarTimer / 60;
                        MissionController.InfoMessage = "| RESUPPLY |\n [CANNON " + Player.CannonAmount + " ]\n[MISSILE "+Player.RocketAmount+"]\n[RADAR CHARGE "+radarSeconds.ToString("F1")+" SEC]";
                    }

                    // At difficulty 3 or higher, only cannon ammunition is refilled.
                    if (MissionController.Difficulty >= 3) {
                        if (Player.CannonAmount < MissionController.gun_storage) {
                            Player.CannonAmount = Player.CannonAmount + 20;
                        }
                        MissionController.InfoMessage = "| RESUPPLY |\n [CANNON " + Player.CannonAmount + " ]";
                    }
                }
            } else {
                // Below tech level 3, leaving range switches interception off. At 3 or higher it
                // stays on once the player has been in range.
                if (FunctionMap <= 2) {
                    kill_rockets_enabled = false;
                }
            }
            if (lightbeam != null) {
                var beamScale = lightbeam.transform.localScale;
                // Only the Y scale follows the health ratio; X and Z keep their current values.
                beamScale.y = ScaleY;
                lightbeam.transform.localScale = beamScale;
            }
            updatetimer = 0;
        }

        if (ScaleY > 0.4f) {
            if (lightbeam_normal != null) {
                lightbeam_normal.SetActive(true);
            }
            if (lightbeam_red != null) {
                lightbeam_red.SetActive(false);
            }
        } else {
            if (lightbeam_normal != null) {
                lightbeam_normal.SetActive(false);
            }
            if (lightbeam_red != null) {
                lightbeam_red.SetActive(true);
            }
        }

        // Exactly zero health does not trigger this. Expolsion destroys the object, which ends
        // further Updates.
        if (health < 0) {
            MissionController.InfoMessage = "| A POWERPLANT IS DESTROYED |";
            Player.speechexec = 7;
            MissionController.Active_Tat = MissionController.Active_Tat - 1;
            Expolsion();
        }
    }
    public virtual void Expolsion (){
        GameObject obj_explode = Instantiate(ExplodeObject, transform.position, Quaternion.identity) as GameObject;
        obj_explode.SetActive(true);
        // Also clears MissionController.Warning before removing the station.
        obj_explode.transform.localScale = new Vector3(3, 3, 3);
        MissionController.Warning = false;
        Destroy(gameObject);
    }
    public virtual void RocketLauncher (){
        // This is only called once per periodic tick while the player is in range, so the
        // threshold of 200 means about 3200 frames between launches. The timer resets only after a
        // rocket is fired, so the station retries every tick until a bomber is within 1000.
        rocket_timer = rocket_timer + 1;
        if (rocket_timer > 200) {
            RocketTarget = GetClosestObject("bomber");
            if (RocketTarget != null) {
                if (Vector3.Distance(RocketTarget.transform.position, transform.position) < 1000) {
                    GameObject newmissile = Instantiate(Rocket_Object, transform.position, transform.rotation) as GameObject;
                    newmissile.SetActive(true);
                    newmissile.GetComponent<Rocket>().MissleTarget = RocketTarget;
                    newmissile.GetComponent<Rocket>().PlayerRocket = false;
                    // Keeps the new missile from colliding with the station it spawns inside.
                    Physics.IgnoreCollision(newmissile.GetComponent<Collider>(), GetComponent<Collider>());
                    rocket_timer = 0;
                }
            }
        }
    }
    public virtual void KillRockets (){
            // The ray appears on its first frame and is hidden after 20 frames.
            if (RayEndabled) {
                RayEndabled_timer = RayEndabled_timer + 1;
                if (RayEndabled_timer == 1) {
                    kill_rockets_ray.SetActive(true);
                }
                if (RayEndabled_timer > 20) {
                    RayEndabled_timer = 0;
                    RayEndabled = false;
                    kill_rockets_ray.SetActive(false);
                }
            }

            if (kill_rockets_enabled) {
                kill_rockets_timer = kill_rockets_timer + 1;
                // The interval shrinks with tech level: at FunctionMap 3 a check happens every 111
                // frames. The timer resets whether or not a missile is found, and the ray turns
                // toward the nearest missile even when it is out of range. A missile is only
                // destroyed within 800 units.
                if (kill_rockets_timer > 200 - (FunctionMap * 30)) {
                    kill_rockets_timer = 0;
                    nearest_rocket = GetClosestObject("enemymissile");
                    if (nearest_rocket != null) {
                        kill_rockets_ray.transform.LookAt(nearest_rocket.transform.position);
                        if (Vector3.Distance(nearest_rocket.transform.position, transform.position) < 800) {
                            RayEndabled = true;
                            audio.PlayOneShot(fireAudio, 0.8F);
                            Destroy(nearest_rocket);
                            kill_rockets_timer = 0;
                            RayEndabled_timer = 0;
                        }
                    }
                }
            }
    }
    /// <summary>
    /// Scans every object with the tag and returns null when there are none. Because the comparison
    /// uses &lt;=, ties go to the later object in the array.
    /// </summary>
    public virtual GameObject GetClosestObject (string tag){

        GameObject nearest = null;
        GameObject[] tagged = GameObject.FindGameObjectsWithTag(tag);

        foreach (GameObject candidate in tagged) {
            if (!nearest) {
                nearest = candidate;
            }
            if (Vector3.Distance (transform.position, candidate.transform.position) <= Vector3.Distance (transform.position, nearest.transform.position)) {
                nearest = candidate;
            }
         }
        return nearest;
    }
}
