/*
 * Plays background music and sound effects through a scene-wide MusicManager singleton, which maps
 * integer ids to clips assigned in the inspector and passes them to the static SoundTool.
 * SoundTool finds or creates one AudioListener on first use and attaches one reused AudioSource
 * per channel to its GameObject: one for music and four for effects. Effects sent to different
 * channels can overlap, while a new effect on the same channel replaces the old one. Before
 * playing, MusicManager checks SettingManager's enable flags and replaces the caller's volume with
 * a fixed default. Volumes are held as 0–100 percentages and divided by 100 when written to an
 * AudioSource.
 */
using UnityEngine;
using System;

public class MusicManager : MonoBehaviour {
    /// <summary>
    /// Music ids accepted by PlayBGM; its switch ignores any other id.
    /// </summary>
    public const int BGM_CLIP_ELECTRIC_ROMEO = 1;
	public const int BGM_CLIP_BG = 2;
    public const int BGM_CLIP_MAINMENU = 3;

    /// <summary>
    /// Clips for the three music ids; a null clip makes PlaySoundBGM return null without playing
    /// anything.
    /// </summary>
    public AudioClip bgmClipElectricRomeo;
	public AudioClip bgmClipbg;
    public AudioClip bgmClipmainmenu;

    /// <summary>
    /// Sound-effect ids for PlaySE. An id only sounds on the channels (source 1–4) whose switch
    /// lists it; for example, SE_CLIP_SAND is listed only on channel 3, so PlaySE(SE_CLIP_SAND, v,
    /// 2) does nothing.
    /// </summary>
    public const int SE_CLIP_DESTROYING = 1;
    public const int SE_CLIP_FALL_GROUND = 2;
    public const int SE_CLIP_DESTROY = 3;

    public const int SE_CLIP_BOSS_SKILL = 4;
    public const int SE_CLIP_CUBE_GATHER = 5;
    public const int SE_CLIP_CUBE_GATHER_FINISH = 6;
    public const int SE_CLIP_STAR_FILL = 7;
    public const int SE_CLIP_STAGE_FAILED = 8;
    public const int SE_CLIP_STAGE_SUCCEED = 9;
    public const int SE_CLIP_CUBE_SWAP = 10;
    public const int SE_CLIP_VICTORY_STAR_PARTICLE = 11;
    public const int SE_CLIP_VICTORY_SPLASH_BULLET = 12;
    public const int SE_CLIP_VICTORY_SPLASH = 13;
    public const int SE_CLIP_MGIC_ORIG = 14;
    public const int SE_CLIP_STAGE_COMPLETE = 15;
    public const int SE_CLIP_CHAIN_OUT = 16;
    public const int SE_CLIP_WARNING = 17;
    public const int SE_CLIP_CORNS = 18;
    /// <summary>
    /// Has the same value, 18, as SE_CLIP_CORNS, so it reaches the seCorns case and plays only on
    /// channel 2.
    /// </summary>
    public const int FAIRY_GET_COINS = SE_CLIP_CORNS;
    public const int SE_CLIP_USE_CORNS = 19;
    public const int SE_CLIP_SAND = 20;
    public const int SE_CLIP_ROCK = 21;
    public const int SE_CLIP_COMPLETE = 30;
    public const int SE_CLIP_NO_MATCH = 31;

    public const int SE_CLIP_COMBO_GOOD = 32;
    public const int SE_CLIP_COMBO_GREAT = 33;
    public const int SE_CLIP_COMBO_EXCELLENT = 34;
    public const int SE_CLIP_COMBO_AMAZING = 35;
    public const int SE_CLIP_COMBO_UNBLIEVABLE = 36;

    public const int SE_CLIP_SPIN_START = 37;
    public const int SE_CLIP_SPIN_STOP = 38;
    public const int SE_CLIP_CUBE_COMBINE = 39;
    public const int SE_CLIP_BOSS_HIT = 40;

    public const int SE_CLIP_POWER_GEN = 41;
    public const int SE_CLIP_POWER_BOMB = 42;
    public const int SE_CLIP_POWER_ROW = 43;
    public const int SE_CLIP_POWER_SUPER = 44;
    public const int SE_CLIP_BOX_CRUSH = 45;
    public const int SE_CLIP_DIALOG = 46;
    public const int SE_CLIP_OUT_OF_MOVE = 47;
	public const int SE_CLIP_MATCH_SPECIAL = 48;
    public const int SE_CLIP_FLOWER_DOWNGRADE = 49;
    public const int SE_CLIP_SHOOT = 50;
	public const int SE_CLIP_SHOOT_AIM = 51;
    public const int SE_CLIP_ICE = 52;
	public const int SE_CLIP_CLOCK = 55;
	public const int SE_CLIP_BUBBLE = 56;

