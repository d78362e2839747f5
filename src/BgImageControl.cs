/*
 * Cycles the background through seasons using two stacked sprites that take turns fading out. In
 * the bg1 phase, it waits 30 seconds and then fades bg1 over 5 seconds while rain particles and
 * rain audio play, revealing thunderBg. It then puts thunderBg on top, loads the next season
 * sprite into bg1, waits 10 seconds, and fades thunderBg over 5 seconds while the new season's
 * particles play. At the end of that phase, bg1 goes back on top and the cycle repeats. The shared
 * delay and fade timers are reset at each switch, and GameControl.isThunder marks the rain phase.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class BgImageControl : MonoBehaviour
{
    public AudioSource seasonAudio;

    public List<AudioClip> seasonClip;

    public SpriteRenderer bg1;

    public SpriteRenderer thunderBg;

    public SpriteRenderer seasonTextSp;

    public Sprite[] allbgs;

    public Sprite[] seasonText;

    /// <summary>
    /// Counts completed season switches. Taken modulo 4, it picks the season; taken modulo the
    /// array lengths, it picks sprites.
    /// </summary>
    private int curIndexBg;

    private float NormalDelay = 30f;

    private float NormalFadeTime = 5f;

    private float ThunderDelay = 10f;

    private float ThunderFade = 5f;

    /// <summary>
    /// Shared by both phases, holding the wait time and fade time of whichever renderer is current;
    /// reset() clears both at each switch.
    /// </summary>
    private float curNormalDel;

    private float curNormalFade;

    /// <summary>
    /// Ensures the phase's start action runs once, on the first fading frame.
    /// </summary>
    private bool curIsStart;

    public List<ParticleSystem> particleList_spring;

    public List<ParticleSystem> particleList_summer;

    public List<ParticleSystem> particleList_fall;

    public List<ParticleSystem> particleList_winter;

    public List<ParticleSystem> particleList_rain;

    private ParticleSystem particle;

    private SpriteRenderer curBg;

    private void Start()
    {
        curBg = bg1;
        showParticle(enum_Season.spring);
        // Season ambience stops whenever AudioMgr stops music.
        AudioMgr.Event_StopMusic += delegate
        {
            seasonAudio.Stop();
        };
    }

    private void Update()
    {
        updateNormal();
        updateThunder();
    }

    private void updateNormal()
    {
        if (curBg == bg1)
        {
            if (curNormalDel < NormalDelay)
            {
                curNormalDel += Time.deltaTime;
            }
            else if (curNormalFade > NormalFadeTime)
            {
                onNormalBgEnd();
            }
            else
            {
                if (!curIsStart)
                {
                    doPlayNormalBg();
                    curIsStart = true;
                }
                curNormalFade += Time.deltaTime;
                // Alpha falls linearly from 1 to 0; for example, 2.5 seconds into the 5-second
                // fade gives 0.5.
                curBg.color = new Color(1f, 1f, 1f, 1f - curNormalFade / NormalFadeTime);
            }
        }
    }

    private void updateThunder()
    {
        if (curBg == thunderBg)
        {
            if (curNormalDel < ThunderDelay)
            {
                curNormalDel += Time.deltaTime;
            }
            else if (curNormalFade >= ThunderFade)
            {
                onThunderBgEnd();
            }
            else
            {
                if (!curIsStart)
                {
                    doPlayThunderBg();
                    curIsStart = true;
                }
                curNormalFade += Time.deltaTime;
                curBg.color = new Color(1f, 1f, 1f, 1f - curNormalFade / ThunderFade);
            }
        }
    }

    private void reset()
    {
        curNormalDel = 0f;
        curNormalFade = 0f;
        curIsStart = false;
    }

    /// <summary>
    /// Ends the rain fade: thunderBg becomes current and sits on top while bg1, now hidden beneath
    /// it, receives the next season sprite. The old season's particles are stopped before the index
    /// advances, so the correct set stops.
    /// </summary>
    public void onNormalBgEnd()
    {
        reset();
        curBg = thunderBg;
        stopParticle((enum_Season)(curIndexBg % 4));
        Debug.LogError("finish");
        bg1.sortingOrder = 0;
        thunderBg.sortingOrder = 1;
        curIndexBg++;
        bg1.sprite = allbgs[curIndexBg % allbgs.Length];
        bg1.color = Color.white;
        thunderBg.color = Color.white;
    }

    public void onThunderBgEnd()
    {
        reset();
        curBg = bg1;
        Debug.LogError("onThunderBgEnd");
        bg1.sortingOrder = 1;
        thunderBg.sortingOrder = 0;
        bg1.color = Color.white;
        thunderBg.color = Color.white;
        // The season title drops in from 20 units above only during gameplay.
        if (GameControl.isInGame)
        {
            seasonTextSp.transform.localPosition = Vector3.up * 20f;
            seasonTextSp.sprite = seasonText[curIndexBg % seasonText.Length];
            seasonTextSp.transform.GetComponent<DOTweenAnimation>().DORestart();
        }
        stopParticle(enum_Season.rain);
    }

    /// <summary>
    /// Starts the rain phase: sets the thunder flag and plays the rain particles and rain clip.
    /// </summary>
    public void doPlayNormalBg()
    {
        bg1.color = Color.white;
        thunderBg.color = Color.white;
        Debug.LogError("doPlayNomalBg ++++");
        GameControl.isThunder = true;
        showParticle(enum_Season.rain);
    }

    public void doPlayThunderBg()
    {
        bg1.color = Color.white;
        thunderBg.color = Color.white;
        Debug.LogError("doPlayThunderBg ------");
        GameControl.isThunder = false;
        // Uses the index already advanced in onNormalBgEnd, so the new season's effects start.
        showParticle((enum_Season)(curIndexBg % 4));
    }

    private void showParticle(enum_Season index)
    {
        List<ParticleSystem> list = getList(index);
        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                list[i].Play();
            }
        }
        playAudio(index);
    }

    private void stopParticle(enum_Season index)
    {
        Debug.Log(index);
        List<ParticleSystem> list = getList(index);
        if (list != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                list[i].Stop();
            }
        }
    }

    /// <summary>
    /// Returns null for any enum value outside the five handled, which callers skip.
    /// </summary>
    private List<ParticleSystem> getList(enum_Season index)
    {
        List<ParticleSystem> result = null;
        switch (index)
        {
            case enum_Season.spring:
                result = particleList_spring;
                break;
            case enum_Season.summer:
                result = particleList_summer;
                break;
            case enum_Season.fall:
                result = particleList_fall;
                break;
            case enum_Season.winter:
                result = particleList_winter;
                break;
            case enum_Season.rain:
                result = particleList_rain;
                break;
        }
        return result;
    }

    private void playAudio(enum_Season e)
    {
        if (!AudioMgr.Instance.isEnableMusic)
        {
            return;
        }
        // Clips are indexed by the enum's integer value, so seasonClip must follow the enum order.
        // The clip plays once, without looping.
        AudioClip clip = seasonClip[(int)e];
        seasonAudio.loop = false;
        seasonAudio.clip = clip;
        seasonAudio.Play();
    }
}
