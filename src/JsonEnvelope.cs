/*
 * Pairs a command code with JSON text, parsed on demand through JsonUtility.
 */
using UnityEngine;

public class JsonEnvelope
{
    public CommandCodes Id;
    public string Json;

    public T Parse<T>()
    {
        return JsonUtility.FromJson<T>(Json);
    }
}
