/*
 * Scatters level components and structures at random around the origin, then streams instances of
 * them in and out by their distance to the ship. Awake picks one pair of prefab sets from
 * EnviromentSetup.EnviromentPresent and sizes parallel arrays from the static counts, so those
 * counts must be set before Awake runs. It then fills the arrays with random prefab ids, positions
 * and scales. Every array slot i holds one object's id, position, rotation, scale and live clone.
 * Update steps ClonerPhisxOptimized one slot per frame and runs StructureCloner once per 131-frame
 * cycle.
 */
using UnityEngine;

[System.Serializable]
public class Generator : MonoBehaviour {
	
public static int ViewDistance;
public GameObject respawn_point;	
public GameObject[] LevelSet01;		
public GameObject[] StructureSet01;	
public GameObject[] Structure_S1;
public GameObject[] Structure_LevelS1;
public GameObject[] Structure_S2;
public GameObject[] Structure_LevelS2;
public GameObject[] Structure_S3;
public GameObject[] Structure_LevelS3;
public GameObject[] Structure_S4;
public GameObject[] Structure_LevelS4;
public GameObject[] Structure_S5;
public GameObject[] Structure_LevelS5;
public GameObject[] Structure_S6;
public GameObject[] Structure_LevelS6;
public GameObject[] Structure_S7;
public GameObject[] Structure_LevelS7;
public GameObject[] Structure_S8;
public GameObject[] Structure_LevelS8;
public GameObject[] Structure_S9;
public GameObject[] Structure_LevelS9;
public GameObject[] Structure_S10;
public GameObject[] Structure_LevelS10;
public GameObject GenerateCenterIsthis;
public int GlobalEnemyNumber;
public int QualitySettingGlobal;
public bool Enabled;
public static int TotalEnemy;
public int LevelEnemyOutpost;
/// <summary>
/// Sets the length of every Object_* array in Awake, so it has to be assigned before this component
/// wakes.
/// </summary>
public static int LevelComponentAmount;	
public static int StructureAmount; 
public static Vector2 StructureDBMAP; 
public static int CloningDistanceTreshold;
public static int Object_GenerateRange;
public static float Object_MaxScale;
public int Object_TargetDepht_Y;
public GameObject StrategyCamera;
public Material IslandMaterial;
public GameObject ShipBodyPosition;
public GameObject Object_Empty;
public GameObject Drops;
public Vector3 center;
/// <summary>
/// Index into LevelSet01 for each slot; it shares its index with Object_Positions,
/// Object_RotationY, Object_Scale and Object_Clones.
/// </summary>
public int[] Object_ID;			
public Vector3[] Object_Positions;
public int[] Object_RotationY;		
public float[] Object_Scale;		
public GameObject[] Object_Clones;	
/// <summary>
/// Its length comes from LevelEnemyOutpost, not from the component count.
/// </summary>
public static int[] Object_LevelComponentIsAlive;
public int level_density;
public int[] Structure_ID;		
public static Vector3[] Structure_Positions;
public int[] Structure_RotationY;	
public GameObject[] Structure_Clones;	
public static int YShift;
public bool STCheck;

private float Clone_distance;
public bool DestroyClones;
/// <summary>
/// Round-robin slot that ClonerPhisxOptimized handles on each call.
/// </summary>
public int cloneCursor;
/// <summary>
/// Fraction of CloningDistanceTreshold used for structures; quality levels 0, 1 and 3 overwrite it,
/// and any other level keeps the inspector value.
/// </summary>
public float CloningDistanceTreshold_secondary;

public GameObject CurrentCamera;
public GameObject TransformHelper;
public string info;
/// <summary>
/// Frame counter that runs 1..131 and then restarts, gating StructureCloner.
/// </summary>
private int ClonerTimer;
public int GlobalUpdate;
private GameObject PrefabSuborder;
public int enemyAmount;

public int enemyCount;
public GameObject[] OblivionDroneForInstance;	

public void Awake () {
    		
	int graphicQuality=PlayerPrefs.GetInt("GraphicQualitySetting");
	
	// Higher quality settings shrink the structure radius: with threshold 10000, quality 1 shows
	// structures within 7500 and quality 3 within 6000.
	if (graphicQuality==0){CloningDistanceTreshold_secondary=0.9f;}
	if (graphicQuality==1){CloningDistanceTreshold_secondary=0.75f;}
	if (graphicQuality==3){CloningDistanceTreshold_secondary=0.6f;}

	// The range grows 2500 per area step, for example AreaMultipiler 3 gives 10000 + 2*2500 =
	// 15000.
	Object_GenerateRange=10000+(EnviromentSetup.AreaMultipiler-1)*2500;
	// A missing key reads as 0, which falls back to 10000.
	CloningDistanceTreshold = PlayerPrefs.GetInt("CloningDistanceTreshold");	
	if (CloningDistanceTreshold == 0)
	{
	CloningDistanceTreshold = 10000;
	}
	
	print("CloningDistanceTreshold=" + CloningDistanceTreshold);

	// Remains true until ClonerPhisxOptimized has instantiated the last generated slot.
	EnviromentSetup.LoadingGame=true;
	
	if (EnviromentSetup.EnviromentPresent == 1)
	{
	// After the reassignment both sets reference the inspector arrays themselves; an
	// EnviromentPresent value outside 1..10 leaves the inspector values of StructureSet01 and
	// LevelSet01 in place.
	StructureSet01=new GameObject [Structure_S1.Length];	
	StructureSet01=Structure_S1;
	LevelSet01=new GameObject[Structure_LevelS1.Length];
	LevelSet01=Structure_LevelS1;
	}
	
	if (EnviromentSetup.EnviromentPresent == 2)
	{
	StructureSet01=new GameObject [Structure_S2.Length];	
	StructureSet01=Structure_S2;
	LevelSet01=new GameObject[Structure_LevelS2.Length];
	LevelSet01=Structure_LevelS2;
	}
	if (EnviromentSetup.EnviromentPresent == 3)
	{
	StructureSet01=new GameObject [Structure_S3.Length];	
	StructureSet01=Structure_S3;
	LevelSet01=new GameObject[Structure_LevelS3.Length];
	LevelSet01=Structure_LevelS3;
	}
	if (EnviromentSetup.EnviromentPresent == 4)
	{
	StructureSet01=new GameObject [Structure_S4.Length];	
	StructureSet01=Structure_S4;
	LevelSet01=new GameObject[Structure_LevelS4.Length];
	LevelSet01=Structure_LevelS4;
	}
	if (EnviromentSetup.EnviromentPresent == 5)
	{
	StructureSet01=new GameObject [Structure_S5.Length];	
	StructureSet01=Structure_S5;
	LevelSet01=new GameObject[Structure_LevelS5.Length];
	LevelSet01=Structure_LevelS5;
	}
	if (EnviromentSetup.EnviromentPresent == 6)
	{
	StructureSet01=new GameObject [Structure_S6.Length];	
	StructureSet01=Structure_S6;
	LevelSet01=new GameObject[Structure_LevelS6.Length];
	LevelSet01=Structure_LevelS6;
	}
	if (EnviromentSetup.EnviromentPresent == 7)
	{
	StructureSet01=new GameObject [Structure_S7.Length];	
	StructureSet01=Structure_S7;
	LevelSet01=new GameObject[Structure_LevelS7.Length];
	LevelSet01=Structure_LevelS7;
	}
	if (EnviromentSetup.EnviromentPresent == 8)
	{
	StructureSet01=new GameObject [Structure_S8.Length];	
	StructureSet01=Structure_S8;
	LevelSet01=new GameObject[Structure_LevelS8.Length];
	LevelSet01=Structure_LevelS8;
	}
	if (EnviromentSetup.EnviromentPresent == 9)
	{
	StructureSet01=new GameObject [Structure_S9.Length];	
	StructureSet01=Structure_S9;
	LevelSet01=new GameObject[Structure_LevelS9.Length];
	LevelSet01=Structure_LevelS9;
	}
	if (EnviromentSetup.EnviromentPresent == 10)
	{
	StructureSet01=new GameObject [Structure_S10.Length];	
	StructureSet01=Structure_S10;
	LevelSet01=new GameObject[Structure_LevelS10.Length];
	LevelSet01=Structure_LevelS10;
	}
	
	PrefabSuborder=GameObject.Find("_PrefabsToInstance");
	
	center=new Vector3(0,0,0);
	
	// All slot arrays are sized here from the static counts, so the generators below write into
	// fresh arrays.
	Object_ID=new int[LevelComponentAmount];
	Object_Positions=new Vector3[LevelComponentAmount];
	Object_RotationY=new int[LevelComponentAmount];
	Object_Scale=new float[LevelComponentAmount];
	Object_Clones=new GameObject[LevelComponentAmount];		
	Object_LevelComponentIsAlive=new int[LevelEnemyOutpost];
	
	Structure_ID=new int[StructureAmount];
	Structure_Positions=new Vector3[StructureAmount];
	Structure_RotationY=new int[StructureAmount];
	Structure_Clones=new GameObject[StructureAmount];
	
	// Both generators read respawn_point, so it must be assigned in the inspector.
	LevelInitializing_DatabaseGenerator();
    LevelInitializing_StructureGenerator();
	
  
}
/// <summary>
/// Drones are counted once here; TotalEnemy is not updated by later spawns.
/// </summary>
public void Start () {
	
	enemyAmount=0;
	GameObject[] objectsWithTag = GameObject.FindGameObjectsWithTag("drone");
		enemyAmount=objectsWithTag.Length;
		TotalEnemy=enemyAmount;
}

/// <summary>
/// Returns false as soon as any generated slot lies closer than distance to newpos. For example,
/// with distance 500 and a slot 300 away, the result is false. The last array slot is not checked,
/// matching the range the generators fill.
/// </summary>
public bool CheckLevelComponentDistance(int distance,Vector3 newpos){

	bool retvalue;
	retvalue=true;

		for(int i=0;i<=Object_Positions.Length-2;i++){
			if(Vector3.Distance(Object_Positions[i],newpos)<distance){
				retvalue=false;
				break;}
				}
				
	return retvalue;
}
/// <summary>
/// Uses the same test as CheckLevelComponentDistance.
/// </summary>
public bool CheckLevelComponentDistanceResupply(int distance,Vector3 newpos){

	bool retvalue;
	retvalue=true;

		for(int i=0;i<=Object_Positions.Length-2;i++){
			if(Vector3.Distance(Object_Positions[i],newpos)<distance){
				retvalue=false;
				break;}
				}
				
	return retvalue;
}

public void LevelInitializing_DatabaseGenerator(){
	
	// Fills slots 0..LevelComponentAmount-2; the final slot keeps its default values (id 0, zero
	// position, scale 0).
	for (int i=0;i<=LevelComponentAmount-2;i++){ // do not move
	
	int T;
	
	    // Integer Random.Range excludes its max, so T falls within 0..LevelSet01.Length-1.
	    T=Random.Range(0,LevelSet01.Length);
	    Vector3 pos;
    	// Gives a horizontal offset within ±Object_GenerateRange around the origin and a height
    	// within YShift of Object_TargetDepht_Y; the z offset is added to center.y.
    	pos= new Vector3(center.x + Random.Range(Object_GenerateRange,-Object_GenerateRange),Object_TargetDepht_Y + Random.Range(-YShift,YShift), center.y + Random.Range(Object_GenerateRange,-Object_GenerateRange));  
				//Global density random position placement
 	
	if (Mathf.Abs(Vector3.Distance(pos,respawn_point.transform.position))<480){
    	
    	// A point within 480 of the respawn point is rolled again once, with its height between 0
    	// and YShift; the new point is not checked against the respawn point.
    	pos= new Vector3(center.x + Random.Range(Object_GenerateRange,-Object_GenerateRange),Random.Range(0,YShift), center.y + Random.Range(Object_GenerateRange,-Object_GenerateRange));  
    	}
		
 			float Loc_dencity;
    		// Without a max scale every object gets scale 5; otherwise the scale falls between 60%
    		// and 100% of the max, for example 6..10 for a max of 10.
    		if (Object_MaxScale<=0){Loc_dencity=5;}
    		else {
    		Loc_dencity=Random.Range(Object_MaxScale*0.6f,Object_MaxScale);}
    		
    		Object_ID[i]=T;
			Object_Positions[i]=pos;
			Object_RotationY[i]=0;
			Object_Scale[i]=Loc_dencity;
			Object_Clones[i]=null;
			
	}
}


public void LevelInitializing_StructureGenerator(){
	
	// Structures sit at height 0 inside a ±12000 square, independent of Object_GenerateRange.
	int one_side_limit=12000;
	for (int i=0;i<=StructureAmount-2;i++){ 
	
	int T;
	    T=Random.Range(0,StructureSet01.Length);
	    Vector3 pos;
    	pos= new Vector3(Random.Range(one_side_limit,-one_side_limit),0, Random.Range(one_side_limit,-one_side_limit));  
				//Global density random position placement
    	
		if (Mathf.Abs(Vector3.Distance(pos,respawn_point.transform.position))<280){
    	
    	// A structure within 280 of the respawn point is placed again within
    	// ±Object_GenerateRange, with no second distance check.
    	pos= new Vector3(center.x + Random.Range(Object_GenerateRange,-Object_GenerateRange),0, center.y + Random.Range(Object_GenerateRange,-Object_GenerateRange));  
    	}
 	
    		Structure_ID[i]=T;
			Structure_Positions[i]=pos;
			// Rotation is stored as 0, so StructureCloner spawns every structure with a y angle of
			// 0.
			Structure_RotationY[i]=0;
			Random.Range(0,360);
			Structure_Clones[i]=null;
			
	}
}


/// <summary>
/// Full pass over all generated slots. Inside CloningDistanceTreshold a slot is instantiated once,
/// with y angle 0 and uniform scale, or reactivated if a clone exists. Outside the threshold it is
/// deactivated, and also destroyed and cleared when DestroyClones is set, so it will be rebuilt on
/// its next approach.
/// </summary>
public void Cloner(){
	for(int i=0;i<=Object_Positions.Length-2;i++){
		
	Clone_distance=Vector3.Distance(ShipBodyPosition.transform.position,Object_Positions[i]);
	
		if (Clone_distance<CloningDistanceTreshold){ // instantiating near game object
		
			if (Object_Clones[i]==null){
		
				Object_Clones[i]=(GameObject)Instantiate(LevelSet01[Object_ID[i]],Object_Positions[i],Quaternion.identity);
				Vector3 eulerAngles=Object_Clones[i].transform.eulerAngles;
				eulerAngles.y=0;
				Object_Clones[i].transform.eulerAngles=eulerAngles;
				Object_Clones[i].transform.localScale=new Vector3(Object_Scale[i],Object_Scale[i],Object_Scale[i]);
			
			// The legacy renderer shortcut needs a Renderer on the prefab's root object.
			Object_Clones[i].renderer.enabled=true;	
			Object_Clones[i].gameObject.SetActive(true);
				
				}else {
				if (Object_Clones[i].gameObject.active==false){
				
				Object_Clones[i].gameObject.SetActive(true);
				
				}
				}
			
	
		}else if (Object_Clones[i]!=null) { // destroying far game object
		
		Object_Clones[i].gameObject.SetActive(false);
		
		if (DestroyClones){
		Destroy(Object_Clones[i].gameObject);
		Object_Clones[i]=null;
		}
		
		
	}
			
	}	
}
 



/// <summary>
/// Handles one slot per call. With 600 slots at 60 frames per second, each slot is refreshed about
/// every 10 seconds.
/// </summary>
public void ClonerPhisxOptimized(){
	
	cloneCursor+=1;
	
	// Wraps back to 0 after the last index, so the cursor cycles through the whole array.
	if (cloneCursor>Object_Positions.Length-1){cloneCursor=0;}
	
	// During loading each empty slot is instantiated hidden with a random y angle; distance checks
	// below then decide visibility.
	if (EnviromentSetup.LoadingGame==true){
			
			if(Object_Clones[cloneCursor]==null){
			
				Object_Clones[cloneCursor]=(GameObject)Instantiate(LevelSet01[Object_ID[cloneCursor]],Object_Positions[cloneCursor],Quaternion.identity);
				int Angle_y=Random.Range(0,360);
				Vector3 eulerAngles=Object_Clones[cloneCursor].transform.eulerAngles;
				
				eulerAngles.y=Angle_y;
				Object_Clones[cloneCursor].transform.eulerAngles=eulerAngles;
				Object_Clones[cloneCursor].transform.localScale=new Vector3(Object_Scale[cloneCursor],Object_Scale[cloneCursor],Object_Scale[cloneCursor]);
				
			Object_Clones[cloneCursor].renderer.enabled=false;
			Object_Clones[cloneCursor].gameObject.SetActive(true);	
				
				// Loading ends at Length-2, the last slot the database generator filled.
				if (cloneCursor==Object_Positions.Length-2){EnviromentSetup.LoadingGame=false;}
				
			}	
					
	}
	
	
	
	Clone_distance=Vector3.Distance(ShipBodyPosition.transform.position,Object_Positions[cloneCursor]);
	
	
	
		// PHYSICS CLONING MODULE 	
		
	if (Clone_distance<CloningDistanceTreshold/3){	
	
	if (Object_Clones[cloneCursor]!=null){Object_Clones[cloneCursor].collider.enabled=true;}
	
	}else {
	
	if (Object_Clones[cloneCursor]!=null){Object_Clones[cloneCursor].collider.enabled=false;}
	
	}
	
		
		// NON PHYSICS CLONING MODULE
		
	if (Clone_distance<CloningDistanceTreshold){	
	
	if (Object_Clones[cloneCursor]!=null){Object_Clones[cloneCursor].renderer.enabled=true;
	
	}
	
	}else {
	
	if (Object_Clones[cloneCursor]!=null){
	
	Object_Clones[cloneCursor].renderer.enabled=false;
		}
	}



}

/// <summary>
/// Runs like Cloner but for structures, using the scaled radius and the stored rotation. Slot 0 is
/// excluded by the i!=0 test, so it never gets a clone.
/// </summary>
public void StructureCloner(){
	for(int i=0;i<=Structure_Positions.Length-2;i++){
		
	Clone_distance=Vector3.Distance(ShipBodyPosition.transform.position,Structure_Positions[i]);
	
		// With threshold 10000 and factor 0.6, structures appear within 6000.
		if (Clone_distance<CloningDistanceTreshold*CloningDistanceTreshold_secondary && i!=Structure_Positions.Length && i!=0){ // instantiating near game object
		
			if (Structure_Clones[i]==null){
		
				Structure_Clones[i]=(GameObject)Instantiate(StructureSet01[Structure_ID[i]],Structure_Positions[i],Quaternion.identity);
				
				Vector3 eulerAngles=Structure_Clones[i].transform.eulerAngles;
				eulerAngles.y=Structure_RotationY[i];
				Structure_Clones[i].transform.eulerAngles=eulerAngles;
			
			Structure_Clones[i].gameObject.SetActive(true);
				
				}else {
				if (Structure_Clones[i].gameObject.active==false){
				
				Structure_Clones[i].gameObject.SetActive(true);
				
				}
				}
			
	
		}else if (Structure_Clones[i]!=null) { // destroying far game object
		
		Structure_Clones[i].gameObject.SetActive(false);
		
		if (DestroyClones){
		Destroy(Structure_Clones[i].gameObject);
		Structure_Clones[i]=null;
		}
		
		
	}
			
	}	
}
 


/// <summary>
/// Moves the helper to the camera and aims it at each clone. It then compares that direction with
/// the camera's rotation through Quaternion.Angle. Clones under 90 degrees are rendered. While the
/// strategy camera is main, all clones are deactivated instead, and only Cloner's reactivation
/// branch turns them back on.
/// </summary>
public void CullingModule (){

	CurrentCamera=Camera.main.gameObject;
	TransformHelper.transform.position=CurrentCamera.transform.position;
	for (int i=0;i<=Object_Positions.Length-2;i++){	
	
	if (Object_Clones[i]!=null){
		
		TransformHelper.transform.LookAt(Object_Clones[i].transform.position);
		
		float Angle=Quaternion.Angle(TransformHelper.transform.rotation,CurrentCamera.transform.rotation);
		
		// Keeps only the last computed angle.
		info=Angle.ToString();						
	
		if (Camera.main.gameObject==StrategyCamera)
		{
		Object_Clones[i].SetActive(false);
		
		}else
		{
		
		if (Angle<90){
		Object_Clones[i].renderer.enabled=true;
		}else {
		Object_Clones[i].renderer.enabled=false;
		}
		}
		
		}
		}
}

public void Update () {

	// With no components there is nothing to stream, so loading is marked finished at once.
	if (LevelComponentAmount>0){
	ClonerPhisxOptimized() ;	
	}else{
	EnviromentSetup.LoadingGame=false;	
	}

	ClonerTimer+=1;
	
	// Fires once per cycle: the timer counts 1..131, so StructureCloner runs every 131 frames.
	if (ClonerTimer==120 && StructureAmount !=0){
	StructureCloner();
	}
	
	if (ClonerTimer>130){
	ClonerTimer=0;
	}
}

/// <summary>
/// Spawns amount drones from randomly chosen prefabs. Each gets a horizontal position within ±8000
/// of the origin and a height from -20 to -6, since the int max is excluded.
/// </summary>
public void DroneCloner(int amount){

			int distance=8000;
			Vector2 center=new Vector2(0,0); // Global adjust for composition. Must be 0 for release
		
			for (int i=0;i<amount;i++){
    	
    			Vector3 pos;
    				pos= new Vector3(center.x + Random.Range(distance,-distance),Random.Range(-20, -5), center.y + Random.Range(distance,-distance));  //Global density random position placement
				   	GameObject myEnemySpawn=(GameObject)Instantiate(OblivionDroneForInstance[Random.Range(0,OblivionDroneForInstance.Length)],pos,Quaternion.identity);
				   	myEnemySpawn.SetActive(true);
				   	}
}
}
