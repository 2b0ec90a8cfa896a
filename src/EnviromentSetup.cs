/*
 * Reads two saved integers in Awake, a graphics quality level and a level style, and turns them
 * into scene settings. The quality level picks a factor, vrmtp, that scales how many components
 * and structures Generator is told to place. The style number, from 1 to 10, picks one block that
 * sets fog, skybox, shared material textures and tiling, which scene objects are visible, and the
 * Generator static values. The chosen style and layout also go into static fields, which can be
 * read without a reference to this component.
 */
using UnityEngine;

[System.Serializable]
public class EnviromentSetup : MonoBehaviour
{
	[System.NonSerialized()]
	public static int AreaMultipiler = 1;

	[System.NonSerialized()]
	public static int EnviromentPresent;
	
	[System.NonSerialized()]
	public static int Level;

	[System.NonSerialized()]
	public static int Difficulty;

	[System.NonSerialized()]
	public static bool LoadingGame;

	/// <summary>
	/// Tat is shown in styles 1 to 5 and 7, and hidden in styles 6, 8, 9 and 10.
	/// </summary>
	public GameObject Tat;
	/// <summary>
	/// These are shared material assets, so changing their texture and tiling affects every
	/// renderer that uses them.
	/// </summary>
	public Material MountainMaterial;
	public Material MountainMaterial2;
	public Material MountainMaterial3;

	public Material FloorMaterial;
	/// <summary>
	/// Read at indices 0, 1, 4, 5 and 6, so it needs at least seven entries when style 6 is chosen.
	/// </summary>
	public Material[] Skybox_Container;

	/// <summary>
	/// Read at indices 4, 5, 6 and 10, so styles 8 to 10 need at least eleven entries.
	/// </summary>
	public Color[] FogColor_Container;
		
	public Color Desert_FogColor;
	public Material Desert_SkyBox;
	public Texture Desert_MountainTexture;
	public Texture Desert_Floor_Texture;
		
	public Color Snowfield_FogColor;
	public Material Snowfield_SkyBox;
	public Texture Snowfield_MountainTexture;
	public Texture Snowfield_Floor_Texture;

	public Color Green_FogColor;
	public Material Green_SkyBox;
	public Texture Green_MountainTexture;
	public Texture Green_Floor_Texture;

	public Color Space_FogColor;
	public Material Space_SkyBox;

	[System.NonSerialized()]
	public static bool BigTatisinCenter;

	/// <summary>
	/// Every branch null-checks Water before using it, while Tat, Floor and
	/// StaticHoriziontMountains are used directly and must be assigned.
	/// </summary>
	public GameObject Water;
	public GameObject Floor;

	/// <summary>
	/// Quality factor applied to the counts. It is public, so for a saved quality value other than
	/// 0, 1 or 3 it keeps whatever value it already held.
	/// </summary>
	public float vrmtp;
	
	public GameObject StaticHoriziontMountains;
	
