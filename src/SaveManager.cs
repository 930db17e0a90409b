/*
 * The first read of Instance creates the single shared manager and loads its state from the XML
 * kept under the "save" preference, or makes a new state when that key is absent. Save serializes
 * the current state back under the same key.
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

public class SaveManager
{
    private static SaveManager instance;
    public SaveState state;

    public static SaveManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SaveManager();
                instance.Load();
            }
            return instance;
        }
    }

    public void Save()
    {
        StringWriter writer = new StringWriter();
        new XmlSerializer(typeof(SaveState)).Serialize(writer, state);
        PlayerPrefs.SetString("save", writer.ToString());
    }

    void Load()
    {
        if (PlayerPrefs.HasKey("save"))
        {
            state = (SaveState)new XmlSerializer(typeof(SaveState)).Deserialize(new StringReader(PlayerPrefs.GetString("save")));
        }
        else
        {
            state = new SaveState();
        }
    }
}
