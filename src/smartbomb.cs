/*
 * Steers a projectile at BombTarget and, once within 10 units, deals random damage to the target's
 * heavyship or bomber health, reports it through MissionController.InfoMessage and spawns an
 * explosion. Start moves the bomb onto PlayerShip, so that reference must be set before the object
 * becomes active. The bomb is also destroyed when its target is gone, after 3500 frames, or when
 * it falls below a height of -2.732.
 */
using UnityEngine;

[System.Serializable]
public class smartbomb : MonoBehaviour
{
    public GameObject BombTarget;
    public int timer;
    public GameObject ExplodeObject;
    public GameObject PlayerShip;
    public float bomb_speed;
    public int Damage;
    public int MAxExplodeSize = 30;
    public float SeppedTR;
    public float ExplodeSize;
    public float targetDistance;

    public virtual void Start (){
        transform.position = PlayerShip.transform.position;
        ExplodeSize = 1;
    }
    public virtual void Update (){
        if (BombTarget != null) {
            targetDistance = Vector3.Distance(BombTarget.transform.position, transform.position);
        } else {
            Destroy(gameObject);
        }
        // Moves a fixed 9 units per frame along the local forward axis, so the step is per frame
        // rather than per second; the LookAt below then aims the next step.
        transform.Translate(Vector3.forward * 9);
        if (BombTarget != null) {
            transform.LookAt(BombTarget.transform.position);
        } else {
            targetDistance = 1;
        }
        timer = timer + 1;

        if (BombTarget != null) {
            if (targetDistance < 10) {
                // With SmartBombMaxDamage 100, Random.Range(50f, 100f) returns a float that the
                // cast truncates, so damage runs from 50 to 100.
                Damage = (int)Random.Range(MissionController.SmartBombMaxDamage * 0.5f, MissionController.SmartBombMaxDamage);
                if (BombTarget != null) {
                    // Only targets tagged ship or bomber lose health; a target with any other tag
                    // still triggers the explosion, but takes no damage.
                    if (BombTarget.gameObject.tag == "ship") {
                        BombTarget.GetComponent<heavyship>().health -= Damage;
                        MissionController.InfoMessage = "| SMARTBOMB DAMAGE " + Damage + " |\n [ ENEMY HEALTH " + BombTarget.GetComponent<heavyship>().health + " ]";
                    }
                    if (BombTarget.gameObject.tag == "bomber") {
                        BombTarget.GetComponent<bomber>().health -= Damage;
                        MissionController.InfoMessage = "| SMARTBOMB DAMAGE " + Damage + " |\n [ ENEMY HEALTH " + BombTarget.GetComponent<bomber>().health + " ]";
                    }
                }
                Expolsion();
            }
        } else {
            Destroy(gameObject);
        }
        // timer counts frames, so the bomb lives at most 3500 frames.
        if (timer > 3500) {
            Destroy(gameObject);
        }
        if (transform.position.y < -2.732f) {
            Destroy(gameObject);
        }
    }
    public virtual void Expolsion (){
        GameObject obj_explode = Instantiate(ExplodeObject, transform.position, Quaternion.identity) as GameObject;
        obj_explode.SetActive(true);
        obj_explode.transform.localScale = new Vector3(10, 10, 10);
        Destroy(gameObject);
    }
}
