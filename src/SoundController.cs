/*
 * Plays the game's sound effects and background music, and keeps an on/off switch for each that is
 * saved in PlayerPrefs and shown through paired on/off sprites and a label. Each effect is played
 * by cloning the Sound prefab under this object and calling PlayOneShot on the clone, at efxVolume
 * or at half of it for the fever layer. Music uses two long-lived sources, title and stage. The
 * Play and Stop methods switch between them and record which one is wanted for SetBGM, and they
 * hand fades to Update. Update ramps currentBGMVolume frame by frame and writes it to both
 * sources.
 */
using UnityEngine;
using System;

public class SoundController : MonoBehaviour {

    public GameObject efxButton;
    public GameObject efx_bg_on;
    public GameObject efx_bg_off;
    public GameObject efxLabel;

    public GameObject bgmButton;
    public GameObject bgm_bg_on;
    public GameObject bgm_bg_off;
    public GameObject bgmLabel;

    /// <summary>
    /// The live music level during fades; it is written only through currentBGMVolume, whose setter
    /// copies it to both music sources.
    /// </summary>
    private float _currentBGMVolume;

    /// <summary>
    /// Must carry a FrenzyTimer, because destroyIndex reads its feverIndex each time
    /// PlayDestroy(string) is called.
    /// </summary>
    public GameObject board;
    
    //EFX
    public AudioClip fever1;
    public AudioClip fever2;
    public AudioClip fever3;
    public AudioClip fever4;
    public AudioClip fever5;
    public AudioClip fever6;
    public AudioClip fever7;
    public AudioClip fever8;
    public AudioClip feverSound;    
    public AudioClip readySound;
    public AudioClip goSound;
    public AudioClip hintSound;
    public AudioClip lastBonusSound;
    public AudioClip countDownSound;
    public AudioClip resultStarSound;
    public AudioClip resultCoinSound;
    
	public AudioClip matchNormal;
    public AudioClip matchBomb;
    public AudioClip matchCross;
    public AudioClip matchRandom;

    //BGM
    public GameObject titleBGM;
    /// <summary>
    /// titleBGM and stageBGM each need an AudioSource, and currentBGMVolume writes to both at once,
    /// so a fade changes the volume of whichever one is audible.
    /// </summary>
    public GameObject stageBGM;

    //CountDown
    public GameObject countDown;
    /// <summary>
    /// Raised by PlayCountDown only when effects are on; Pause and UnPause act on the countdown
    /// source only while it is true.
    /// </summary>
    public bool isCountDown;

    /// <summary>
    /// Prefab cloned for every one-shot effect; it needs an AudioSource, and PlayResultStar and
    /// PlayResultCoin also expect a SelfDestroy component on it.
    /// </summary>
    public GameObject Sound;

	/// <summary>
	/// The stored effect level, kept in 0..1 by the efxVolume setter; it survives muting because
	/// the off state is applied in the getter instead.
	/// </summary>
	private float _efxVolume = 1f;

    private bool _isEFXOn = true;

	/// <summary>
	/// Reads 0 while effects are off, so every caller that assigns it gets silence without a check
	/// of its own, and the stored level comes back when effects are switched on; writes are
	/// clamped, e.g. 1.3 stores 1 and -0.2 stores 0.
	/// </summary>
	public float efxVolume{
		get{
            if (isEFXOn)
			{
                return _efxVolume;
            }
            else
            {
                return 0f;
            }
		}

		set{
			if(value > 1f)
			{
				_efxVolume = 1f;
			}
			else if(value < 0f)
			{
				_efxVolume = 0f;
			}
			else
			{
				_efxVolume = value;
			}
		}
	}

