/*
 * Sound helper held as a SingleClass singleton. IsPlay gates every sound it plays, and OnOff flips
 * it while stopping or restarting the main camera's AudioSource. Effect clips are loaded by name
 * from Resources/Music and played on an AudioSource found on, or added to, the target object,
 * which later calls then reuse.
 */
using CodeStage.AntiCheat.Storage;
using UnityEngine;

public class MusicMgr : SingleClass<MusicMgr>
{

    int music_ha_type;
    public bool IsPlay;

    public MusicMgr()
    {
        IsPlay = true;
    }

    /// <summary>
    /// A newly added source gets the anniu clip; an existing source plays whatever clip it already
    /// holds.
    /// </summary>
    public void AddClickMusic(GameObject obj)
    {
        if (IsPlay == true)
        {
            AudioSource au = obj.GetComponent<AudioSource>();
            if (au == null)
            {
                au = obj.AddComponent<AudioSource>();
                au.clip = Resources.Load("Music/anniu", typeof(AudioClip)) as AudioClip;
            }
            au.Play();
        }
    }


    public void PlayMusci(GameObject obj,string MusicName = "anniu")
    {
        if (IsPlay == true)
        {
            // No effect sound plays while GameInit reports that an ad is playing.
            if(SingleClass<GameInit>.Instance.IsPlayeAds == true)
            {
                return;
            }
            // An inactive object cannot play audio, so a new empty GameObject stands in. It is
            // destroyed once the clip has played.
            if(obj.activeSelf == false)
            {
                obj = new GameObject();
                Object.Destroy(obj, (Resources.Load("Music/"+MusicName, typeof(AudioClip)) as AudioClip).length);
            }
            AudioSource au = obj.GetComponent<AudioSource>();
            // The clip is assigned only when the source is created, so an object reused with a
            // different MusicName keeps its first clip.
            if (au == null)
            {
                au = obj.AddComponent<AudioSource>();
                au.clip = Resources.Load("Music/"+MusicName, typeof(AudioClip)) as AudioClip;
            }
            au.playOnAwake = false;
            au.Play();
        }
    }


    //开关背景音乐
    public void OnOff()
    {
        if (IsPlay == true)
        {
            IsPlay = false;
            Camera.main.GetComponent<AudioSource>().Stop();
        }
        else
        {
            IsPlay = true;
            Camera.main.GetComponent<AudioSource>().Play();

        }
    }

    //播放ha音
    public void PlayEffHa()
    {
       // Alternates ha1 and ha2 on each call. Each new helper object is named after its clip, so
       // GameObject.Find finds it next time and its AudioSource is reused.
       if(music_ha_type == 0)
       {
           GameObject haObj = GameObject.Find("ha1");
           if(haObj != null)
           {
                PlayMusci(haObj, "ha1");
           }
           else
           {
               PlayMusci(new GameObject("ha1"), "ha1");
           }
           music_ha_type = 1;

       }
       else if(music_ha_type == 1)
       {
           GameObject haObj = GameObject.Find("ha2");
           if(haObj != null)
           {
                PlayMusci(haObj, "ha2");
           }
           else
           {
               PlayMusci(new GameObject("ha2"), "ha2");
           }
           music_ha_type = 0;

       }
    }


    //背景音乐
    public void ChangeMainMusic(int type)
    {

        Camera.main.GetComponent<AudioSource>().Stop();

        // Every type loads the same UIPrefab/Music/bg clip; playback restarts only when IsPlay is
        // set.
        string m_main = "UIPrefab/Music/bg";

        if(type == 1)
        {
             m_main = "UIPrefab/Music/bg";
        }
        Camera.main.GetComponent<AudioSource>().clip = Resources.Load(m_main, typeof(AudioClip)) as AudioClip;
        if (IsPlay == true)
        {
            Camera.main.GetComponent<AudioSource>().Play();
        }
    }

}
