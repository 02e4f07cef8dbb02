/*
 * Plain data shapes for configuration: one holds a version, a build mode, URLs and a list of
 * server IP and port pairs; a game list holds entries, each with an id, a version, a download flag
 * and its own URLs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class IPData
{
    [SerializeField] public string ip;
    [SerializeField] public int port;
}
[Serializable]
public class JosnConfigData
{
    [SerializeField] public string version;
    [SerializeField] public string build_mode;
    [SerializeField] public string manifest_url;
    [SerializeField] public string asserts_url;
    [SerializeField] public string assetbundle_url;
    [SerializeField] public List<IPData> ip_data;
}

[Serializable]
public class AssetBundleJson
{
    /// <summary>
    /// Unity's serializer matches fields by name, so these fields keep their exact spellings to
    /// line up with the source keys.
    /// </summary>
    public AssetBundleJsonBody[] GameList;
}
[Serializable]
public class AssetBundleJsonBody
{
    [SerializeField] public string game_id;
    [SerializeField] public string version;
    [SerializeField] public bool dowload_limit;
    [SerializeField] public string manifest_url;
    [SerializeField] public string asserts_url;
}