    /// <summary>
    /// Setting it swaps the on/off sprites and label, sets NGUI's global sound volume to 1 or 0 and
    /// saves the choice under EFX_On as the string true or false; these UI references must be
    /// assigned before Start runs.
    /// </summary>
    public bool isEFXOn
    {
        get
        {
            return _isEFXOn;
        }
        set
        {
            _isEFXOn = value;
            if (_isEFXOn)
            {
                NGUITools.SetActive(efx_bg_on, true);
                NGUITools.SetActive(efx_bg_off, false);
				efxLabel.GetComponent<UILabel>().text = "on";
                NGUITools.soundVolume = 1f;
                PlayerPrefs.SetString("EFX_On", "true");
            }
            else
            {
                NGUITools.SetActive(efx_bg_on, false);
                NGUITools.SetActive(efx_bg_off, true);
                efxLabel.GetComponent<UILabel>().text = "off";
                NGUITools.soundVolume = 0f;
                PlayerPrefs.SetString("EFX_On", "false");
            }
        }
    }

    public void SetEFX()
    {
        // Only later Play calls check the flag, so clones that are already playing keep their
        // volume.
        isEFXOn = !isEFXOn;
    }



    //=============================================================================================
	private float _bgmVolume = 0.5f;

    /// <summary>
    /// _bgmVolume above starts at half volume; this flag starts on, but Intialization replaces it
    /// with the saved BGM_On value.
    /// </summary>
    private bool _isBGMOn = true;

    /// <summary>
    /// The target music level, used when a track starts and as the end point of fades; like
    /// efxVolume, it reads 0 while music is off and clamps writes into 0..1.
    /// </summary>
    public float bgmVolume
    {
        get
        {
            if (isBGMOn)
            {
                return _bgmVolume;
            }
            else
            {
                return 0f;
            }
        }

        set
        {
            if (value > 1f)
            {
                _bgmVolume = 1f;
            }
            else if (value < 0f)
            {
                _bgmVolume = 0f;
            }
            else
            {
                _bgmVolume = value;
            }
        }
    }
	
	/// <summary>
	/// Clamps the value, then writes it to both music sources, or writes 0 to both while music is
	/// off; Update applies each fade step this way, so a fade on one track also sets the other
	/// source's volume.
	/// </summary>
	float currentBGMVolume{
		get{
			return _currentBGMVolume;
		}
		
		set{
			if(value > 1f)
			{
				_currentBGMVolume = 1f;
			}
			else if(value < 0f)
			{
				_currentBGMVolume = 0f;
			}
			else{
				_currentBGMVolume = value;
			}
			if(_isBGMOn){
				titleBGM.GetComponent<AudioSource>().volume = _currentBGMVolume;
				stageBGM.GetComponent<AudioSource>().volume = _currentBGMVolume;
			}
			else{
				titleBGM.GetComponent<AudioSource>().volume = 0f;
				stageBGM.GetComponent<AudioSource>().volume = 0f;
			}
		}
	}

    /// <summary>
    /// Setting it only swaps the music sprites and label and saves BGM_On; it starts, stops and
    /// re-volumes no source, which is left to SetBGM and currentBGMVolume.
    /// </summary>
    public bool isBGMOn
    {
        get
        {
            return _isBGMOn;
        }
        set
        {
            _isBGMOn = value;
            if (_isBGMOn)
            {
                NGUITools.SetActive(bgm_bg_on, true);
                NGUITools.SetActive(bgm_bg_off, false);
                bgmLabel.GetComponent<UILabel>().text = "on";
                PlayerPrefs.SetString("BGM_On", "true");
            }
            else
            {
                NGUITools.SetActive(bgm_bg_on, false);
                NGUITools.SetActive(bgm_bg_off, true);
                bgmLabel.GetComponent<UILabel>().text = "off";
                PlayerPrefs.SetString("BGM_On", "false");
            }
        }
    }

    //=============================================================================================

