/// <summary>
/// Defines a single encoding kind, S16N, explicitly given the value zero.
/// </summary>
internal enum EncodingKind
{
	S16N = 0
}
