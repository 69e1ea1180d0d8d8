/*
 * Keeps save slots and settings as static state shared by the game's scripts. SaveFile and
 * resetSLFile write whichever slot setSLFileName last chose, default 1. Settings are read once in
 * Awake and written by WriteCnBack. ResetAllFile empties all four slots, restores every default
 * and rewrites the settings, leaving the slot at 4.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Save slots 1 to 4 and the settings file, in "key;value" lines like achievements.sav. A slot holds
/// each puzzle's solved flag and the bag's tools; the settings file holds the chapter count and the
/// settings below, and is read back when the game starts.
/// </summary>
public class SLControl : MonoBehaviour
{
    public static int chapternum = 0;
    public static int scenenum = 0;
    public static bool needPause;
    public static bool needPauseKeyboard;
    public static bool Sharetip;
    public static bool Permittip;

    public static bool needSayUpdate = true;
    public static float yxMusicVolume = 1;
    public static float bgMusicVolume = 1;
    public static int firstPlay = 1;
    public static bool Firstinthisdevice = true;

    private static int slot = 1;

    void Awake()
    {
        ReadCnBack();
    }

    static string SLFileName
    {
        // Slot 2, for example, maps to "<persistentDataPath>/save2.sav".
        get { return string.Format("{0}/save{1}.sav", Application.persistentDataPath, slot); }
    }

    static string CnFileName
    {
        get { return string.Format("{0}/settings.sav", Application.persistentDataPath); }
    }

    public static void setSLFileName(int i)
    {
        slot = i;
    }

    public static void SaveFile()
    {
        string everything = "";
        foreach (string name in ToolsBag.mysteryissolved.Keys)
        {
            // Flags are written in lower case, as "lock;true".
            everything += name + ";" + ToolsBag.mysteryissolved[name].ToString().ToLower() + "\n";
        }
        foreach (string tool in ToolsBag.toolsname)
        {
            // Tools follow the puzzles, one "tool;NAME" line each, in bag order.
            everything += "tool;" + tool + "\n";
        }
        File.WriteAllText(SLFileName, everything);
    }

    /// <summary>
    /// A new game: nothing solved and an empty bag.
    /// </summary>
    public static void resetSLFile()
    {
        File.WriteAllText(SLFileName, "");
    }

    public static void WriteCnBack()
    {
        string everything = "chapternum;" + chapternum + "\n"
            + "needSayUpdate;" + needSayUpdate.ToString().ToLower() + "\n"
            + "yxMusicVolume;" + yxMusicVolume + "\n"
            + "bgMusicVolume;" + bgMusicVolume + "\n"
            + "firstPlay;" + firstPlay + "\n"
            + "Firstinthisdevice;" + Firstinthisdevice.ToString().ToLower() + "\n";
        File.WriteAllText(CnFileName, everything);
    }

    static void ReadCnBack()
    {
        // On first run there is no file, so the defaults above stay.
        if (!File.Exists(CnFileName))
        {
            return;
        }
        Dictionary<string, string> kept = new Dictionary<string, string>();
        foreach (string line in File.ReadAllLines(CnFileName))
        {
            string[] pairs = line.Split(';');
            // A line without ';' throws here; a repeated key keeps its last value.
            kept[pairs[0]] = pairs[1];
        }
        // Every key must be present; a missing one throws KeyNotFoundException.
        chapternum = int.Parse(kept["chapternum"]);
        needSayUpdate = bool.Parse(kept["needSayUpdate"]);
        yxMusicVolume = float.Parse(kept["yxMusicVolume"]);
        bgMusicVolume = float.Parse(kept["bgMusicVolume"]);
        firstPlay = int.Parse(kept["firstPlay"]);
        Firstinthisdevice = bool.Parse(kept["Firstinthisdevice"]);
    }

    public static void ResetAllFile()
    {
        // Slots 1 to 4.
        for (int i = 1; i < 5; ++i)
        {
            setSLFileName(i);
            resetSLFile();
        }
        chapternum = 0;
        needSayUpdate = true;
        yxMusicVolume = 1;
        bgMusicVolume = 1;
        firstPlay = 1;
        Firstinthisdevice = true;
        WriteCnBack();
    }
}