    public void SetBGM()
    {
        // Acts on the isPlay flags, not on what is audible: turning music on starts each wanted
        // track that is not playing, at bgmVolume, and turning it off uses Stop, so a track starts
        // over from the beginning when music comes back.
        isBGMOn = !isBGMOn;
        if (isBGMOn)
        {
            if (isPlayStageBGM && !stageBGM.GetComponent<AudioSource>().isPlaying)
            {
				stageBGM.GetComponent<AudioSource>().volume = bgmVolume;
                stageBGM.GetComponent<AudioSource>().Play();
            }
            if (isPlayTitleBGM && !titleBGM.GetComponent<AudioSource>().isPlaying)
            {
				titleBGM.GetComponent<AudioSource>().volume = bgmVolume;
                titleBGM.GetComponent<AudioSource>().Play();
            }
        }
        else
        {
            if (isPlayStageBGM && stageBGM.GetComponent<AudioSource>().isPlaying)
            {
                stageBGM.GetComponent<AudioSource>().Stop();
            }
            if (isPlayTitleBGM && titleBGM.GetComponent<AudioSource>().isPlaying)
            {
                titleBGM.GetComponent<AudioSource>().Stop();
            }
        }

    }
    
    int destroyIndex
    {
        get
        {
            // Read fresh on each access, so it fails if board lacks a FrenzyTimer component.
            return board.GetComponent<FrenzyTimer>().feverIndex;
        }
    }

    void Start() {
        Intialization();
    }

    /// <summary>
    /// Loads both switches from PlayerPrefs: a missing key defaults to on and is written back as
    /// true, and any stored value other than true counts as off; going through the property setters
    /// also brings the sprites, labels and NGUI sound volume in line.
    /// </summary>
    private void Intialization()
    {
        if (PlayerPrefs.HasKey("EFX_On"))
        {
            string result = PlayerPrefs.GetString("EFX_On");
            if (result == "true")
            {
                isEFXOn = true;
            }
            else
            {
                isEFXOn = false;
            }
        }
        else
        {
            isEFXOn = true;
			PlayerPrefs.SetString("EFX_On", "true");
        }

        if (PlayerPrefs.HasKey("BGM_On"))
        {
            string result = PlayerPrefs.GetString("BGM_On");
            if (result == "true")
            {
                isBGMOn = true;
            }
            else
            {
                isBGMOn = false;
            }
        }
        else
        {
            isBGMOn = true;
			PlayerPrefs.SetString("BGM_On", "true");
        }

        // Applies the starting music level to both sources: 0.5 with music on, 0 with it off.
        currentBGMVolume = bgmVolume;
    }

    /// <summary>
    /// The per-frame volume step, recomputed in each Update as delta times Time.deltaTime.
    /// </summary>
    float t;
    /// <summary>
    /// The fade rate in volume per second, bgmVolume / fadeTime, fixed when a fade starts.
    /// </summary>
    float delta;
    /// <summary>
    /// At most one fade flag is true at a time; each Fade method clears the other before setting
    /// its own.
    /// </summary>
    bool isFadeOutBGM = false;
    bool isFadeInBGM = false;
    /// <summary>
    /// Which track should be playing: the Play methods set these and the Stop methods clear them,
    /// and SetBGM reads them to decide what to start or stop.
    /// </summary>
    bool isPlayTitleBGM = false;
    bool isPlayStageBGM = false;

    /// <summary>
    /// Run once when a fade-out reaches zero, then cleared; the Stop methods pass their source's
    /// AudioSource.Stop here.
    /// </summary>
    CallBackMethod callBack;

    /// <summary>
    /// Seconds a fade takes to cover the whole bgmVolume range; delta divides by it, so it must be
    /// above zero.
    /// </summary>
    public float fadeTime = 1f;

    /// <summary>
    /// Advances the active fade by delta * Time.deltaTime each frame; e.g. bgmVolume 0.5 and
    /// fadeTime 1 give delta 0.5, so at 60 frames per second each step is about 0.0083, and a fade
    /// from 0.5 reaches 0 after roughly 60 frames.
    /// </summary>
    void Update() {
        if (isFadeOutBGM)
        {
            t = delta * Time.deltaTime;
            currentBGMVolume -= t;
            // The setter clamps at 0, so this test passes on the frame where the step would
            // overshoot; clearing the flag before the callback means the callback runs exactly
            // once per fade-out.
            if (currentBGMVolume <= 0f)
            {
                currentBGMVolume = 0f;
                isFadeOutBGM = false;
                callBack();
                callBack = null;
            }
        }

        if (isFadeInBGM)
        {
            t = delta * Time.deltaTime;
            currentBGMVolume += t;
            // The target is read on every frame, so if music is switched off mid-fade it drops to
            // 0 and the fade ends on the next frame.
            if (currentBGMVolume >= bgmVolume)
            {
                currentBGMVolume = bgmVolume;
                isFadeInBGM = false;
            }
        }

    }