	/// <summary>
	/// Awake runs once when the object loads and before any Start in the scene, so Generator's
	/// static values and RenderSettings are already in place when later setup code runs.
	/// </summary>
	public void Awake ()
	{
		// GetInt returns 0 when the key has never been saved, which gives full counts with vrmtp
		// at 1.
		var graphicQuality = PlayerPrefs.GetInt("GraphicQualitySetting");
		
		if (graphicQuality == 0) vrmtp = 1;
		if (graphicQuality == 1) vrmtp = 0.9f;
		// With quality 3 and style 1, the structure count is Mathf.Round(35 * 0.75 * 1) =
		// Mathf.Round(26.25) = 26.
		if (graphicQuality == 3) vrmtp = 0.75f;
		

		LoadingGame = true;

		// A missing key reads as 0, and any value outside 1 to 10 matches no block, so fog,
		// skybox, materials and Generator values stay as they were.
		EnviromentPresent = PlayerPrefs.GetInt("levelstyle");

		Level = EnviromentPresent;

		print("EnviromentPresent Loaded " + EnviromentPresent);


		// The blocks are separate ifs rather than else-ifs, but because EnviromentPresent does not
		// change inside Awake, at most one of them runs.
		if (EnviromentPresent == 1)
		{
			BigTatisinCenter = false;
			StaticHoriziontMountains.SetActive(false);
			
			RenderSettings.fog = true;
			RenderSettings.fogColor = Desert_FogColor;
			RenderSettings.skybox = Skybox_Container[0];

			FloorMaterial.mainTexture = Desert_Floor_Texture;
			MountainMaterial.mainTexture = Desert_MountainTexture;
			MountainMaterial2.mainTexture = Desert_MountainTexture;
			// Here MountainMaterial3 gets the snowfield mountain texture, unlike the other two
			// mountain materials.
			MountainMaterial3.mainTexture = Snowfield_MountainTexture;

			MountainMaterial.mainTextureScale = new Vector2(1,1);
			MountainMaterial2.mainTextureScale = new Vector2(1,1);
			MountainMaterial3.mainTextureScale = new Vector2(1,1);


			// Each count is the product rounded to the nearest integer; with quality 1,
			// Mathf.Round(120 * 0.9 * 1) gives 108 components.
			Generator.LevelComponentAmount = (int)Mathf.Round(120 * vrmtp * AreaMultipiler);
			Generator.StructureAmount = (int)Mathf.Round(35 * vrmtp * AreaMultipiler);
			Generator.Object_MaxScale = 1f;
			Floor.SetActive(true);
			if(Water!=null)Water.SetActive(false);
			Tat.SetActive(true);
			Generator.YShift = 0;

		}


		if (EnviromentPresent == 2)
		{
			BigTatisinCenter = false;
			StaticHoriziontMountains.SetActive(false);

			RenderSettings.fog = true;
			RenderSettings.fogColor = Snowfield_FogColor;
			RenderSettings.skybox = Skybox_Container[1];

			FloorMaterial.mainTexture = Snowfield_Floor_Texture;
			MountainMaterial.mainTexture =  Snowfield_MountainTexture;
			MountainMaterial2.mainTexture = Snowfield_MountainTexture;
			MountainMaterial3.mainTexture = Snowfield_MountainTexture;

			MountainMaterial.mainTextureScale = new Vector2(1,1);
			MountainMaterial2.mainTextureScale = new Vector2(1,1);
			MountainMaterial3.mainTextureScale = new Vector2(1,1);




			Generator.LevelComponentAmount = (int)Mathf.Round(120 * vrmtp * AreaMultipiler);
			Generator.StructureAmount = (int)Mathf.Round(20 * vrmtp * AreaMultipiler);
			Generator.Object_MaxScale = 1f;
			Tat.SetActive(true);
			Floor.SetActive(true);
			if(Water!=null)Water.SetActive(false);
			Generator.YShift = 0;


		}


		if (EnviromentPresent == 3)
		{
			BigTatisinCenter = false;
			StaticHoriziontMountains.SetActive(false);

			RenderSettings.fog = true;
			RenderSettings.fogColor = Snowfield_FogColor;
			RenderSettings.skybox = Skybox_Container[1];

			FloorMaterial.mainTexture =  Snowfield_Floor_Texture;
			// Style 3 puts the floor texture on all three mountain materials and tiles it 4 by 4,
			// so it repeats four times across each surface in each direction.
			MountainMaterial.mainTexture =  Snowfield_Floor_Texture;
			MountainMaterial2.mainTexture = Snowfield_Floor_Texture;
			MountainMaterial3.mainTexture = Snowfield_Floor_Texture;

			MountainMaterial.mainTextureScale = new Vector2(4,4);
			MountainMaterial2.mainTextureScale = new Vector2(4,4);
			MountainMaterial3.mainTextureScale = new Vector2(4,4);


			Generator.LevelComponentAmount = (int)Mathf.Round(55 * vrmtp * AreaMultipiler);
			Generator.StructureAmount = (int)Mathf.Round(8 * vrmtp * AreaMultipiler);
			Generator.Object_MaxScale = 2f;

			Tat.SetActive(true);
			Floor.SetActive(true);
			// Style 3 is the only style that turns Water on.
			if(Water!=null)Water.SetActive(true);
			Generator.YShift = 0;


		}

		if (EnviromentPresent == 4)
		{
			BigTatisinCenter = false;
			// Style 4 is the only style that shows StaticHoriziontMountains.
			StaticHoriziontMountains.SetActive(true);

			RenderSettings.fog = true;
			RenderSettings.fogColor = FogColor_Container[4];
			RenderSettings.skybox = Skybox_Container[0];
		
			FloorMaterial.mainTexture = Green_Floor_Texture;
			MountainMaterial.mainTexture = Green_MountainTexture;
			MountainMaterial2.mainTexture = Green_MountainTexture;
			MountainMaterial3.mainTexture = Green_MountainTexture;

			MountainMaterial.mainTextureScale = new Vector2(4,4);
			// MountainMaterial2 keeps 1 by 1 tiling while the other two mountain materials use 4
			// by 4.
			MountainMaterial2.mainTextureScale = new Vector2(1,1);
			MountainMaterial3.mainTextureScale = new Vector2(4,4);
			
			
			Generator.YShift = 0;
			Generator.LevelComponentAmount = (int)Mathf.Round(150 * vrmtp * AreaMultipiler);
			Generator.StructureAmount = (int)Mathf.Round(45 * vrmtp * AreaMultipiler);
			Generator.Object_MaxScale = 1.5f;
			Tat.SetActive(true);
			Floor.SetActive(true);
			if(Water!=null)Water.SetActive(false);

		}

		
		if (EnviromentPresent == 5)
		{
			BigTatisinCenter = false;

			RenderSettings.fog = true;
			
			StaticHoriziontMountains.SetActive(false);
			
			RenderSettings.fogColor = FogColor_Container[5];
			RenderSettings.skybox = Skybox_Container[0];
		
			FloorMaterial.mainTexture = Green_Floor_Texture;
			MountainMaterial.mainTexture = Green_MountainTexture;
			MountainMaterial2.mainTexture = Green_MountainTexture;
			MountainMaterial3.mainTexture = Green_MountainTexture;

			MountainMaterial.mainTextureScale = new Vector2(1,1);
			MountainMaterial2.mainTextureScale = new Vector2(1,1);
			MountainMaterial3.mainTextureScale = new Vector2(1,1);
			
			Generator.LevelComponentAmount = (int)Mathf.Round(40 * vrmtp * AreaMultipiler);
			// Style 5 asks for far more structures than components: 200 against 40 before scaling.
			Generator.StructureAmount = (int)Mathf.Round(200 * vrmtp * AreaMultipiler);
			Generator.Object_MaxScale = 2f;
			
			Generator.YShift = 0;
			Tat.SetActive(true);
			Floor.SetActive(true);
			if(Water!=null)Water.SetActive(false);
		}


		if (EnviromentPresent == 6)
		{
			BigTatisinCenter = true;
			StaticHoriziontMountains.SetActive(false);

			// Fog is turned off, so the fog colour set next has no visible effect unless fog is
			// enabled again.
			RenderSettings.fog = false;
			RenderSettings.fogColor = FogColor_Container[6];
			RenderSettings.skybox = Skybox_Container[6];
		
			FloorMaterial.mainTexture = Green_Floor_Texture;
			MountainMaterial.mainTexture = Green_MountainTexture;
			MountainMaterial2.mainTexture = Green_MountainTexture;
			MountainMaterial3.mainTexture = Green_MountainTexture;

			MountainMaterial.mainTextureScale = new Vector2(8,8);
			MountainMaterial2.mainTextureScale = new Vector2(8,8);
			MountainMaterial3.mainTextureScale = new Vector2(8,8);
			
			Generator.YShift = 0;
			// Both counts are a fixed 0 here, so neither vrmtp nor AreaMultipiler affects them.
			Generator.LevelComponentAmount = 0;
			Generator.StructureAmount = 0;
			Generator.Object_MaxScale = 3.2f;
			Tat.SetActive(false);
			Floor.SetActive(false);
			if(Water!=null)Water.SetActive(false);
			
		}


		
		if (EnviromentPresent == 7)
		{
			BigTatisinCenter = false;

			RenderSettings.fog = true;
			
			StaticHoriziontMountains.SetActive(false);
			
			RenderSettings.fogColor = Snowfield_FogColor;
			RenderSettings.skybox = Skybox_Container[1];
		
			FloorMaterial.mainTexture = Snowfield_Floor_Texture;
			MountainMaterial.mainTexture = Snowfield_MountainTexture;
			MountainMaterial2.mainTexture = Snowfield_MountainTexture;
			MountainMaterial3.mainTexture = Snowfield_MountainTexture;

			MountainMaterial.mainTextureScale = new Vector2(1,1);
			MountainMaterial2.mainTextureScale = new Vector2(1,1);
			MountainMaterial3.mainTextureScale = new Vector2(1,1);
			
			// The component count is a fixed 15, unaffected by quality or AreaMultipiler.
			Generator.LevelComponentAmount = 15;
			Generator.StructureAmount = (int)Mathf.Round(34 * vrmtp * AreaMultipiler);
			Generator.Object_MaxScale = 1f;
			
			Tat.SetActive(true);
			Floor.SetActive(true);
			if(Water!=null)Water.SetActive(false);
			Generator.YShift = 0;
			
			// These assignments run after the ones above, so the values in effect are 15
			// components and an Object_MaxScale of 2.4, not 1.
			Generator.LevelComponentAmount = 15;
			Generator.StructureAmount = (int)Mathf.Round(34 * vrmtp * AreaMultipiler);
			Generator.Object_MaxScale = 2.4f;
			
			Tat.SetActive(true);
			Floor.SetActive(true);
			if(Water!=null)Water.SetActive(false);
		}


		if (EnviromentPresent == 8)
		{
			BigTatisinCenter = true;
			StaticHoriziontMountains.SetActive(false);
			RenderSettings.fogColor = FogColor_Container[10];
			RenderSettings.skybox = Skybox_Container[4];
			RenderSettings.fog = true;
			FloorMaterial.mainTexture = Green_Floor_Texture;
			MountainMaterial.mainTexture = Green_Floor_Texture;
			MountainMaterial2.mainTexture = Green_Floor_Texture;
			MountainMaterial3.mainTexture = Green_Floor_Texture;
			MountainMaterial.mainTextureScale = new Vector2(1,1);
			MountainMaterial2.mainTextureScale = new Vector2(1,1);
			// With 0.1 tiling, MountainMaterial3 shows only a tenth of the texture across its
			// surface in each direction.
			MountainMaterial3.mainTextureScale = new Vector2(0.1f,0.1f);
			Generator.LevelComponentAmount = (int)Mathf.Round(120 * vrmtp * AreaMultipiler);
			Generator.StructureAmount = (int)Mathf.Round(20 * vrmtp * AreaMultipiler);
			Generator.Object_MaxScale = 2.3f;
			// Styles 8, 9 and 10 set YShift to -1000, 3000 and 8000; every other style sets it to
			// 0.
			Generator.YShift = -1000;
			Tat.SetActive(false);
			Floor.SetActive(false);
			if(Water!=null)Water.SetActive(false);

		}


		if (EnviromentPresent == 9)
		{
			BigTatisinCenter = true;
			StaticHoriziontMountains.SetActive(false);
			// Fog is disabled here, unlike style 8, which otherwise uses the same fog colour and
			// skybox.
			RenderSettings.fog = false;
			RenderSettings.fogColor = FogColor_Container[10];
			RenderSettings.skybox = Skybox_Container[4];
			FloorMaterial.mainTexture = Green_Floor_Texture;
			MountainMaterial.mainTexture = Green_Floor_Texture;
			MountainMaterial2.mainTexture = Green_Floor_Texture;
			MountainMaterial3.mainTexture = Green_Floor_Texture;
			MountainMaterial.mainTextureScale = new Vector2(0.1f,0.1f);
			MountainMaterial2.mainTextureScale = new Vector2(0.1f,0.1f);
			MountainMaterial3.mainTextureScale = new Vector2(0.1f,0.1f);
			Generator.LevelComponentAmount = (int)Mathf.Round(190 * vrmtp * AreaMultipiler);
			Generator.StructureAmount = (int)Mathf.Round(50 * vrmtp * AreaMultipiler);
			Generator.Object_MaxScale = 1.5f;
			Generator.YShift = 3000;
			Tat.SetActive(false);
			Floor.SetActive(false);
			if(Water!=null)Water.SetActive(false);
		}


		if (EnviromentPresent == 10)
		{
			// This block never sets RenderSettings.fog, so whatever fog state is already active
			// stays in effect.
			BigTatisinCenter = true;
			StaticHoriziontMountains.SetActive(false);
			RenderSettings.fogColor = FogColor_Container[10];
			RenderSettings.skybox = Skybox_Container[5];
			FloorMaterial.mainTexture = Green_Floor_Texture;
			MountainMaterial.mainTexture = Green_MountainTexture;
			MountainMaterial2.mainTexture = Green_MountainTexture;
			MountainMaterial3.mainTexture = Green_Floor_Texture;
			MountainMaterial.mainTextureScale = new Vector2(1,1);
			MountainMaterial2.mainTextureScale = new Vector2(1,1);
			MountainMaterial3.mainTextureScale = new Vector2(1,1);
			Generator.LevelComponentAmount = (int)Mathf.Round(200 * vrmtp * AreaMultipiler);
			Generator.StructureAmount = (int)Mathf.Round(80 * vrmtp * AreaMultipiler);
			Generator.Object_MaxScale = 3.3f;
			Generator.YShift = 8000;
			Tat.SetActive(false);
			Floor.SetActive(false);
			if(Water!=null)Water.SetActive(false);
		}
	

	
	}


	/// <summary>
	/// Has no body, so all environment setup is done once in Awake.
	/// </summary>
	public void Update ()
	{
	}
}
