/*
 * The game's sounds. Looping sounds (background music, teeth brush, heartbeat, oxygen mask,
 * laser, teeth filling, teeth cleaning, water sucking) each play on their own AudioSource, so
 * their Stop method ends them; every other sound is a one-shot on the shared effects source.
 * Awake adds any AudioSource left unset, so a SoundController added in code needs no setup.
 */
using UnityEngine;

public class SoundController : MonoBehaviour {

	/// <summary>
	/// Awake sets this to the SoundController that woke last, and other classes reach the sounds
	/// through it; nothing in this class clears it when that object is destroyed.
	/// </summary>
	public static SoundController _instance;

	/// <summary>
	/// Every one-shot clip goes through PlayOneShot on this single source, so several short sounds
	/// can overlap here without cutting each other off.
	/// </summary>
	public AudioSource _effects;
	/// <summary>
	/// Each source from here down carries exactly one looping sound. Keeping the loops on separate
	/// sources lets each Stop method end its own loop without touching the other loops or the
	/// one-shots on _effects.
	/// </summary>
	public AudioSource _bgMusic;
	public AudioSource _teethBrush;
	public AudioSource _heartbeat;
	public AudioSource _oxygenMask;
	public AudioSource _laser;
	public AudioSource _teethFilling;
	public AudioSource _teethCleaning;
	public AudioSource _waterSucking;

	/// <summary>
	/// The clips are assigned from outside this class, as the start program does with
	/// Resources.Load. Awake fills only the AudioSource fields, never these.
	/// </summary>
	public AudioClip bgMusic;
	public AudioClip buttonTap;
	public AudioClip buttonTap_1;
	public AudioClip bpCheck;
	public AudioClip boyOuch;
	public AudioClip girlOuch;
	public AudioClip nuhuh;
	public AudioClip catchingBugs;
	public AudioClip characterSelection;
	public AudioClip cream;
	public AudioClip doneEffect;
	public AudioClip germsKillingPuchuk;
	public AudioClip goodJob;
	public AudioClip heartbeat;
	public AudioClip injection;
	public AudioClip laser;
	public AudioClip medicine;
	public AudioClip oxygenMask;
	public AudioClip pop;
	public AudioClip popupOpen;
	public AudioClip popupClose;
	public AudioClip popupWoosh;
	public AudioClip puttingTeethBack;
	public AudioClip scratch;
	public AudioClip spray;
	public AudioClip teethBrush;
	public AudioClip teethCleaning;
	public AudioClip teethFilling;
	public AudioClip toolBreak;
	public AudioClip waterSucking;

	/// <summary>
	/// Any source field left null gets an AudioSource added to this GameObject, and one that is
	/// already set is kept. The Play and Stop methods assume this has run, since they call the
	/// sources without a null check.
	/// </summary>
	void Awake () {
		_instance = this;
		_effects = Source (_effects);
		_bgMusic = Source (_bgMusic);
		_teethBrush = Source (_teethBrush);
		_heartbeat = Source (_heartbeat);
		_oxygenMask = Source (_oxygenMask);
		_laser = Source (_laser);
		_teethFilling = Source (_teethFilling);
		_teethCleaning = Source (_teethCleaning);
		_waterSucking = Source (_waterSucking);
	}

	/// <summary>
	/// Returns the given source, or, when it is null, a new AudioSource added to the same
	/// GameObject. The nine calls in Awake can therefore add up to nine components.
	/// </summary>
	AudioSource Source (AudioSource source) {
		return source != null ? source : gameObject.AddComponent<AudioSource> ();
	}

	/// <summary>
	/// Sets the clip and the loop flag before starting. Calling this again on a source that is
	/// already playing starts the loop over from the beginning.
	/// </summary>
	void PlayLoop (AudioSource source, AudioClip clip) {
		source.clip = clip;
		source.loop = true;
		source.Play ();
	}

	/// <summary>
	/// Sounds played here cannot be cut short, because the Stop methods only ever touch the looping
	/// sources.
	/// </summary>
	void PlayOnce (AudioClip clip) {
		_effects.PlayOneShot (clip);
	}

	public void PlayBgMusic () { PlayLoop (_bgMusic, bgMusic); }
	public void PlayButtonTapSound () { PlayOnce (buttonTap); }
	public void PlayButtonTap_1 () { PlayOnce (buttonTap_1); }
	public void PlayBP_CheckSound () { PlayOnce (bpCheck); }
	public void PlayBoyOuch () { PlayOnce (boyOuch); }
	public void PlayGirlOuch () { PlayOnce (girlOuch); }
	public void PlayNuhuh () { PlayOnce (nuhuh); }
	public void PlayCatchingBugsSound () { PlayOnce (catchingBugs); }
	public void PlayCharacterSelectionSound () { PlayOnce (characterSelection); }
	public void PlayCreamSound () { PlayOnce (cream); }
	public void PlayDoneEffectSound () { PlayOnce (doneEffect); }
	public void PlayGermsKillingPuchukSound () { PlayOnce (germsKillingPuchuk); }
	public void PlayGoodJobSound () { PlayOnce (goodJob); }
	public void PlayHeartbeatSound () { PlayLoop (_heartbeat, heartbeat); }
	/// <summary>
	/// Stop halts only this loop's own source; the clip stays assigned, and the next Play call sets
	/// it again anyway.
	/// </summary>
	public void StopHeartbeatSound () { _heartbeat.Stop (); }
	public void PlayInjectionSound () { PlayOnce (injection); }
	public void PlayLaserSound () { PlayLoop (_laser, laser); }
	public void StopLaserSound () { _laser.Stop (); }
	public void PlayMedicineSound () { PlayOnce (medicine); }
	public void PlayOxygenMaskSound () { PlayLoop (_oxygenMask, oxygenMask); }
	public void StopOxygenMaskSound () { _oxygenMask.Stop (); }
	public void PlayPop () { PlayOnce (pop); }
	public void PlayPopupOpen () { PlayOnce (popupOpen); }
	public void PlayPopupClose () { PlayOnce (popupClose); }
	public void PlayPopupWooshSound () { PlayOnce (popupWoosh); }
	public void PlayPuttingTeethBackSound () { PlayOnce (puttingTeethBack); }
	public void PlayScratchSound () { PlayOnce (scratch); }
	public void PlaySpraySound () { PlayOnce (spray); }
	public void PlayTeethBrushSound () { PlayLoop (_teethBrush, teethBrush); }
	public void StopTeethBrushSound () { _teethBrush.Stop (); }
	public void PlayTeethCleaningSound () { PlayLoop (_teethCleaning, teethCleaning); }
	public void StopTeethCleaningSound () { _teethCleaning.Stop (); }
	public void PlayTeethFillingSound () { PlayLoop (_teethFilling, teethFilling); }
	public void StopTeethFillingSound () { _teethFilling.Stop (); }
	public void PlayToolBreakSound () { PlayOnce (toolBreak); }
	public void PlayWaterSuckingSound () { PlayLoop (_waterSucking, waterSucking); }
	public void StopWaterSuckingSound () { _waterSucking.Stop (); }
}