    /// <summary>
    /// Jumps the level back to bgmVolume and fades it down to 0, cancelling a running fade-in
    /// without finishing it; with music off, both values are 0, so Update calls cb on the next
    /// frame.
    /// </summary>
    void FadeOutBGM(CallBackMethod cb)
    {
        Debug.Log("FadeOutBGM");
        if (isFadeInBGM)
        {
            isFadeInBGM = false;
        }
        delta = bgmVolume / fadeTime;
        currentBGMVolume = bgmVolume;
        t = 0f;
        callBack = cb;
        isFadeOutBGM = true;
    }

    /// <summary>
    /// Drops the level to 0 at once and lets Update raise it to bgmVolume; a fade-out cancelled
    /// here never runs its callback.
    /// </summary>
    void FadeInBGM()
    {
        Debug.Log("FadeInBGM");
        if (isFadeOutBGM)
        {
            isFadeOutBGM = false;
        }
        delta = bgmVolume / fadeTime;
        t = 0f;
        currentBGMVolume = 0f;
        isFadeInBGM = true;
    }

    //===========================================================================
    public void PlaySwap(){
	}

	/// <summary>
	/// Plays the match clip for mode (normal, bomb or cross; any other string plays none) and then,
	/// whatever the mode, one fever layer chosen by index at half the effect level, e.g. efxVolume
	/// 0.8 gives 0.4; each sound is a fresh Sound clone under this object, so one call adds up to
	/// two children.
	/// </summary>
	public void PlayDestroy(string mode,int index){
		
        if (isEFXOn)
        {
            switch (mode)
            {
                case "normal":
                    GameObject go1 = GameObject.Instantiate(Sound) as GameObject;
                    go1.transform.parent = gameObject.transform;
                    AudioSource n = go1.GetComponent<AudioSource>();
                    n.volume = efxVolume;
                    go1.name = "Normal";
                    n.PlayOneShot(matchNormal);
                    break;

                case "bomb":
                    GameObject go2 = GameObject.Instantiate(Sound) as GameObject;
                    go2.transform.parent = gameObject.transform;
                    go2.name = "Bomb";
                    AudioSource n2 = go2.GetComponent<AudioSource>();
                    n2.volume = efxVolume;
                    n2.PlayOneShot(matchBomb);
                    break;

                case "cross":
                    GameObject go3 = GameObject.Instantiate(Sound) as GameObject;
                    go3.transform.parent = gameObject.transform;
                    go3.name = "Cross";
                    AudioSource n3 = go3.GetComponent<AudioSource>();
                    n3.volume = efxVolume;
                    n3.PlayOneShot(matchCross);
                    break;
            }

            //FEVER SOUND===========================================================        
            switch(index)
            {
                case 0:
                    GameObject go4 = GameObject.Instantiate(Sound) as GameObject;
                    go4.transform.parent = gameObject.transform;
                    go4.name = "Fever 1";
                    AudioSource n4 = go4.GetComponent<AudioSource>();
                    n4.volume = efxVolume * .5f;
                    n4.PlayOneShot(fever1);
                    break;
                case 1:
                    GameObject go5 = GameObject.Instantiate(Sound) as GameObject;
                    go5.transform.parent = gameObject.transform;
                    go5.name = "Fever 1";
                    AudioSource n5 = go5.GetComponent<AudioSource>();
                    n5.volume = efxVolume * .5f;
                    n5.PlayOneShot(fever1);
                    break;
                case 2:
                    GameObject go6 = GameObject.Instantiate(Sound) as GameObject;
                    go6.transform.parent = gameObject.transform;
                    go6.name = "Fever 2";
                    AudioSource n6 = go6.GetComponent<AudioSource>();
                    n6.volume = efxVolume * .5f;
                    n6.PlayOneShot(fever2);
                    break;
                case 3:
                    GameObject go7 = GameObject.Instantiate(Sound) as GameObject;
                    go7.transform.parent = gameObject.transform;
                    go7.name = "Fever 3";
                    AudioSource n7 = go7.GetComponent<AudioSource>();
                    n7.volume = efxVolume * .5f;
                    n7.PlayOneShot(fever3);
                    break;
                case 4:
                    GameObject go8 = GameObject.Instantiate(Sound) as GameObject;
                    go8.transform.parent = gameObject.transform;
                    go8.name = "Fever 4";
                    AudioSource n8 = go8.GetComponent<AudioSource>();
                    n8.volume = efxVolume * .5f;
                    n8.PlayOneShot(fever4);
                    break;
                case 5:
                    GameObject go9 = GameObject.Instantiate(Sound) as GameObject;
                    go9.transform.parent = gameObject.transform;
                    go9.name = "Fever 5";
                    AudioSource n9 = go9.GetComponent<AudioSource>();
                    n9.volume = efxVolume * .5f;
                    n9.PlayOneShot(fever5);
                    break;
                case 6:
                    GameObject go10 = GameObject.Instantiate(Sound) as GameObject;
                    go10.transform.parent = gameObject.transform;
                    go10.name = "Fever 6";
                    AudioSource n10 = go10.GetComponent<AudioSource>();
                    n10.volume = efxVolume * .5f;
                    n10.PlayOneShot(fever6);
                    break;
                case 7:
                    GameObject go11 = GameObject.Instantiate(Sound) as GameObject;
                    go11.transform.parent = gameObject.transform;
                    go11.name = "Fever 7";
                    AudioSource n11 = go11.GetComponent<AudioSource>();
                    n11.volume = efxVolume * .5f;
                    n11.PlayOneShot(fever7);
                    break;
                case 8:
                    GameObject go12 = GameObject.Instantiate(Sound) as GameObject;
                    go12.transform.parent = gameObject.transform;
                    go12.name = "Fever 8";
                    AudioSource n12 = go12.GetComponent<AudioSource>();
                    n12.volume = efxVolume * .5f;
                    n12.PlayOneShot(fever8);
                    break;
                default:
                    GameObject go13 = GameObject.Instantiate(Sound) as GameObject;
                    go13.transform.parent = gameObject.transform;
                    go13.name = "Fever Default";
                    AudioSource n13 = go13.GetComponent<AudioSource>();
                    n13.volume = efxVolume * .5f;
                    n13.PlayOneShot(fever8);
                    break;
            }
            //=======================================================================
        }
    }
	
