/// <summary>
/// Numbers resource types from default at zero through texture, bytes, prefab, sound and scene.
/// </summary>
public enum ResourceType
{
	enResType_Default = 0,
	enResType_Texture,
	enResType_Bytes,
	enResType_Prefab,
	enResType_Sound,
	enResType_Scene
}
