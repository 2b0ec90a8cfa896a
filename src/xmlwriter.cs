/*
 * After EnviromentSetup finishes loading, writes the state of the scene once to
 * save_<EnviromentPresent>.xml in Application.dataPath, replacing any existing file. Each object
 * whose name contains (Clone) becomes one comma-separated line holding its name, position and
 * Euler angles. Executed makes sure the write happens only once.
 */
using UnityEngine;
using System.IO;

[System.Serializable]
public class xmlwriter : MonoBehaviour
{
    public GameObject[] Database_GameObjects;
    public GameObject[] AllGameObjectInScene;
    public bool Executed;
    private int CloneCount;

    public virtual void Start ()
    {
        Executed = false;
    }

    public virtual void Update (){
        if (!EnviromentSetup.LoadingGame) {
            if (!Executed) {
                readSceneConistence();
                Executed = true;
            }
        }
    }

    public virtual void readSceneConistence (){
        StreamWriter writer = new StreamWriter(Application.dataPath + "/save_" + EnviromentSetup.EnviromentPresent + ".xml",false); //true = append / false = new
        GameObject[] all;
        all = FindObjectsOfType(typeof(GameObject)) as GameObject[];
        for (var i = 0; i < all.Length; i++) {
            string objectName = all[i].name;
            if (objectName.Contains("(Clone)")) {
                CloneCount = CloneCount + 1;
                // Drops the last 7 characters, the length of (Clone), so Rock(Clone) becomes Rock.
                // This assumes the suffix ends the name.
                string realname = objectName.Substring(0,objectName.Length - 7);
                writer.Write(System.FormattableString.Invariant($"{realname},{all[i].transform.position.x},{all[i].transform.position.y},{all[i].transform.position.z},{all[i].transform.eulerAngles.x},{all[i].transform.eulerAngles.y},{all[i].transform.eulerAngles.z}\n"));
            }
        }
        print("Clonenes item:"+CloneCount+" Write To:"+Application.dataPath+"/save_"+EnviromentSetup.EnviromentPresent+".xml");
        writer.Close();       //CLOSE THE FILE
    }
}