	/// <summary>
	/// Plays the same sounds as the two-argument overload, except that the fever layer comes from
	/// destroyIndex, read from the board's FrenzyTimer at call time.
	/// </summary>
	public void PlayDestroy(string mode){

        if (isEFXOn)
        {
            switch (mode)
            {
                case "normal":
                    GameObject go1 = GameObject.Instantiate(Sound) as GameObject;
                    go1.transform.parent = gameObject.transform;
                    AudioSource n = go1.GetComponent<AudioSource>();
                    n.volume = efxVolume;
                    go1.name = "Normal";
                    n.PlayOneShot(matchNormal);
                    break;

                case "bomb":
                    GameObject go2 = GameObject.Instantiate(Sound) as GameObject;
                    go2.transform.parent = gameObject.transform;
                    go2.name = "Bomb";
                    AudioSource n2 = go2.GetComponent<AudioSource>();
                    n2.volume = efxVolume;
                    n2.PlayOneShot(matchBomb);
                    break;

                case "cross":
                    GameObject go3 = GameObject.Instantiate(Sound) as GameObject;
                    go3.transform.parent = gameObject.transform;
                    go3.name = "Cross";
                    AudioSource n3 = go3.GetComponent<AudioSource>();
                    n3.volume = efxVolume;
                    n3.PlayOneShot(matchCross);
                    break;
            }

            //FEVER SOUND===========================================================        
            switch(destroyIndex)
            {
                case 0:
                    GameObject go4 = GameObject.Instantiate(Sound) as GameObject;
                    go4.transform.parent = gameObject.transform;
                    go4.name = "Fever 1";
                    AudioSource n4 = go4.GetComponent<AudioSource>();
                    n4.volume = efxVolume * .5f;
                    n4.PlayOneShot(fever1);
                    break;
                case 1:
                    GameObject go5 = GameObject.Instantiate(Sound) as GameObject;
                    go5.transform.parent = gameObject.transform;
                    go5.name = "Fever 1";
                    AudioSource n5 = go5.GetComponent<AudioSource>();
                    n5.volume = efxVolume * .5f;
                    n5.PlayOneShot(fever1);
                    break;
                case 2:
                    GameObject go6 = GameObject.Instantiate(Sound) as GameObject;
                    go6.transform.parent = gameObject.transform;
                    go6.name = "Fever 2";
                    AudioSource n6 = go6.GetComponent<AudioSource>();
                    n6.volume = efxVolume * .5f;
                    n6.PlayOneShot(fever2);
                    break;
                case 3:
                    GameObject go7 = GameObject.Instantiate(Sound) as GameObject;
                    go7.transform.parent = gameObject.transform;
                    go7.name = "Fever 3";
                    AudioSource n7 = go7.GetComponent<AudioSource>();
                    n7.volume = efxVolume * .5f;
                    n7.PlayOneShot(fever3);
                    break;
                case 4:
                    GameObject go8 = GameObject.Instantiate(Sound) as GameObject;
                    go8.transform.parent = gameObject.transform;
                    go8.name = "Fever 4";
                    AudioSource n8 = go8.GetComponent<AudioSource>();
                    n8.volume = efxVolume * .5f;
                    n8.PlayOneShot(fever4);
                    break;
                case 5:
                    GameObject go9 = GameObject.Instantiate(Sound) as GameObject;
                    go9.transform.parent = gameObject.transform;
                    go9.name = "Fever 5";
                    AudioSource n9 = go9.GetComponent<AudioSource>();
                    n9.volume = efxVolume * .5f;
                    n9.PlayOneShot(fever5);
                    break;
                case 6:
                    GameObject go10 = GameObject.Instantiate(Sound) as GameObject;
                    go10.transform.parent = gameObject.transform;
                    go10.name = "Fever 6";
                    AudioSource n10 = go10.GetComponent<AudioSource>();
                    n10.volume = efxVolume * .5f;
                    n10.PlayOneShot(fever6);
                    break;
                case 7:
                    GameObject go11 = GameObject.Instantiate(Sound) as GameObject;
                    go11.transform.parent = gameObject.transform;
                    go11.name = "Fever 7";
                    AudioSource n11 = go11.GetComponent<AudioSource>();
                    n11.volume = efxVolume * .5f;
                    n11.PlayOneShot(fever7);
                    break;
                case 8:
                    GameObject go12 = GameObject.Instantiate(Sound) as GameObject;
                    go12.transform.parent = gameObject.transform;
                    go12.name = "Fever 8";
                    AudioSource n12 = go12.GetComponent<AudioSource>();
                    n12.volume = efxVolume * .5f;
                    n12.PlayOneShot(fever8);
                    break;
                default:
                    GameObject go13 = GameObject.Instantiate(Sound) as GameObject;
                    go13.transform.parent = gameObject.transform;
                    go13.name = "Fever Default";
                    AudioSource n13 = go13.GetComponent<AudioSource>();
                    n13.volume = efxVolume * .5f;
                    n13.PlayOneShot(fever8);
                    break;
            }
            //=======================================================================
        }
    }

