/*
 * Exposes media sources with a replaceable current source, plus a check of whether a given Uri is
 * supported.
 */
using System;

internal interface IUriItemSource
{
	[System.Runtime.CompilerServices.SpecialName]
	MediaItem[] GetSources();

	[System.Runtime.CompilerServices.SpecialName]
	MediaItem GetCurrentSource();

	[System.Runtime.CompilerServices.SpecialName]
	void SetCurrentSource(MediaItem value);

	bool IsSourceSupported(Uri url);
}