	/// <summary>
	/// Effect clips matched to the ids above by PlaySE's switches; seButton has no id and is played
	/// only by PlayButtonClickSound.
	/// </summary>
	public AudioClip seClipDestroying;
	public AudioClip seClipFallGround;
	public AudioClip seClipDestroy;
    public AudioClip seBossSkill;
    public AudioClip seCubeGather;
    public AudioClip seCubeGatherFinish;
    public AudioClip seStarFill;
    public AudioClip seStageFailed;
    public AudioClip seStageSucceed;
    public AudioClip seCubeSwap;
    public AudioClip seVictoryStarParticle;
    public AudioClip seVictorySplashBullet;
    public AudioClip seVictorySplash;
    public AudioClip seNoMatch;

    public AudioClip seComboGood;
    public AudioClip seComboGreat;
    public AudioClip seComboExcellent;
    public AudioClip seComboAmazing;
    public AudioClip seComboUnblievable;

    public AudioClip seSpinStart;
    public AudioClip seSpinStop;
    public AudioClip seCubeCombine;
    public AudioClip seBossHit;

    public AudioClip seMagicOrig;
    public AudioClip seStageComplete;
    public AudioClip seChainOut;
    public AudioClip seWarning;
    public AudioClip seCorns;
    public AudioClip seUseCorns;
    public AudioClip seSand;
    public AudioClip seRock;
    public AudioClip seComplete;

    public AudioClip seButton;
    public AudioClip sePowerGen;
    public AudioClip sePowerBomb;
    public AudioClip sePowerRow;
    public AudioClip sePowerSuper;
    public AudioClip seBoxCrush;
    public AudioClip seDialog;
    public AudioClip seOutMove;
	public AudioClip seMatchSpecial;
    public AudioClip seFlowerDowngrade;
    public AudioClip seShoot;
	public AudioClip seShootAim;
    public AudioClip seIce;
	public AudioClip seClock;
	public AudioClip seBubble;

	/// <summary>
	/// Set in Start, so GetInstance returns null until a MusicManager in the scene has run Start; a
	/// second MusicManager replaces it with itself when its own Start runs.
	/// </summary>
	private static MusicManager _instance;
	/// <summary>
	/// Percent volumes. Music plays at 80 (AudioSource volume 0.8) and every effect at 36 (0.36),
	/// whatever volume the callers pass.
	/// </summary>
	public const int MUSIC_BGM_VOLUM_DEFAULT = 80;
	private const int SE_VOLUME_DEFAULT = 36;

    // Use this for initialization
    void Start () {
        // Registers the singleton before the next line, which reaches PlayBGM through GetInstance.
        _instance = this;
        // The 100 passed here is replaced inside PlayBGM by 0 or MUSIC_BGM_VOLUM_DEFAULT.
        GetInstance().PlayBGM(BGM_CLIP_MAINMENU, 100);
    }

    // Update is called once per frame
    void Update () {
		
	}

	/// <summary>
	/// Returns the instance registered by Start, with no lookup or creation of its own.
	/// </summary>
	public static MusicManager GetInstance()
	{
        return _instance;
    }

