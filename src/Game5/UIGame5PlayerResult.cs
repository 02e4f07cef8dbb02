/*
 * Shows and hides one player's win display in the result view: the win banner, a light background,
 * a particle burst and an optional special-win banner that picks one of several images. Public
 * calls turn these objects on or off, with every call null-checking the object first.
 * ShowSpecialWinText matches the incoming text against localized win-type strings to choose an
 * image and a sound. The static resolvers turn a numeric win type into an English pot label.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game5
{
	public class UIGame5PlayerResult : MonoBehaviour
	{
		/// <summary>
		/// Display labels for the numeric win types; ResolveWinType and ResolveWinTypeFallback
		/// return the same literal texts, so a label change has to be made in those switches too.
		/// </summary>
		public const string TYPE_WIN_SINGLE = "Winner";

		public const string TYPE_WIN_SPLIT_POT = "Split Pot Winner";

		public const string TYPE_WIN_BIG_CHIP = "Big Chip Winner";

		public const string TYPE_WIN_SIDE_POT = "Side Pot Winner";

		public const string TYPE_WIN_SPLIT_SIDE_POT = "Split Side Pot Winner";

		public const string TYPE_WIN_MAIN = "Main Pot Winner";

		public const string TYPE_WIN_SPLIT_MAIN_POT = "Split Main Pot Winner";

		private int mOriginalWinTextSize = -1;

		private int mOriginalSpecialWinTextSize = -1;

		[SerializeField]
		private Image[] mWinTextImg;

		[SerializeField]
		private GameObject mWinTextGameObject;

		[SerializeField]
		private GameObject mWinParticale;

		[SerializeField]
		private GameObject mSpecialWinTextGo;

		[SerializeField]
		private GameObject mLightBgGo;

		private void OnEnable() {}

		/// <summary>
		/// Showing runs ShowSpecialWinText before enabling the banner and light, so a null or empty
		/// specialWinType hides the special banner.
		/// </summary>
		public void SetResultVisible(bool visible, string specialWinType = null)
		{
			if(visible)
			{
				ShowSpecialWinText(specialWinType);
				if(mWinTextGameObject != null) mWinTextGameObject.SetActive(true);
				if(mLightBgGo != null) mLightBgGo.SetActive(true);
			}
			else
			{
				// Hiding leaves mWinParticale untouched, so a burst started by PlayWinEffectByType
				// keeps running; HideAllWinEffects also stops it.
				if(mWinTextGameObject != null) mWinTextGameObject.SetActive(false);
				if(mLightBgGo != null) mLightBgGo.SetActive(false);
				if(mSpecialWinTextGo != null) mSpecialWinTextGo.SetActive(false);
			}
		}

		/// <summary>
		/// Turns off the banner, light, particles and special banner; it needs a ParticleSystem
		/// component on mWinParticale whenever that object is assigned.
		/// </summary>
		public void HideAllWinEffects()
		{
			if(mWinTextGameObject != null) mWinTextGameObject.SetActive(false);
			if(mLightBgGo != null) mLightBgGo.SetActive(false);
			if(mWinParticale != null)
			{
				// The particle system is stopped before its object is deactivated.
				mWinParticale.GetComponent<ParticleSystem>().Stop();
				mWinParticale.SetActive(false);
			}
			if(mSpecialWinTextGo != null) mSpecialWinTextGo.SetActive(false);
		}

		/// <summary>
		/// Maps the server win type to a label, for example 7 gives "Split Main Pot Winner" and 4
		/// gives "Side Pot Winner"; 1 and any value outside 1 to 7, such as 0 or -1, give "Winner".
		/// </summary>
		public static string ResolveWinType(int winType)
		{
			return winType switch
			{
				7 => "Split Main Pot Winner", 
				6 => "Main Pot Winner", 
				5 => "Split Side Pot Winner", 
				4 => "Side Pot Winner", 
				3 => "Big Chip Winner", 
				2 => "Split Pot Winner", 
				1 => "Winner", 
				_ => "Winner", 
			};
		}

		/// <summary>
		/// Same steps and order as HideAllWinEffects.
		/// </summary>
		public void StopWinEffects()
		{
			if(mWinTextGameObject != null) mWinTextGameObject.SetActive(false);
			if(mLightBgGo != null) mLightBgGo.SetActive(false);
			if(mWinParticale != null)
			{
				mWinParticale.GetComponent<ParticleSystem>().Stop();
				mWinParticale.SetActive(false);
			}
			if(mSpecialWinTextGo != null) mSpecialWinTextGo.SetActive(false);
		}

		/// <summary>
		/// A non-empty text enables the special banner only when mSpecialWinTextGo is assigned; a
		/// null or empty text hides it.
		/// </summary>
		private void ShowSpecialWinText(string specialWinType)
		{
			if(!string.IsNullOrEmpty(specialWinType))
			{
				if(mSpecialWinTextGo != null)
				{
					mSpecialWinTextGo.SetActive(true);
					// Every image is hidden first so at most one stays visible; mWinTextImg needs
					// at least five non-null entries because index 4 is read below.
					for(int i = 0; i < mWinTextImg.Length; i++) mWinTextImg[i].gameObject.SetActive(false);
					// Matching is against the current localized text, so the caller must pass the
					// exact string LocManager returns: QIUQIU selects image 0, BIG_SERIES 1,
					// SMALL_SERIES 2, TWIN_SERIES 3 and SIX_GOD 4. Text that matches none leaves
					// the banner on with no image.
					if(specialWinType == LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_QIUQIU)) mWinTextImg[0].gameObject.SetActive(true);
					else if(specialWinType == LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_BIG_SERIES)) mWinTextImg[1].gameObject.SetActive(true);
					else if(specialWinType == LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_SMALL_SERIES)) mWinTextImg[2].gameObject.SetActive(true);
					else if(specialWinType == LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_TWIN_SERIES)) mWinTextImg[3].gameObject.SetActive(true);
					else if(specialWinType == LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_SIX_GOD)) mWinTextImg[4].gameObject.SetActive(true);
					// Runs whether or not an image matched.
					PlayWinTypeSound(specialWinType);
				}
			}
			else if(mSpecialWinTextGo != null) mSpecialWinTextGo.SetActive(false);
		}

		/// <summary>
		/// Turns on the banner and light, picks a special banner from winType and restarts the
		/// particle burst. For example, winType 3 resolves to the SMALL_SERIES text, which shows
		/// image 2 and plays its sound.
		/// </summary>
		public void PlayWinEffectByType(int winType, string specialWinType = null)
		{
			if(mWinTextGameObject != null) mWinTextGameObject.SetActive(true);
			if(mLightBgGo != null) mLightBgGo.SetActive(true);
			string winText = string.Empty;
			// Only 2 to 5 have a special text; every other value gives an empty string, which
			// hides the special banner.
			winText = winType switch
			{
				2 => LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_BIG_SERIES), 
				3 => LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_SMALL_SERIES), 
				4 => LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_TWIN_SERIES), 
				5 => LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_SIX_GOD), 
				_ => string.Empty, 
			};
			ShowSpecialWinText(winText);
			if(mWinParticale != null)
			{
				// The object is activated before Play, and Play is skipped when no ParticleSystem
				// is attached.
				mWinParticale.SetActive(true);
				ParticleSystem particle = mWinParticale.GetComponent<ParticleSystem>();
				if(particle != null) particle.Play();
			}
		}

		/// <summary>
		/// Same steps and winType mapping as PlayWinEffectByType.
		/// </summary>
		public void PlayWinEffectByIndex(int winType, string specialWinType = null)
		{
			if(mWinTextGameObject != null) mWinTextGameObject.SetActive(true);
			if(mLightBgGo != null) mLightBgGo.SetActive(true);
			string winText = string.Empty;
			winText = winType switch
			{
				2 => LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_BIG_SERIES), 
				3 => LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_SMALL_SERIES), 
				4 => LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_TWIN_SERIES), 
				5 => LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_SIX_GOD), 
				_ => string.Empty, 
			};
			ShowSpecialWinText(winText);
			if(mWinParticale != null)
			{
				mWinParticale.SetActive(true);
				ParticleSystem particle = mWinParticale.GetComponent<ParticleSystem>();
				if(particle != null) particle.Play();
			}
		}

		private void OnDisable() {}

		/// <summary>
		/// Plays one sound for each of the four series and six-god texts; QIUQIU and unmatched
		/// texts play nothing.
		/// </summary>
		private void PlayWinTypeSound(string specialWinType)
		{
			if(specialWinType == LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_SMALL_SERIES)) LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_SMALL_SERIES));
			else if(specialWinType == LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_BIG_SERIES)) LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_BI_SERIES));
			else if(specialWinType == LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_TWIN_SERIES)) LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_TWIN_SERIES));
			else if(specialWinType == LMMonoSingleton<LocManager>.GetInstance().GetText(LocKeys2.KEY_GAME5_WIN_TYPE_SIX_GOD)) LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(SoundIds2.DOMINO_SIX_GOD));
		}

		/// <summary>
		/// Same steps and order as SetResultVisible.
		/// </summary>
		public void ToggleResultVisibility(bool visible, string specialWinType = null)
		{
			if(visible)
			{
				ShowSpecialWinText(specialWinType);
				if(mWinTextGameObject != null) mWinTextGameObject.SetActive(true);
				if(mLightBgGo != null) mLightBgGo.SetActive(true);
			}
			else
			{
				if(mWinTextGameObject != null) mWinTextGameObject.SetActive(false);
				if(mLightBgGo != null) mLightBgGo.SetActive(false);
				if(mSpecialWinTextGo != null) mSpecialWinTextGo.SetActive(false);
			}
		}

		/// <summary>
		/// Same mapping as ResolveWinType: 1 to 7 give their labels and any other value gives
		/// "Winner".
		/// </summary>
		public static string ResolveWinTypeFallback(int winType)
		{
			return winType switch
			{
				7 => "Split Main Pot Winner", 
				6 => "Main Pot Winner", 
				5 => "Split Side Pot Winner", 
				4 => "Side Pot Winner", 
				3 => "Big Chip Winner", 
				2 => "Split Pot Winner", 
				1 => "Winner", 
				_ => "Winner", 
			};
		}

		/// <summary>
		/// Clearing these references makes the null checks above skip them, so later calls do not
		/// touch those objects; mWinTextImg is not cleared.
		/// </summary>
		private void OnDestroy()
		{
			mWinTextGameObject = null;
			mLightBgGo = null;
			mWinParticale = null;
			mSpecialWinTextGo = null;
		}

		private void Start() {}
	}
}