    /// <summary>
    /// matchRandom is played only here; none of the PlayDestroy modes picks it.
    /// </summary>
    public void PlayRandom(){
        if (isEFXOn)
        {
            GameObject go = GameObject.Instantiate(Sound) as GameObject;
            go.transform.parent = gameObject.transform;
            go.name = "Random";
            AudioSource n = go.GetComponent<AudioSource>();
            n.volume = efxVolume;
            n.PlayOneShot(matchRandom);
        }
    }
    
    public void PlayCross(){
        if (isEFXOn)
        {
            GameObject go = GameObject.Instantiate(Sound) as GameObject;
            go.transform.parent = gameObject.transform;
            go.name = "Cross";
            AudioSource n = go.GetComponent<AudioSource>();
            n.volume = efxVolume;
            n.PlayOneShot(matchCross);
        }
    }
    
    public void PlayJoin(){
    }
    
    public void PlayBounce(){
    }
    
    /// <summary>
    /// Like the other single-clip players below, it does nothing while effects are off and
    /// otherwise spawns one Sound clone per call, so overlapping calls layer instead of cutting
    /// each other off.
    /// </summary>
    public void PlayFever(){
        if (isEFXOn)
        {
            GameObject go = GameObject.Instantiate(Sound) as GameObject;
            go.transform.parent = gameObject.transform;
            go.name = "FeverSound";
            AudioSource n = go.GetComponent<AudioSource>();
            n.volume = efxVolume;
            n.PlayOneShot(feverSound);
        }
    }
	