    /// <summary>
    /// Starts looping music for id on the single BGM AudioSource, replacing any music already
    /// playing. The volume argument is discarded: it becomes 0 when music is disabled in settings
    /// and 80 otherwise. With 0 the clip is still assigned and played, because PlaySoundBGM accepts
    /// volume &gt;= 0. The music then runs silently, and a later SetBGMVolume can make it audible
    /// without restarting it.
    /// </summary>
    public void PlayBGM(int id, int volume)
    {
        if(!SettingManager.GetInstance().IsBGMEnable())
        {
            volume = 0;
        }
        else
        {
            volume = MUSIC_BGM_VOLUM_DEFAULT;
        }

        // An unknown id falls to default and leaves the current music playing, since nothing is
        // stopped beforehand.
        switch (id)

        {
			case BGM_CLIP_ELECTRIC_ROMEO:
				// All three music ids pass loop = true, so music repeats until stopped or
				// replaced.
				SoundTool.PlaySoundBGM(bgmClipElectricRomeo, volume, 1.0f, true);
				break;

			case BGM_CLIP_BG:
				SoundTool.PlaySoundBGM(bgmClipbg, volume, 1.0f, true);
				break;
            
            case BGM_CLIP_MAINMENU:
                SoundTool.PlaySoundBGM(bgmClipmainmenu, volume, 1.0f, true);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Stops only the music source; effects keep playing.
    /// </summary>
    public void StopBGM()
    {
        SoundTool.StopSound();
    }

    /// <summary>
    /// Stops only channel 1 (sourceSE); effects on channels 2–4 keep running.
    /// </summary>
    public void StopSound()
    {
        SoundTool.StopSE();
    }

    public void PlaySEPending(int id, int volume)
    {
    }

    /// <summary>
    /// Plays seButton on channel 1 at 36 percent unless effects are disabled, cutting off any other
    /// effect currently on that channel.
    /// </summary>
    public void PlayButtonClickSound()
    {
        if (!SettingManager.GetInstance().IsSEEnable())
        {
            return;
        }
            SoundTool.PlaySoundSE(seButton, SE_VOLUME_DEFAULT, 1.0f, false);
    }

	/// <summary>
	/// Plays the effect for id on the channel chosen by source (default 1). Each channel has its
	/// own switch of allowed ids and its own SoundTool method, so one id can sound on several
	/// channels, as the combo ids do on channels 1 to 3. A source outside 1–4, or an id not listed
	/// for that channel, plays nothing and reports nothing.
	/// </summary>
	public void PlaySE(int id, int volume, int source = 1)
    {
        // Returns before touching any AudioSource when effects are disabled, so no source is
        // created or interrupted.
        if (!SettingManager.GetInstance().IsSEEnable())
        {
            return;
        }
            
        // Overrides the caller's value. After SoundTool multiplies by soundVolume (1.0 by
        // default), the source gets 36 * 1.0 / 100 = 0.36.
        volume = SE_VOLUME_DEFAULT;

        if (source == 1)
        {

            // Channel 1 (sourceSE): combo, stage-result and block-destruction sounds, shared with
            // the button click.
            switch (id)
            {
                case SE_CLIP_COMBO_GOOD:
                    SoundTool.PlaySoundSE(seComboGood, volume, 1.0f, false);
                    break;

                case SE_CLIP_COMBO_GREAT:
                    SoundTool.PlaySoundSE(seComboGreat, volume, 1.0f, false);
                    break;

                case SE_CLIP_COMBO_EXCELLENT:
                    SoundTool.PlaySoundSE(seComboExcellent, volume, 1.0f, false);
                    break;

                case SE_CLIP_COMBO_AMAZING:
                    SoundTool.PlaySoundSE(seComboAmazing, volume, 1.0f, false);
                    break;

                case SE_CLIP_COMBO_UNBLIEVABLE:
                    SoundTool.PlaySoundSE(seComboUnblievable, volume, 1.0f, false);
                    break;
                case SE_CLIP_STAGE_COMPLETE:
                    SoundTool.PlaySoundSE(seStageComplete, volume, 1.0f, false);
                    break;

                case SE_CLIP_STAGE_SUCCEED:
                    SoundTool.PlaySoundSE(seStageSucceed, volume, 1.0f, false);
                    break;

                case SE_CLIP_DESTROYING:
                    SoundTool.PlaySoundSE(seClipDestroying, volume, 1.0f, false);
                    break;
                
			    case SE_CLIP_FALL_GROUND:
                    SoundTool.PlaySoundSE(seClipFallGround, volume, 1.0f, false);
                    break;
                
			    case SE_CLIP_DESTROY:
                    SoundTool.PlaySoundSE(seClipDestroy, volume, 1.0f, false);
                    break;
                default:
                    break;
            }
        }
        else if (source == 2)
        {
            // Channel 2 (sourceSE2): coins, warning, obstacle and result effects;
            // SE_CLIP_COMPLETE, SE_CLIP_CHAIN_OUT, SE_CLIP_WARNING, SE_CLIP_CORNS,
            // SE_CLIP_USE_CORNS and SE_CLIP_ROCK are only listed here.
            switch (id)
            {
                case MusicManager.SE_CLIP_STAGE_COMPLETE:
                    SoundTool.PlaySoundSE2(seStageComplete, volume, 1.0f, false);
                    break;
                case MusicManager.SE_CLIP_CHAIN_OUT:
                    SoundTool.PlaySoundSE2(seChainOut, volume, 1.0f, false);
                    break;
                case MusicManager.SE_CLIP_WARNING:
                    SoundTool.PlaySoundSE2(seWarning, volume, 1.0f, false);
                    break;
                case MusicManager.SE_CLIP_CORNS:
                    SoundTool.PlaySoundSE2(seCorns, volume, 1.0f, false);
                    break;
                case MusicManager.SE_CLIP_USE_CORNS:
                    SoundTool.PlaySoundSE2(seUseCorns, volume, 1.0f, false);
                    break;
                case MusicManager.SE_CLIP_ROCK:
                    SoundTool.PlaySoundSE2(seRock, volume, 1.0f, false);
                    break;
		        case MusicManager.SE_CLIP_ICE:
			        SoundTool.PlaySoundSE2(seIce, volume, 1.0f, false);
                    break;
                case MusicManager.SE_CLIP_COMPLETE:
                    Debug.Log("PlaySE enter 2222 SE_CLIP_COMPLETE");
                    SoundTool.PlaySoundSE2(seComplete, volume, 1.0f, false);
                    break;
                case MusicManager.SE_CLIP_BOSS_SKILL:
                    SoundTool.PlaySoundSE2(seBossSkill, volume, 1.0f, false);
                    break;
                case MusicManager.SE_CLIP_VICTORY_STAR_PARTICLE:
                    SoundTool.PlaySoundSE2(seVictoryStarParticle, volume, 1.0f, false);
                    break;
                case MusicManager.SE_CLIP_CUBE_SWAP:
                    SoundTool.PlaySoundSE2(seCubeSwap, volume, 1.0f, false);
                    break;
                case MusicManager.SE_CLIP_VICTORY_SPLASH_BULLET:
                    SoundTool.PlaySoundSE2(seVictorySplashBullet, volume, 1.0f, false);
                    break;
                case MusicManager.SE_CLIP_STAR_FILL:
                    SoundTool.PlaySoundSE2(seStarFill, volume, 1.0f, false);
                    break;
                case MusicManager.SE_CLIP_CUBE_GATHER_FINISH:
                    SoundTool.PlaySoundSE2(seCubeGatherFinish, volume, 1.0f, false);
                    break;


                case MusicManager.SE_CLIP_COMBO_GOOD:
                    SoundTool.PlaySoundSE2(seComboGood, volume, 1.0f, false);
                    break;

                case MusicManager.SE_CLIP_COMBO_GREAT:
                    SoundTool.PlaySoundSE2(seComboGreat, volume, 1.0f, false);
                    break;

                case MusicManager.SE_CLIP_COMBO_EXCELLENT:
                    SoundTool.PlaySoundSE2(seComboExcellent, volume, 1.0f, false);
                    break;

                case MusicManager.SE_CLIP_COMBO_AMAZING:
                    SoundTool.PlaySoundSE2(seComboAmazing, volume, 1.0f, false);
                    break;

                case MusicManager.SE_CLIP_COMBO_UNBLIEVABLE:
                    SoundTool.PlaySoundSE2(seComboUnblievable, volume, 1.0f, false);
                    break;
                case MusicManager.SE_CLIP_STAGE_SUCCEED:
                    SoundTool.PlaySoundSE2(seStageSucceed, volume, 1.0f, false);
                    break;

			default:
				break;
            }
        }
        else if(source == 3)
        {
            // Channel 3 (sourceSE3) has the widest table. It holds the only cases for
            // SE_CLIP_CUBE_GATHER, SE_CLIP_STAGE_FAILED, SE_CLIP_VICTORY_SPLASH,
            // SE_CLIP_MGIC_ORIG, SE_CLIP_SAND, SE_CLIP_NO_MATCH, both spin sounds,
            // SE_CLIP_CUBE_COMBINE, SE_CLIP_BOSS_HIT and SE_CLIP_CLOCK.
            switch (id)
            {
                case SE_CLIP_DESTROYING:
                    SoundTool.PlaySoundSE3(seClipDestroying, volume, 1.0f, false);
                    break;
                
			    case SE_CLIP_FALL_GROUND:
                    SoundTool.PlaySoundSE3(seClipFallGround, volume, 1.0f, false);
                    break;
                
			    case SE_CLIP_DESTROY:
                    SoundTool.PlaySoundSE3(seClipDestroy, volume, 1.0f, false);
                    break;
                
                case SE_CLIP_BOSS_SKILL:
                    SoundTool.PlaySoundSE3(seBossSkill, volume, 1.0f, false);
                    break;

                case SE_CLIP_CUBE_GATHER:
                    SoundTool.PlaySoundSE3(seCubeGather, volume, 1.0f, false);
                    break;

                case SE_CLIP_CUBE_GATHER_FINISH:
                    SoundTool.PlaySoundSE3(seCubeGatherFinish, volume, 1.0f, false);
                    break;

                case SE_CLIP_STAR_FILL:
                    SoundTool.PlaySoundSE3(seStarFill, volume, 1.0f, false);
                    break;

                case SE_CLIP_STAGE_FAILED:
                    SoundTool.PlaySoundSE3(seStageFailed, volume, 1.0f, false);
                    break;

                case SE_CLIP_STAGE_SUCCEED:
                    SoundTool.PlaySoundSE3(seStageSucceed, volume, 1.0f, false);
                    break;

                case SE_CLIP_CUBE_SWAP:
                    SoundTool.PlaySoundSE3(seCubeSwap, volume, 1.0f, false);
                    break;

                case SE_CLIP_VICTORY_STAR_PARTICLE:
                    SoundTool.PlaySoundSE3(seVictoryStarParticle, volume, 1.0f, false);
                    break;

                case SE_CLIP_VICTORY_SPLASH_BULLET:
                    SoundTool.PlaySoundSE3(seVictorySplashBullet, volume, 1.0f, false);
                    break;

                case SE_CLIP_VICTORY_SPLASH:
                    SoundTool.PlaySoundSE3(seVictorySplash, volume, 1.0f, false);
                    break;

                case SE_CLIP_MGIC_ORIG:
                    SoundTool.PlaySoundSE3(seMagicOrig, volume, 1.0f, false);
                    break;
                

                case SE_CLIP_SAND:
                    SoundTool.PlaySoundSE3(seSand, volume, 1.0f, false);
                    break;

                case SE_CLIP_NO_MATCH:
                    SoundTool.PlaySoundSE3(seNoMatch, volume, 1.0f, false);
                    break;

                case SE_CLIP_COMBO_GOOD:
                    SoundTool.PlaySoundSE3(seComboGood, volume, 1.0f, false);
                    break;

                case SE_CLIP_COMBO_GREAT:
                    SoundTool.PlaySoundSE3(seComboGreat, volume, 1.0f, false);
                    break;

                case SE_CLIP_COMBO_EXCELLENT:
                    SoundTool.PlaySoundSE3(seComboExcellent, volume, 1.0f, false);
                    break;

                case SE_CLIP_COMBO_AMAZING:
                    SoundTool.PlaySoundSE3(seComboAmazing, volume, 1.0f, false);
                    break;

                case SE_CLIP_COMBO_UNBLIEVABLE:
                    SoundTool.PlaySoundSE3(seComboUnblievable, volume, 1.0f, false);
                    break;

                case SE_CLIP_SPIN_START:
                    SoundTool.PlaySoundSE3(seSpinStart, volume, 1.0f, false);
                    break;

                case SE_CLIP_SPIN_STOP:
                    SoundTool.PlaySoundSE3(seSpinStop, volume, 1.0f, false);
                    break;

                case SE_CLIP_CUBE_COMBINE:
                    SoundTool.PlaySoundSE3(seCubeCombine, volume, 1.0f, false);
                    break;

                case SE_CLIP_BOSS_HIT:
                    SoundTool.PlaySoundSE3(seBossHit, volume, 1.0f, false);
                    break;

                case SE_CLIP_ICE:
                    SoundTool.PlaySoundSE3(seIce, volume, 1.0f, false);
                    break;

				case SE_CLIP_CLOCK:
					SoundTool.PlaySoundSE3(seClock, volume, 1.0f, false);
					break;
                default:
                    break;
            }
        }
        else if (source == 4)
        {
            // Channel 4 (sourceSE4): power-up, box, dialog, shooting and bubble effects;
            // SE_CLIP_ICE is also listed on channels 2 and 3.
            switch (id)
            {
                case SE_CLIP_POWER_GEN:
                    SoundTool.PlaySoundSE4(sePowerGen, volume, 1.0f, false);
                    break;

                case SE_CLIP_POWER_BOMB:
                    SoundTool.PlaySoundSE4(sePowerBomb, volume, 1.0f, false);
                    break;

                case SE_CLIP_POWER_ROW:
                    SoundTool.PlaySoundSE4(sePowerRow, volume, 1.0f, false);
                    break;

                case SE_CLIP_POWER_SUPER:
                    SoundTool.PlaySoundSE4(sePowerSuper, volume, 1.0f, false);
                    break;

                case SE_CLIP_BOX_CRUSH:
                    SoundTool.PlaySoundSE4(seBoxCrush, volume, 1.0f, false);
                    break;

		        case SE_CLIP_ICE:
			        SoundTool.PlaySoundSE4(seIce, volume, 1.0f, false);
			        break;

                case SE_CLIP_DIALOG:
                    SoundTool.PlaySoundSE4(seDialog, volume, 1.0f, false);
                    break;

                case SE_CLIP_OUT_OF_MOVE:
                    SoundTool.PlaySoundSE4(seOutMove, volume, 1.0f, false);
                    break;
			
			   case SE_CLIP_MATCH_SPECIAL:
                    SoundTool.PlaySoundSE4(seMatchSpecial, volume, 1.0f, false);
				    break;

                case SE_CLIP_FLOWER_DOWNGRADE:
                    SoundTool.PlaySoundSE4(seFlowerDowngrade, volume, 1.0f, false);
                    break;
                case SE_CLIP_SHOOT:
                    SoundTool.PlaySoundSE4(seShoot, volume, 1.0f, false);
				    break;
                case SE_CLIP_SHOOT_AIM:
                    SoundTool.PlaySoundSE4(seShootAim, volume, 1.0f, false);
                    break;
                
                case SE_CLIP_BUBBLE:
                    SoundTool.PlaySoundSE4(seBubble, volume, 1.0f, false);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Treats its argument as on or off rather than as a level. Any positive value becomes 0.36, so
    /// each existing effect source gets (int)(0.36 * 100) = 36, i.e. 0.36, while 0 mutes them.
    /// Sources not yet created are unaffected, and each later effect play sets its source back to
    /// 0.36.
    /// </summary>
    public static void SetSoundVolume(float volume)
    {
        Debug.Log("SetSoundVolume  volume=" + volume);
        if(volume > 0)
        {
            volume = 0.36f;
        }
        SoundTool.setVolumeSE((int)(volume * 100));
    }

    /// <summary>
    /// Same on/off handling for music. A positive value sets the BGM source to (int)(0.4 * 100) =
    /// 40 percent, not the 80 used by PlayBGM, and 0 silences it; the next PlayBGM call sets its
    /// own volume again.
    /// </summary>
    public static void SetBGMVolume(float volume)
    {
          Debug.Log("SetBGMVolume  volume=" + volume);
      if(volume>0)
      {
          volume = 0.4f;
      }
        SoundTool.setVolumeBGM((int)(volume * 100));
    }
}

/// <summary>
/// Static owner of the shared AudioListener and the five AudioSources. Unity's overloaded == makes
/// a destroyed listener or source compare equal to null, so the next play call looks up or creates
/// a replacement.
/// </summary>
public static class SoundTool
{
    private static AudioListener mListener = null;
    /// <summary>
    /// Global multiplier applied in every play call before the volume checks; the default 1.0
    /// leaves volumes unchanged.
    /// </summary>
    private static float mGlobalVolume = 1.0f;
    public static float soundVolume
    {
        get
        {
            return mGlobalVolume;
        }
        set
        {
            if (mGlobalVolume != value)
            {
                mGlobalVolume = value;
            }
        }
    }


    /// <summary>
    /// One source per channel, created on first use on the listener's GameObject and then reused.
    /// Each holds one clip, so a new Play on a channel cuts off the clip it was playing.
    /// </summary>
    private static AudioSource sourceBGM;
    private static AudioSource sourceSE;
    private static AudioSource sourceSE2;
    private static AudioSource sourceSE3;
    private static AudioSource sourceSE4;

	private static float _seVolume=0;
	private static float _bgmVolume=0;

    // BGM
    public static AudioSource PlaySoundBGM(AudioClip clip, float volume, float pitch, bool loop)
    {
        // volume is a 0–100 percentage. It is scaled by soundVolume here and divided by 100 when
        // assigned to the source, e.g. 80 → 0.8. Unlike the effect channels, zero passes the check
        // below, so disabled music still plays silently.
        volume *= soundVolume;

        // Make sure the clip is valid and that the sound is enabled.
        if (clip != null && volume >= 0.0f)
        {
            // Create the sound emitter
            if (mListener == null)
            {
                // Start by finding the listener in the scene
                mListener = UnityEngine.Object.FindObjectOfType(typeof(AudioListener)) as AudioListener;

                // No listener? Find a camera then.
                if (mListener == null)
                {
                    // Listener lookup order: any AudioListener in the scene, else Camera.main,
                    // else any Camera, which then gets a new AudioListener. With no camera at all,
                    // null is returned and the search runs again on the next call.
                    Camera cam = Camera.main;
                    if (cam == null) cam = UnityEngine.Object.FindObjectOfType(typeof(Camera)) as Camera;

                    // Finally, add the listener to the camera
                    if (cam != null) mListener = cam.gameObject.AddComponent<AudioListener>();
                }
            }

            // If we have a listener, it's time to play the sound
            if (mListener != null)
            {
                if(sourceBGM==null)
                {
                    // Created once and kept in the static field, so switching music reuses the
                    // same source instead of stacking new ones.
                    sourceBGM = mListener.gameObject.AddComponent<AudioSource>();
                }

                sourceBGM.pitch = pitch;
                // Music is the only channel that honours the loop argument.
                if (loop)
                {
                    sourceBGM.loop = true;
                }
                else
                {
                    sourceBGM.loop = false;
                }
                sourceBGM.clip = clip;
                sourceBGM.volume = volume / 100.0f;
                // Play starts the newly assigned clip from the beginning, even if the source was
                // already playing.
                sourceBGM.Play();

                return sourceBGM;
            }
        }
        return null;
    }

    // SE
    public static AudioSource PlaySoundSE4(AudioClip clip, float volume, float pitch, bool loop)
    {
        // Effects at or below 0.01 after scaling are skipped entirely, so a volume of 0 never
        // creates a source or interrupts the effect already on this channel.
        volume *= soundVolume;

        // Make sure the clip is valid and that the sound is enabled.
        if (clip != null && volume > 0.01f )
        {
                // Create the sound emitter
                if (mListener == null)
                {
                    // Start by finding the listener in the scene
                    mListener = UnityEngine.Object.FindObjectOfType(typeof(AudioListener)) as AudioListener;

                    // No listener? Find a camera then.
                    if (mListener == null)
                    {
                        Camera cam = Camera.main;
                        if (cam == null) cam = UnityEngine.Object.FindObjectOfType(typeof(Camera)) as Camera;

                        // Finally, add the listener to the camera
                        if (cam != null) mListener = cam.gameObject.AddComponent<AudioListener>();
                    }
                }
                // If we have a listener, it's time to play the sound
                if (mListener != null)
                {
                    if (sourceSE4 == null)
                    {
                        // Added to the same GameObject as the listener, alongside the music and
                        // other effect sources.
                        sourceSE4 = mListener.gameObject.AddComponent<AudioSource>();
                    }

                    sourceSE4.pitch = pitch;
                    // The loop argument is ignored here; effect channels never loop.
                    sourceSE4.loop = false;


                    sourceSE4.clip = clip;
			        sourceSE4.volume = volume / 100.0f ;
                    sourceSE4.Play();

                    return sourceSE4;
                }
        }
        return null;
    }

    // SE
    public static AudioSource PlaySoundSE3(AudioClip clip, float volume, float pitch, bool loop)
    {
        // Same flow as PlaySoundSE4, but for channel 3 and sourceSE3.
        volume *= soundVolume;

        // Make sure the clip is valid and that the sound is enabled.
        if (clip != null && volume > 0.01f )
        {
                // Create the sound emitter
                if (mListener == null)
                {
                    // Start by finding the listener in the scene
                    mListener = UnityEngine.Object.FindObjectOfType(typeof(AudioListener)) as AudioListener;

                    // No listener? Find a camera then.
                    if (mListener == null)
                    {
                        Camera cam = Camera.main;
                        if (cam == null) cam = UnityEngine.Object.FindObjectOfType(typeof(Camera)) as Camera;

                        // Finally, add the listener to the camera
                        if (cam != null) mListener = cam.gameObject.AddComponent<AudioListener>();
                    }
                }
                // If we have a listener, it's time to play the sound
                if (mListener != null)
                {
                    if (sourceSE3 == null)
                    {
                        sourceSE3 = mListener.gameObject.AddComponent<AudioSource>();
                    }

                    sourceSE3.pitch = pitch;
                    sourceSE3.loop = false;


                    sourceSE3.clip = clip;
                	sourceSE3.volume = volume / 100.0f ;
                    sourceSE3.Play();

                    return sourceSE3;
                }
        }
        return null;
    }

    // SE
    public static AudioSource PlaySoundSE2(AudioClip clip, float volume, float pitch, bool loop)
    {
        // Same flow as PlaySoundSE4, but for channel 2 and sourceSE2.
        volume *= soundVolume;

        // Make sure the clip is valid and that the sound is enabled.
        if (clip != null && volume > 0.01f )
        {
                // Create the sound emitter
                if (mListener == null)
                {
                    // Start by finding the listener in the scene
                    mListener = UnityEngine.Object.FindObjectOfType(typeof(AudioListener)) as AudioListener;

                    // No listener? Find a camera then.
                    if (mListener == null)
                    {
                        Camera cam = Camera.main;
                        if (cam == null) cam = UnityEngine.Object.FindObjectOfType(typeof(Camera)) as Camera;

                        // Finally, add the listener to the camera
                        if (cam != null) mListener = cam.gameObject.AddComponent<AudioListener>();
                    }
                }

                // If we have a listener, it's time to play the sound
                if (mListener != null)
                {
                    if (sourceSE2 == null)
                    {
                        sourceSE2 = mListener.gameObject.AddComponent<AudioSource>();
                    }

                    sourceSE2.pitch = pitch;
                    sourceSE2.loop = false;


                    sourceSE2.clip = clip;
			        sourceSE2.volume = volume / 100.0f ;
                    sourceSE2.Play();

                    return sourceSE2;
                }
        }
        return null;
    }

    // SE
    public static AudioSource PlaySoundSE(AudioClip clip, float volume, float pitch, bool loop)
    {
        // Same flow as PlaySoundSE4, but for channel 1 and sourceSE, which button clicks also use.
        volume *= soundVolume;

        // Make sure the clip is valid and that the sound is enabled.
        if (clip != null && volume > 0.01f)
        {
                // Create the sound emitter
                if (mListener == null)
                {
                    // Start by finding the listener in the scene
                    mListener = UnityEngine.Object.FindObjectOfType(typeof(AudioListener)) as AudioListener;

                    // No listener? Find a camera then.
                    if (mListener == null)
                    {
                        Camera cam = Camera.main;
                        if (cam == null) cam = UnityEngine.Object.FindObjectOfType(typeof(Camera)) as Camera;

                        // Finally, add the listener to the camera
                        if (cam != null) mListener = cam.gameObject.AddComponent<AudioListener>();
                    }
                }
                // If we have a listener, it's time to play the sound
                if (mListener != null)
                {
                    if (sourceSE == null)
                    {
                        sourceSE = mListener.gameObject.AddComponent<AudioSource>();
                    }

                    sourceSE.pitch = pitch;
                    sourceSE.loop = false;


                    sourceSE.clip = clip;
			        sourceSE.volume = volume / 100.0f ;
                    sourceSE.Play();

                    return sourceSE;
                }
		}
        return null;
    }

    /// <summary>
    /// Sets the music source directly from a 0–100 value, e.g. 40 → 0.4, without applying
    /// soundVolume. Before the first PlaySoundBGM call has created the source, it only logs.
    /// </summary>
    public static void setVolumeBGM(int volume)
    {
        Debug.Log("SoundTool setVolumeBGM  volume=" + volume);
        if (sourceBGM != null)
        {
            Debug.Log("SoundTool setVolumeBGM  sourceBGM!=null");
            sourceBGM.volume = volume / 100.0f;
            Debug.Log("PlaySoundBGM  sourceBGM.volume=" + sourceBGM.volume);
        }

    }

    /// <summary>
    /// Applies one 0–100 value to each of the four effect channels that exist; a channel not yet
    /// created gets its volume on its first play instead.
    /// </summary>
    public static void setVolumeSE(int volume)
    {
		if (sourceSE != null)
		{
			sourceSE.volume = volume / 100.0f;
		}
		if (sourceSE2 != null)
		{
			sourceSE2.volume = volume / 100.0f;
		}
		if (sourceSE3 != null)
		{
			sourceSE3.volume = volume / 100.0f;
		}
		if (sourceSE4 != null)
		{
			sourceSE4.volume = volume / 100.0f;
		}
    }

    /// <summary>
    /// Stops music only. The source and its clip stay in place, and the next PlaySoundBGM sets them
    /// again.
    /// </summary>
    public static void StopSound()
    {
        if (sourceBGM != null)
        {
            Debug.Log("stop bgm.");
            sourceBGM.Stop();
        }
    }

    /// <summary>
    /// Stops only channel 1; this class has no stop method for channels 2–4.
    /// </summary>
    public static void StopSE()
    {
        if (sourceSE != null)
        {
            sourceSE.Stop();
        }
    }
}
