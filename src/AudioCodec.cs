/// <summary>
/// Lists audio codec kinds, with Unknown placed after Mp3, Aac, Vorbis and Opus.
/// </summary>
public enum AudioCodec
{
	Mp3,
	Aac,
	Vorbis,
	Opus,
	Unknown
}