	public void PlayReady(){
        if (isEFXOn)
        {
            GameObject go = GameObject.Instantiate(Sound) as GameObject;
            go.transform.parent = gameObject.transform;
            go.name = "ReadySound";
            AudioSource n = go.GetComponent<AudioSource>();
            n.volume = efxVolume;
            n.PlayOneShot(readySound);
        }
    }
	
	public void PlayGo(){
        if (isEFXOn)
        {
            GameObject go = GameObject.Instantiate(Sound) as GameObject;
            go.transform.parent = gameObject.transform;
            go.name = "GoSound";
            AudioSource n = go.GetComponent<AudioSource>();
            n.volume = efxVolume;
            n.PlayOneShot(goSound);
        }
    }
	
	public void PlayHint(){
        if (isEFXOn)
        {
            GameObject go = GameObject.Instantiate(Sound) as GameObject;
            go.transform.parent = gameObject.transform;
            go.name = "GoSound";
            AudioSource n = go.GetComponent<AudioSource>();
            n.volume = efxVolume;
            n.PlayOneShot(hintSound);
        }
    }
	
	public void PlayLastBonus(){
        if (isEFXOn)
        {
            GameObject go = GameObject.Instantiate(Sound) as GameObject;
            go.transform.parent = gameObject.transform;
            go.name = "LastBonusSound";
            AudioSource n = go.GetComponent<AudioSource>();
            n.volume = efxVolume;
            n.PlayOneShot(lastBonusSound);
        }
    }
        
    /// <summary>
    /// Quarters the stage source's current volume, not bgmVolume, so repeated calls compound: 0.5
    /// becomes 0.125, then about 0.031; any later currentBGMVolume write, such as a fade step, sets
    /// both sources back to a common level.
    /// </summary>
    public void PlayCountDown(){
        if (isBGMOn)
        {
            stageBGM.GetComponent<AudioSource>().volume = stageBGM.GetComponent<AudioSource>().volume * 0.25f;
        }
        
        if (isEFXOn)
        {
            // Raised only when the countdown actually starts, so Pause and UnPause leave the
            // source alone otherwise.
            isCountDown = true;
            countDown.GetComponent<AudioSource>().volume = efxVolume;
            countDown.GetComponent<AudioSource>().Play();
        }
    }
    
