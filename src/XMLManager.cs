/*
 * Keeps one persistent object that stores two progress records, each a list of ints, as XML files
 * under the persistent data path. On its first Awake it loads each file that exists, and otherwise
 * writes the current field value to create that file. Save methods clear UpisGotov before writing
 * and set it afterwards, and load methods do the same with CitanjeGotovo, so each pair of methods
 * shares one flag. Other code reaches the le and tp fields through the static ins.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;
using System;

public class XMLManager : MonoBehaviour
{

    /// <summary>
    /// Set by the first instance to wake; later copies destroy themselves.
    /// </summary>
    public static XMLManager ins;
    [HideInInspector]
    public bool UpisGotov;
    [HideInInspector]
    public bool CitanjeGotovo;
    [HideInInspector]
    public GameProgress le;
    [HideInInspector]
    public TeddyProgress tp;

    void Awake()
    {
        //jedinstvena instanca u igri
        if (ins == null)
        {
            ins = this;
        }
        else
        {
            Destroy(gameObject);
            // Returning here keeps the copy from loading or saving over the files.
            return;
        }
        DontDestroyOnLoad(gameObject);
        if (File.Exists(Application.persistentDataPath + "/GameProgress.xml"))
        {
            ins.LoadGameProgress();
        }
        else
        {
            ins.SaveGameProgress();
        }
        if (File.Exists(Application.persistentDataPath + "/TeddyProgress.xml"))
        {
            ins.LoadTeddyProgress();
        }
        else {
            ins.SaveTeddyProgress();
            }
        
    }

    public void SaveGameProgress()
    {
        UpisGotov = false;
        XmlSerializer xmlS = new XmlSerializer(typeof(GameProgress));
        // FileMode.Create truncates an existing file, so each save replaces the whole record.
        FileStream fs = new FileStream(Application.persistentDataPath + "/GameProgress.xml", FileMode.Create);
        xmlS.Serialize(fs, le);
        fs.Close();
        Debug.Log("Uspesno cuvanje progresa");
        UpisGotov = true;
    }
    public void LoadGameProgress()
    {


        CitanjeGotovo = false;
        XmlSerializer xmlS = new XmlSerializer(typeof(GameProgress));
        // FileMode.Open needs the file to exist, which Awake checks before loading.
        FileStream fs = new FileStream(Application.persistentDataPath + "/GameProgress.xml", FileMode.Open);
        le = (GameProgress)xmlS.Deserialize(fs);
        fs.Close();
        Debug.Log("Uspesno loadovanje progresa");
        CitanjeGotovo = true;
    }



    public void SaveTeddyProgress()
    {
        UpisGotov = false;
        XmlSerializer xmlS = new XmlSerializer(typeof(TeddyProgress));
        FileStream fs = new FileStream(Application.persistentDataPath + "/TeddyProgress.xml", FileMode.Create);
        xmlS.Serialize(fs, tp);
        fs.Close();
        Debug.Log("Uspesno cuvanje tedija");
        UpisGotov = true;
    }
    public void LoadTeddyProgress()
    {


        CitanjeGotovo = false;
        XmlSerializer xmlS = new XmlSerializer(typeof(TeddyProgress));
        FileStream fs = new FileStream(Application.persistentDataPath + "/TeddyProgress.xml", FileMode.Open);
        tp = (TeddyProgress)xmlS.Deserialize(fs);
        fs.Close();
        Debug.Log("Uspesno loadovanje tedija");
        CitanjeGotovo = true;
    }
}
[Serializable]
public class GameProgress
{
    public List<int> Passed;
}
[Serializable]
public class TeddyProgress
{
    public List<int> Gathered;
}
