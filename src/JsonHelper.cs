/*
 * Lets JsonUtility, which cannot parse a top-level JSON array, handle arrays by wrapping them in
 * an object with one field.
 */
using UnityEngine;

public class JsonHelper
{
    public JsonHelper()
    {

    }

    public static T[] getJsonArray<T>(string json)
    {
        // For example, [1,2] becomes { "array": [1,2]}; the key must match the Wrapper field name.
        string newJson = "{ \"array\": " + json + "}";
        Wrapper<T> wrapper = JsonUtility.FromJson<Wrapper<T>>(newJson);
        return wrapper.array;
    }

    public static string arrayToJson<T>(T[] array)
    {
        Wrapper<T> wrapper = new Wrapper<T>();
        wrapper.array = array;
        // The result keeps the wrapper, as {"array":[...]}, not a bare array.
        return JsonUtility.ToJson(wrapper);
    }

    [System.Serializable]
    private class Wrapper<T>
    {
        public T[] array;
    }
}