	/// <summary>
	/// Sets a destroy time of 4 on the clone's SelfDestroy component before playing; of the effect
	/// players, only this one and PlayResultCoin make that call.
	/// </summary>
	public void PlayResultStar(){
        if (isEFXOn)
        {
            GameObject go = GameObject.Instantiate(Sound) as GameObject;
            go.transform.parent = gameObject.transform;
            go.name = "ResultStarSound";
            go.GetComponent<SelfDestroy>().SetDestroyTime(4.0f);
            AudioSource n = go.GetComponent<AudioSource>();
            n.volume = efxVolume;
            n.PlayOneShot(resultStarSound);
        }
    }
	public void PlayResultCoin(){
		if (isEFXOn)
        {
            GameObject go = GameObject.Instantiate(Sound) as GameObject;
            go.transform.parent = gameObject.transform;
            go.name = "ResultCoinSound";
            go.GetComponent<SelfDestroy>().SetDestroyTime(4.0f);
            AudioSource n = go.GetComponent<AudioSource>();
            n.volume = efxVolume;
            n.PlayOneShot(resultCoinSound);
        }
    }

    public void PlayTitleBGM(bool isFadeIn)
    {
        // The title track is marked as wanted even when music is off, so SetBGM starts it once
        // music is switched on; a playing stage track is cut at once, not faded.
        isPlayTitleBGM = true;
        if(stageBGM.GetComponent<AudioSource>().isPlaying)
        {
            StopStageBGM(false);
        }
        // A fade-out still running, of the stage track or of this one, would silence the title
        // track and then stop it.
        if (isFadeOutBGM)
        {
            isFadeOutBGM = false;
            currentBGMVolume = bgmVolume;
        }

        // Nothing happens if the title track is already playing, so a repeat call neither restarts
        // it nor starts a second fade-in.
        if (!titleBGM.GetComponent<AudioSource>().isPlaying && isBGMOn)
        {
			titleBGM.GetComponent<AudioSource>().volume = bgmVolume;
            titleBGM.GetComponent<AudioSource>().Play();
            // With a fade-in, the volume set just above is replaced by 0 in the same call, so the
            // track starts silent and rises.
            if (isFadeIn)
            {
                FadeInBGM();
            }
        }
    }

    public void StopTitleBGM(bool isFadeOut)
    {
        // The wanted flag is cleared at once, so SetBGM will not restart the track during a
        // fade-out; with isFadeOut, the source keeps playing until Update brings the shared level
        // to 0 and calls its Stop.
        isPlayTitleBGM = false;
        if (isFadeOut)
        {
            FadeOutBGM(titleBGM.GetComponent<AudioSource>().Stop);
        }
        else
        {
            titleBGM.GetComponent<AudioSource>().Stop();
        }
    }

    public void PlayStageBGM(bool isFadeIn)
    {
        // The stage track is marked as wanted even while music is off, and a playing title track
        // is cut at once; unlike PlayTitleBGM, it calls Play without first checking isPlaying.
        isPlayStageBGM = true;
        if (titleBGM.GetComponent<AudioSource>().isPlaying)
        {
            StopTitleBGM(false);
        }

        if (isBGMOn)
        {
			stageBGM.GetComponent<AudioSource>().volume = bgmVolume;
            stageBGM.GetComponent<AudioSource>().Play();
            if (isFadeIn)
            {
                FadeInBGM();
            }
        }
    }

    public void StopStageBGM(bool isFadeOut)
    {
        // Works like StopTitleBGM for the stage source; PlayTitleBGM calls it with false to cut
        // the stage track without a fade.
        isPlayStageBGM = false;
        if (isFadeOut)
        {
            FadeOutBGM(stageBGM.GetComponent<AudioSource>().Stop);
        }
        else
        {
            stageBGM.GetComponent<AudioSource>().Stop();
        }
    }

    public void Pause()
    {
        // Only the countdown source is paused; music and one-shot effects keep playing.
        if (isCountDown)
        {
            countDown.GetComponent<AudioSource>().Pause();
        }
    }

    public void UnPause()
    {
        if (isCountDown)
        {
            countDown.GetComponent<AudioSource>().Play();
        }
    }
}
