/*
 * Thin wrapper over Unity's JsonUtility for reading and writing JSON.
 */
using UnityEngine;

public class JsonManager
{
    public T ConvertToObj<T>(string _json)
    {
        return JsonUtility.FromJson<T>(_json);
    }

    public string ConvertToJson(object _obj)
    {
        return JsonUtility.ToJson(_obj);
    }
}
