/*
 * Keeps an achievement table of string keys and string values in a static dictionary and saves it
 * to achievements.sav under Application.persistentDataPath, one "key;value" line per entry. Start
 * calls LoadAchi, which reads that file, or on first run writes a default table to it. SaveAchi,
 * ResetAchi and SetAchi rewrite the whole file. GetAchi parses the file into a separate
 * dictionary. Awake builds a table of start times keyed by minigame name, and GetTime turns a
 * number of seconds into an hh:mm:ss string.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class AchievementsLoad : MonoBehaviour
{
    /// <summary>
    /// Every static method rebuilds this path before it touches the file, so none of them depends
    /// on LoadAchi having set it.
    /// </summary>
    public static string ACFileName;

    /// <summary>
    /// Values are strings such as "false" or "0". The field stays null until LoadAchi runs, and
    /// SaveAchi, ResetAchi and SetAchi all use it without checking.
    /// </summary>
    public static Dictionary<string, string> myachievements;

    public static float saveTime = 0;

    /// <summary>
    /// Awake rebuilds this table, so every entry holds the time this component woke. Add throws on
    /// a repeated key, so each name must stay distinct.
    /// </summary>
    public static Dictionary<string, System.DateTime> allgamestart;

    private void Awake()
    {
        allgamestart = new Dictionary<string, System.DateTime>();
        allgamestart.Add("HomeWork",System.DateTime.Now);
        allgamestart.Add("LXGame", System.DateTime.Now);
        allgamestart.Add("LockTresure", System.DateTime.Now);
        allgamestart.Add("PandaGame", System.DateTime.Now);
        allgamestart.Add("Pintu", System.DateTime.Now);
        allgamestart.Add("NinjiaGame", System.DateTime.Now);
        allgamestart.Add("ProgramGame", System.DateTime.Now);
        allgamestart.Add("sushedamensuo", System.DateTime.Now);
        allgamestart.Add("LockBook", System.DateTime.Now);
        allgamestart.Add("ShuduGame", System.DateTime.Now);
        allgamestart.Add("PhoneLock", System.DateTime.Now);
        allgamestart.Add("Computer", System.DateTime.Now);
        allgamestart.Add("BinaryLock", System.DateTime.Now);
        allgamestart.Add("GuitarGame", System.DateTime.Now);
        allgamestart.Add("Scene1Game", System.DateTime.Now);
        allgamestart.Add("Scene2Game", System.DateTime.Now);
    }
    void Start()
    {
        LoadAchi();
    }

    public static void LoadAchi()
    {
        ACFileName = string.Format("{0}/achievements.sav",
   Application.persistentDataPath);

        string everything = "";
        // On first run the defaults are written to disk at once, so the file exists for later
        // GetAchi calls. The method then returns without reading the file back.
        if (!File.Exists(ACFileName))
        {
            myachievements = new Dictionary<string, string>();
            myachievements.Add("bedroom", "false");
            myachievements.Add("childhood", "false");
            myachievements.Add("chuji", "false");
            myachievements.Add("gaoji", "false");
            myachievements.Add("homework", "false");
            myachievements.Add("chtime", "0");
            myachievements.Add("untime", "0");
            myachievements.Add("university", "false");
            myachievements.Add("wajue", "false");
            myachievements.Add("zhiwang", "false");
            myachievements.Add("versatile", "false");
            myachievements.Add("programer", "false");
            myachievements.Add("dredger", "false");
            myachievements.Add("njmaxtime", "0");

            foreach (string name in myachievements.Keys)
            {
                everything += name + ";" + myachievements[name] + "\n";
            }

            StreamWriter sw = File.CreateText(ACFileName);
            sw.Write(everything);
            sw.Close();
            return;
        }
        StreamReader reader = File.OpenText(ACFileName);
        var fileContents = reader.ReadToEnd();
        reader.Close();
        string[] pieces = fileContents.Split('\n');
        if (pieces.Length != 0)
        {
            myachievements = new Dictionary<string, string>();
            for (int i = 0; i < pieces.Length; i++)
            {
                // A trailing newline after the last entry leaves an empty final piece, and this
                // length check skips it.
                if (pieces[i].Length > 0)
                {
                    string[] pairs = pieces[i].Split(';');
                    // Each line splits on ';' into a key and a value. If a key appears twice in
                    // the file, Add throws.
                    myachievements.Add(pairs[0], pairs[1]);
                }
            }
        }
    }

    /// <summary>
    /// Rewrites the whole file from myachievements. Changes made only in memory are kept across
    /// runs only once this method is called.
    /// </summary>
    public static void SaveAchi()
    {
        ACFileName = string.Format("{0}/achievements.sav",
   Application.persistentDataPath);

        string everything = "";
        foreach (string name in myachievements.Keys)
        {
            everything += name + ";" + myachievements[name] + "\n";
        }

        StreamWriter sw = File.CreateText(ACFileName);
        sw.Write(everything);
        sw.Close();
    }

    public static void ResetAchi()
    {
        ACFileName = string.Format("{0}/achievements.sav",
Application.persistentDataPath);

        string everything = "";

        // Clearing and re-adding keeps the same dictionary object, so other code holding a
        // reference to it sees the reset. The defaults here match the first-run list in LoadAchi.
        myachievements.Clear();

        myachievements.Add("bedroom", "false");
        myachievements.Add("childhood", "false");
        myachievements.Add("chuji", "false");
        myachievements.Add("gaoji", "false");
        myachievements.Add("homework", "false");
        myachievements.Add("chtime", "0");
        myachievements.Add("untime", "0");
        myachievements.Add("university", "false");
        myachievements.Add("wajue", "false");
        myachievements.Add("zhiwang", "false");
        myachievements.Add("versatile", "false");
        myachievements.Add("programer", "false");
        myachievements.Add("dredger", "false");
        myachievements.Add("njmaxtime", "0");

        foreach (string name in myachievements.Keys)
        {
            everything += name + ";" + myachievements[name] + "\n";
        }

        StreamWriter sw = File.CreateText(ACFileName);
        sw.Write(everything);
        sw.Close();

        return;
    }

    /// <summary>
    /// Example: 3725 seconds gives hour 1, minute floor(62.08 - 60) = 2 and second 3725 - 120 -
    /// 3600 = 5. The result is "01:02:05".
    /// </summary>
    public static string GetTime(float time)
    {
        // 向下取整

        float hour = Mathf.FloorToInt(time / 3600);

        float minute = Mathf.FloorToInt(time / 60 - hour * 60);

        float second = Mathf.FloorToInt(time - minute * 60 - hour * 3600);

        return hour.ToString("00") + ":" + minute.ToString("00") + ":" + second.ToString("00");
    }

    /// <summary>
    /// Reads the file into a new dictionary and leaves myachievements untouched. File.OpenText
    /// throws if the file does not exist yet.
    /// </summary>
    public static Dictionary<string, string> GetAchi()
    {
        Dictionary<string, string> cloudachievements = new Dictionary<string, string>();
        ACFileName = string.Format("{0}/achievements.sav",
       Application.persistentDataPath);
        StreamReader reader = File.OpenText(ACFileName);
        var fileContents = reader.ReadToEnd();
        reader.Close();
        string[] pieces = fileContents.Split('\n');
        if (pieces.Length != 0)
        {
            for (int i = 0; i < pieces.Length; i++)
            {
                if (pieces[i].Length > 0)
                {
                    string[] pairs = pieces[i].Split(';');
                    cloudachievements.Add(pairs[0], pairs[1]);
                }
            }
        }
        return cloudachievements;
    }

    /// <summary>
    /// Values are lower-cased both on disk and in memory, so "True" becomes "true". The file is
    /// rebuilt from cloudachi's keys only: keys missing from cloudachi drop out of the file but
    /// stay in myachievements. New keys are added to both.
    /// </summary>
    public static void SetAchi(Dictionary<string, string> cloudachi)
    {
        ACFileName = string.Format("{0}/achievements.sav",
   Application.persistentDataPath);
        string everything = "";
        foreach (string name in cloudachi.Keys)
        {
            everything += name + ";" + cloudachi[name].ToLower() + "\n";
            myachievements[name] = cloudachi[name].ToLower();
        }

        StreamWriter sw = File.CreateText(ACFileName);
        sw.Write(everything);
        sw.Close();
        return;
    }

    // Update is called once per frame
    void Update()
    {

    }

}
