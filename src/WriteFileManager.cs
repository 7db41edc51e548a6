/*
 * Builds a DatatoSave from the answer manager's code, name, test date and test ID, the device type
 * reported by PlatformChecker, and the answer list. It turns this into JSON with JsonUtility, logs
 * the JSON and parses it back into a DatatoSave. Private helpers append a file name directly to
 * persistentDataPath (the name needs its own leading separator), write a string to a file it
 * creates or truncates, and read a whole file.
 */
using UnityEngine;
using System.IO;

using UnityEngine.UI;


public class WriteFileManager : MonoBehaviour
{


    public ManagerRespuestas Manager;

    public void SaveToJson(DatatoSave toSave, string filename)
    {

        string deviceType = PlatformChecker.GetDeviceType();

        string json = JsonUtility.ToJson(new DatatoSave(Manager.codigo,Manager.nombre, Manager.fechaTest,Manager.testID, deviceType, Manager.listaRespuestas));
        Debug.Log(json);
        DatatoSave loadeddata = JsonUtility.FromJson<DatatoSave>(json);
    }

    public void ReadfromJson(string filename)
    {
    }


    private string GetPath(string filename)
    {
        return Application.persistentDataPath+filename;
    }


    private void WriteFile(string path,string content)
    {
        using (var fileStream = new FileStream(path, FileMode.Create))
        {
            using (StreamWriter writer = new StreamWriter(fileStream))
            {
                writer.Write(content);
            }
        }
    }

    private string ReadFile(string path)
    {
        if (File.Exists(path))
        {
            using (StreamReader streamReader = new StreamReader(path))
            {
                string content = streamReader.ReadToEnd(); 
                return content;
            }
        }

        return "";
    }







}
