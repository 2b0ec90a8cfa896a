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
    private int CloneCound;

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
        StreamWriter sr = new StreamWriter(Application.dataPath + "/save_" + EnviromentSetup.EnviromentPresent + ".xml",false); //true = append / false = new
        GameObject[] all;
        all = FindObjectsOfType(typeof(GameObject)) as GameObject[];
        for (var i = 0; i < all.Length; i++) {
            string aux_str = all[i].name;
            if (aux_str.Contains("(Clone)")) {
                CloneCound = CloneCound + 1;
                // Drops the last 7 characters, the length of (Clone), so Rock(Clone) becomes Rock.
                // This assumes the suffix ends the name.
                string realname = aux_str.Substring(0,aux_str.Length - 7);
                sr.Write(System.FormattableString.Invariant($"{realname},{all[i].transform.position.x},{all[i].transform.position.y},{all[i].transform.position.z},{all[i].transform.eulerAngles.x},{all[i].transform.eulerAngles.y},{all[i].transform.eulerAngles.z}\n"));
            }
        }
        print("Clonenes item:"+CloneCound+" Write To:"+Application.dataPath+"/save_"+EnviromentSetup.EnviromentPresent+".xml");
        sr.Close();       //CLOSE THE FILE
    }
}
