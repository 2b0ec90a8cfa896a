/*
 * Holds static integer values named per stat for three numbered drones (health, health regen,
 * radar, speed, ammo, rocket and energy), plus numbered gun, rocket, laser and blaster tech
 * values. Every field is static, so all instances share one copy. Each copy starts at zero and
 * keeps its value until something assigns it again. Start and Update are empty, so the component
 * itself changes nothing.
 */
using UnityEngine;

[System.Serializable]
public class DroneStats : MonoBehaviour
{
	/// <summary>
	/// Static fields belong to the class rather than an object, so no value set on a prefab or in a
	/// scene reaches them; NonSerialized states the same.
	/// </summary>
	[System.NonSerialized]
	public static int drone_1_health;

	[System.NonSerialized]
	public static int drone_2_health;

	[System.NonSerialized]
	public static int drone_3_health;

	[System.NonSerialized]
	public static int drone_1_health_regen;

	[System.NonSerialized]
	public static int drone_2_health_regen;

	[System.NonSerialized]
	public static int drone_3_health_regen;

	[System.NonSerialized]
	public static int drone_1_radar;

	[System.NonSerialized]
	public static int drone_2_radar;

	[System.NonSerialized]
	public static int drone_3_radar;

	[System.NonSerialized]
	public static int drone_1_speed;

	[System.NonSerialized]
	public static int drone_2_speed;

	[System.NonSerialized]
	public static int drone_3_speed;

	[System.NonSerialized]
	public static int drone_1_ammo;

	[System.NonSerialized]
	public static int drone_2_ammo;

	[System.NonSerialized]
	public static int drone_3_ammo;

	[System.NonSerialized]
	public static int drone_1_rocket;

	[System.NonSerialized]
	public static int drone_2_rocket;

	[System.NonSerialized]
	public static int drone_3_rocket;

	[System.NonSerialized]
	public static int drone_1_energy;

	[System.NonSerialized]
	public static int drone_2_energy;

	[System.NonSerialized]
	public static int drone_3_energy;

	[System.NonSerialized]
	public static int gun_tech_1;

	[System.NonSerialized]
	public static int gun_tech_2;

	[System.NonSerialized]
	public static int gun_tech_3;

	[System.NonSerialized]
	public static int rocket_tech_1;

	[System.NonSerialized]
	public static int rocket_tech_2;

	[System.NonSerialized]
	public static int rocket_tech_3;

	[System.NonSerialized]
	public static int laser_tech_1;

	[System.NonSerialized]
	public static int laser_tech_2;

	[System.NonSerialized]
	public static int blaster_tech_1;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}
}
