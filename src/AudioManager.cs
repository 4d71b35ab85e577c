/*
 * Plays pooled AudioController objects, each owning its own AudioSource GameObject parented under
 * this persistent manager, and runs them all from Update. A play call gets a controller from
 * GetController, which reuses a released one from sourceCachePool or builds a new one. It fills
 * the controller through SetMusic or SetSound with clips loaded from Resources under "Audio/" and
 * cached in audioClipPool, then returns the controller's ID, the key in AudioControllerDic that
 * StopAudio uses. Each frame Update advances every controller's fades, target following and clip
 * sequencing, sends finished ones back to the pool and drops destroyed ones. Init must run once to
 * load settings; setting changes are written to PlayerPrefs after ten quiet seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Returned by the play methods when nothing was started (muted, or a null name), and ignored
    /// by StopAudio. IDs from idPointer start at 0, so -1 never matches a real controller.
    /// </summary>
    public const int ID_WHEN_NULL = -1;

    private bool muteSound = false;
    private float soundVolume = 1;
    private bool muteMusic = false;
    private float musicVolume = 1;
    /// <summary>
    /// Seconds counted in Update since the last setting change. Every setter puts it back to 0, so
    /// the save waits for ten seconds without further changes.
    /// </summary>
    private float saveTime=0;
    private bool needSave=false;

    /// <summary>
    /// Running sums taken by UpdateCache every 20 seconds. They give average pool and playing-list
    /// sizes, and they restart after 16 samples.
    /// </summary>
    private uint poolTotalCount;
    private uint audioTotalCount;
    private uint recordTimes;
    private float lastRecordTime;
    /// <summary>
    /// Next controller ID, taken and incremented by the AudioController constructor. Init resets it
    /// to 0.
    /// </summary>
    private int idPointer;

    /// <summary>
    /// Maps each ID to its controller. The AudioController constructor adds entries and Release
    /// removes them; a pooled controller takes a new ID when it is reused.
    /// </summary>
    [SerializeField]
    private Dictionary<int, AudioController> AudioControllerDic = new Dictionary<int, AudioController>();

    private readonly Dictionary<string,AudioClip> audioClipPool = new Dictionary<string, AudioClip>();
    /// <summary>
    /// Controllers currently in use. Slots can be null because Update nulls destroyed controllers
    /// in place. AddPlayingAudioList refills null slots and UpdateCache compacts the list.
    /// </summary>
    private readonly List<AudioController> playingAudio = new List<AudioController>();
    /// <summary>
    /// Controllers handed back by Lose, with inactive GameObjects and IsReleased set, waiting for
    /// GetController.
    /// </summary>
    private readonly Queue<AudioController> sourceCachePool = new Queue<AudioController>();

    private static AudioManager instance;
    /// <summary>
    /// The first access finds or creates the manager, so callers never need one placed in the
    /// scene.
    /// </summary>
    public static AudioManager Instance
    {
        get
        {
            CreatAudioManager();
            return instance;
        }
    }

    /// <summary>
    /// Assigns through the public properties, so any loaded value that differs from the current one
    /// sets needSave and schedules a save.
    /// </summary>
    private void LoadConfig()
    {
        MuteSound = (PlayerPrefs.GetInt(nameof(MuteSound)) > 0);
        SoundVolume = PlayerPrefs.GetFloat(nameof(SoundVolume), 1);
        MuteMusic = (PlayerPrefs.GetInt(nameof(MuteMusic)) > 0);
        MusicVolume = PlayerPrefs.GetFloat(nameof(MusicVolume), 1);
    }
    /// <summary>
    /// PlayerPrefs has no bool type, so mutes are stored as 1 or 0. The keys come from nameof and
    /// match the ones LoadConfig reads.
    /// </summary>
    private void SaveConfig()
    {
        PlayerPrefs.SetInt(nameof(MuteSound), MuteSound?1:0);
        PlayerPrefs.SetFloat(nameof(SoundVolume), SoundVolume);
        PlayerPrefs.SetInt(nameof(MuteMusic), MuteMusic ? 1 : 0);
        PlayerPrefs.SetFloat(nameof(MusicVolume), MusicVolume);
        PlayerPrefs.Save();
    }

    #region 外部

    /// <summary>
    /// 设置静音
    /// </summary>
    public bool MuteSound
    {
        get
        {
            return muteSound;
        }
        set
        {
            // An unchanged value returns early, so it neither restarts the save countdown nor
            // stops audio.
            if (muteSound == value)
            {
                return;
            }
            needSave = true;
            saveTime = 0;
            muteSound = value;
            // Unmuting starts nothing again; only muting affects playing audio.
            if (!muteSound)
            {
                return;
            }
            for (int i = 0; i < playingAudio.Count; i++)
            {
                if (playingAudio[i] != null&& !playingAudio[i].IsMusic)
                {
                    // Stop(0, true) does not fade. It moves the sequence past its last clip and
                    // turns looping off, so a non-random sound ends when its current clip runs
                    // out.
                    playingAudio[i].Stop(0, true);
                }
            }
        }
    }
    /// <summary>
    /// 设置音量
    /// </summary>
    public float SoundVolume
    {
        get
        {
            return soundVolume;
        }
        set
        {
            if (soundVolume == value)
            {
                return;
            }
            needSave = true;
            saveTime = 0;
            // Nothing clamps the value. Every sound controller multiplies it into its AudioSource
            // volume on its next OnUpdate, so running sounds follow it within a frame.
            soundVolume = value;
        }
    }

    /// <summary>
    /// 设置静音
    /// </summary>
    public bool MuteMusic
    {
        get
        {
            return muteMusic;
        }
        set
        {
            if (muteMusic == value)
            {
                return;
            }
            needSave = true;
            saveTime = 0;
            muteMusic = value;
            if (!muteMusic)
            {
                return;
            }
            for (int i = 0; i < playingAudio.Count; i++)
            {
                if (playingAudio[i] != null && playingAudio[i].IsMusic)
                {
                    // Music fades out over 2 seconds instead of being cut. With waitFinished false
                    // the controller is marked stoping, and OnUpdate lowers volumescale by
                    // deltaTime/2 each frame.
                    playingAudio[i].Stop(2, false);
                }
            }
        }
    }
    /// <summary>
    /// 音量
    /// </summary>
    public float MusicVolume
    {
        get
        {
            return musicVolume;
        }
        set
        {
            if (musicVolume == value)
            {
                return;
            }
            needSave = true;
            saveTime = 0;
            // Read live by every music controller in OnUpdate, like SoundVolume.
            musicVolume = value;
        }
    }

    /// <summary>
    /// 游戏启动后执行一次，用来初始化设置数据
    /// </summary>
    public void Init()
    {
        // IDs restart at 0 and the map is emptied, so IDs handed out before Init no longer resolve
        // in StopAudio.
        idPointer = 0;
        AudioControllerDic.Clear();

        LoadConfig();
        OnInit();
    }

    /// <summary>
    /// 保险重置方法，用来清除异常缓存数据和运行中的音频
    /// </summary>
    public void ForceReset()
    {
        // Destroys pooled controllers first, then the playing ones. Release removes their map
        // entries, and the Init at the end clears whatever is left.
        while (sourceCachePool.Count>0)
        {
            sourceCachePool.Dequeue().Release();
        }
        playingMusic = null;
        playingBGSound = null;
        for (int i = 0; i < playingAudio.Count; i++)
        {
            if (playingAudio[i]!=null)
            {
                playingAudio[i].Release();
            }
        }
        playingAudio.Clear();
        // Emptying the clip cache makes later requests load again from Resources.
        audioClipPool.Clear();
        poolTotalCount = 0;
        audioTotalCount = 0;
        recordTimes = 0;
        lastRecordTime = 0;

        Init();
    }

    /// <summary>
    /// 停止所有音频
    /// </summary>
    public void StopAll()
    {
        // Every controller, music included, fades out over one second. playingMusic and
        // playingBGSound keep their references, but IsPlayingBGM reports false once the fade
        // begins.
        for (int i = 0; i < playingAudio.Count; i++)
        {
            if (playingAudio[i] != null)
            {
                playingAudio[i].Stop(1, false);
            }
        }
    }
    /// <summary>
    /// 停止声音或音效，不要停止BGM
    /// </summary>
    /// <param name="id"></param>
    /// <param name="transitionTime"></param>
    public void StopAudio(int id, float transitionTime = 0, bool waitFinished = false)
    {
        // An unknown, released or pre-Init ID is ignored. With the defaults (0, false) the
        // controller is marked stoping with no fade time, so its next OnUpdate ends it.
        if (id==ID_WHEN_NULL)
        {
            return;
        }

        if (!AudioControllerDic.ContainsKey(id))
        {
            return;
        }
        if (AudioControllerDic[id] == null)
        {
            return;
        }
        AudioControllerDic[id].Stop(transitionTime, waitFinished);
    }

    /// <summary>
    /// 播放背景音乐
    /// </summary>
    /// <param name="clipName">音频名称</param>
    /// <param name="transitionTime">过渡时间</param>
    /// <returns>BGM的ID</returns>
    public int PlayBackGroundMusic(string clipName, float transitionTime = 1.0f)
    {
        // Muted or null requests return -1 and leave the current music alone.
        if (MuteMusic)
        {
            return ID_WHEN_NULL;
        }

        if (clipName == null)
        {
            return ID_WHEN_NULL;
        }

        // Asking for the clip already playing returns its ID without restarting. The match uses
        // EndsWith against the clip name, so "Music/Title" matches a clip named "Title".
        if (IsPlayingBGM(clipName))
        {
            return playingMusic.ID;
        }

        if (transitionTime<0)
        {
            transitionTime = 0;
        }

        // The old track fades out while the new one fades in over the same transitionTime, on two
        // separate controllers, which gives a crossfade.
        if (playingMusic!=null && playingMusic.IsMusic)
        {
            playingMusic.Stop(transitionTime, false);
        }

        playingMusic = GetController();
        // If the clip fails to load, SetMusic receives a single null clip and marks the controller
        // finished and released. Update then pools it, and the ID returned below points at a
        // silent controller.
        playingMusic.SetMusic(transitionTime, false, true, GetClip(clipName));
        return playingMusic.ID;
    }
    /// <summary>
    /// 是否在播放BGM
    /// </summary>
    public bool IsPlayingBGM()
    {
        // Reports false while the music is fading out or after a waiting stop has finished,
        // because IsPlaying excludes both states.
        if (MuteMusic)
        {
            return false;
        }
        if (playingMusic == null)
        {
            return false;
        }
        return playingMusic.IsPlaying();
    }
    /// <summary>
    /// 是否在播放BGM
    /// </summary>
    public bool IsPlayingBGM(string clipName)
    {
        if (MuteMusic)
        {
            return false;
        }
        if (playingMusic == null)
        {
            return false;
        }
        return playingMusic.IsPlaying(clipName);
    }
    /// <summary>
    /// 停止BGM
    /// </summary>
    public void StopBGM(bool waitEnd=false)
    {
        if (playingMusic==null)
        {
            return;
        }

        // With waitEnd true the current pass of the clip plays out and the 2-second fade is
        // skipped.
        playingMusic.Stop(2,waitEnd);
    }
    /// <summary>
    /// 获取当前BGM名称
    /// </summary>
    public string GetCurrBGM()
    {
        if (MuteMusic)
        {
            return null;
        }
        if (playingMusic == null)
        {
            return null;
        }
        if (!playingMusic.IsPlaying())
        {
            return null;
        }
        if (playingMusic.audioClips == null)
        {
            return null;
        }
        // CurrIdex equals audioClips.Length after Stop with waitFinished true, so the first clip's
        // name is reported instead of indexing past the end.
        if (playingMusic.CurrIdex>= playingMusic.audioClips.Length)
        {
            return playingMusic.audioClips[0].name;
        }
        return playingMusic.audioClips[playingMusic.CurrIdex].name;
    }

    public void PlayQueuedBGM(string clipName, float transitionTime = 0)
    {
        if (MuteMusic)
        {
            return;
        }
    }


    /// <summary>
    /// The single randomly spaced ambient controller. PlayRandomSound stops it and replaces it.
    /// </summary>
    private AudioController playingBGSound;

    /// <summary>
    /// 是否正在播放随机音效
    /// </summary>
    public bool IsPlayingRandomSound()
    {
        if (MuteSound)
        {
            return false;
        }
        if (playingBGSound == null)
        {
            return false;
        }
        return playingBGSound.IsPlaying();
    }

    /// <summary>
    /// 获取当前随机音效组名称
    /// </summary>
    /// <returns></returns>
    public string[] GetCurrRandomSound()
    {
        if (MuteSound)
        {
            return null;
        }
        if (playingBGSound == null)
        {
            return null;
        }
        if (!playingBGSound.IsPlaying())
        {
            return null;
        }
        if (playingBGSound.audioClips == null)
        {
            return null;
        }
        // Holds clip asset names. These can differ from the requested strings when a request
        // includes a folder path.
        string[] arrstring = new string[playingBGSound.audioClips.Length];
        for (int i = 0; i < arrstring.Length; i++)
        {
            if (playingBGSound.audioClips[i] != null)
            {
                arrstring[i] = playingBGSound.audioClips[i].name;
            }
        }
        return arrstring;
    }

    /// <summary>
    /// 随机播放一段音频，该音频播放完之后间隔一段随机时间播放另一段音频
    /// </summary>
    /// <param name="clipNames">音频名组</param>
    /// <param name="minInterval">间隔时间的最小值</param>
    /// <param name="maxInterval">间隔时间的最大值</param>
    /// <returns>该音频的id，用于停止音频</returns>
    public int PlayRandomSound(string[] clipNames,float minInterval,float maxInterval)
    {
        if (MuteSound)
        {
            return ID_WHEN_NULL;
        }
        // The previous ambient controller gets Stop(0, true) before the new one is created.
        if (playingBGSound != null)
        {
            playingBGSound.Stop(0, true);
        }

        if (clipNames == null ||clipNames.Length==0)
        {
            playingBGSound = null;
            return ID_WHEN_NULL;
        }
        // playingBGSound is set to null when no names are given, so the query methods then report
        // nothing playing.
        playingBGSound = GetController();
        // The sound is 2D, random and at volume 1. With more than one clip, random forces looping.
        // SetSound clears the interval, so SetInterval must follow it. Playback starts on the next
        // Update, so the first gap already uses these bounds: a 3 s clip with a 5–10 s interval
        // schedules the next clip 8–13 s later.
        playingBGSound.SetSound(null, Vector3.zero, 0, true, 1, true, 1, GetClip(clipNames));
        playingBGSound.SetInterval(minInterval, maxInterval);
        return playingBGSound.ID;
    }


    /// <summary>
    /// 播放声音
    /// </summary>
    /// <param name="clipName">音频名称</param>
    /// <param name="volume">音量</param>
    /// <returns>当前音效标识符</returns>
    public int PlaySound(string clipName, float volume = 1f)
    {
        if (MuteSound)
        {
            return ID_WHEN_NULL;
        }

        if (clipName == null)
        {
            return ID_WHEN_NULL;
        }

        AudioController controller = GetController();
        // A single clip turns random off and loop is false, so the sound plays once in 2D and is
        // then pooled.
        controller.SetSound(null, Vector3.zero, 0, true, 1, true, volume, GetClip(clipName));

        return controller.ID;
    }

    /// <summary>
    /// 设置音效为绑定类型
    /// </summary>
    /// <param name="clipName">音频名称</param>
    /// <param name="target">跟随的对象</param>
    /// <param name="pos">跟随的对象产生音效的位置</param>
    /// <param name="volume">音效音量</param>
    /// <returns>该音频的id，用于停止音频</returns>
    public int PlaySound(string clipName, Transform target, Vector3 pos, float volume = 1f, float pitch=1)
    {
        if (MuteSound)
        {
            return ID_WHEN_NULL;
        }

        if (clipName == null)
        {
            return ID_WHEN_NULL;
        }

        AudioController controller = GetController();
        // The sound is fully 3D (spatialBlend 1), non-random and non-looping. pos is a local
        // offset that follows target every frame.
        controller.SetSound(target, pos, 1, false, pitch, false, volume, GetClip(clipName));

        return controller.ID;
    }

    /// <summary>
    /// 设置音效为绑定类型
    /// </summary>
    /// <param name="clipName">音效</param>
    /// <param name="length">播放时间，可以为0，表示使用一个完整的音效</param>
    /// <param name="random">随机播放（play指定到该音频播放完才生效）</param>
    /// <param name="target">跟随的对象</param>
    /// <param name="pos">跟随的对象产生音效的位置</param>
    /// <param name="volume">音效音量</param>
    /// <returns></returns>
    public int PlaySound(string[] clipName, Transform target, Vector3 pos, float length = 0, bool random = false, float volume = 1f, float pitch = 1)
    {
        if (MuteSound)
        {
            return ID_WHEN_NULL;
        }

        if (clipName == null)
        {
            return ID_WHEN_NULL;
        }
        AudioController controller = GetController();
        // random only applies with more than one clip, and it then loops forever. Without random
        // and with length 0, the clips play once in order.
        controller.SetSound(target, pos, 1, random, pitch, false, volume, GetClip(clipName));
        if (length>0)
        {
            // SetRemainingLength turns looping on and cuts the sequence off after length seconds
            // with no fade. The cut-off uses scaled Time.time, while clip spacing uses real time.
            controller.SetRemainingLength(length);
        }

        return controller.ID;
    }
    #endregion

    #region 内部

    #region 公共

    /// <summary>
    /// Reuses the first manager found and logs when there are extra ones. Otherwise it builds a new
    /// GameObject; either way the object survives scene loads. AddComponent runs Awake, which sets
    /// instance to the same component before the assignment below.
    /// </summary>
    private static void CreatAudioManager()
    {
        if (instance == null)
        {
            AudioManager[] audioManager = FindObjectsOfType<AudioManager>();
            if (audioManager != null && audioManager.Length > 0)
            {
                instance = audioManager[0];
                DontDestroyOnLoad(instance.gameObject);
                if (audioManager.Length > 1)
                {
                    Debug.Log("场景中存在多余的AudioManager");
                }
            }
            else
            {
                GameObject gameObject = new GameObject(nameof(AudioManager));
                DontDestroyOnLoad(gameObject);
                instance = gameObject.AddComponent<AudioManager>();
            }
        }
    }

    private void Awake()
    {
        // Only the first manager to wake claims instance; a later one leaves it unchanged.
        if (instance == null)
        {
            instance= this;
            DontDestroyOnLoad(gameObject);
        }
        OnAwake();
    }
    private void OnAwake()
    {
    }
    private void OnInit()
    {
    }
    private void Update()
    {
        // Destroyed controllers are nulled in place rather than removed, which keeps indices
        // stable during the loop. Finished or released ones go to Lose, which removes them and
        // pools them.
        for (int i = 0; i < playingAudio.Count; i++)
        {
            if (playingAudio[i] != null)
            {
                playingAudio[i].OnUpdate(Time.deltaTime);
                if (playingAudio[i].IsDestroyed)
                {
                    playingAudio[i] = null;
                }else if ((playingAudio[i].IsPlayFinished ||playingAudio[i].IsReleased)) 
                {
                    Lose(playingAudio[i]);
                    i--;
                }
            }
        }
        UpdateCache(Time.deltaTime);
        if (needSave)
        {
            saveTime += Time.deltaTime;
            // Counts scaled deltaTime, so a save happens after ten seconds with no further setting
            // change.
            if (saveTime>10)
            {
                SaveConfig();
                needSave = false;
                saveTime = 0;
            }
        }
    }
    /// <summary>
    /// Builds five controllers and sends each through Lose, which disables them and queues them in
    /// the pool.
    /// </summary>
    private void PerLoad()
    {
        for (int i = 0; i < 5; i++)
        {
            Lose(CreatAudioController());
        }
    }
    /// <summary>
    /// 缓存容积处理
    /// </summary>
    private void UpdateCache(float deltaTime)
    {
        // Runs at most once every 20 real seconds. The current sample is added before comparing,
        // so sizes are checked against an average that includes them.
        if (Time.realtimeSinceStartup- lastRecordTime<20)
        {
            return;
        }
        lastRecordTime = Time.realtimeSinceStartup;
        recordTimes++;
        poolTotalCount += (uint)sourceCachePool.Count;
        audioTotalCount += (uint)playingAudio.Count;
        // The average is truncated to int before scaling. Example: pool sizes summing 8 over 4
        // samples give 2 × 1.25 = 2.5, so a pool of 4 exceeds it and 4/4 = 1 controller is
        // destroyed. A pool under 4 never shrinks because count rounds to 0.
        if (sourceCachePool.Count > (int)(poolTotalCount / recordTimes)*1.25f)
        {
            int count = sourceCachePool.Count / 4;
            for (int i = 0; i < count; i++)
            {
                sourceCachePool.Dequeue().Release();
            }
        }

        if (playingAudio.Count>(int)(audioTotalCount / recordTimes) * 1.25f)
        {
            // Compacts the null slots left by Update when the list is above 1.25 times its average
            // size.
            playingAudio.RemoveAll(a=> { return a==null; });
        }

        // Resets after 16 samples, about 320 seconds, so the averages follow recent use. The next
        // sample's average equals the current size, so nothing is trimmed on that pass.
        if (recordTimes > 15)
        {
            poolTotalCount = 0;
            audioTotalCount = 0;
            recordTimes = 0;
        }
    }

    /// <summary>
    /// The Contains check stops duplicates. Null slots are filled before the list grows.
    /// </summary>
    AudioController AddPlayingAudioList(AudioController audioController)
    {
        if (playingAudio.Contains(audioController))
        {
            return audioController;
        }
        for (int i = 0; i < playingAudio.Count; i++)
        {
            if (playingAudio[i] == null)
            {
                playingAudio[i] = audioController;
                return audioController;
            }
        }
        playingAudio.Add(audioController);
        return audioController;
    }

    #endregion

    #region 背景音乐

    private AudioController playingMusic;

    #endregion

    #region 音效

    #endregion

    #region 随机音效


    /// <summary>
    /// 获取音频控制器，控制器从缓存中获取，没有缓存则创建
    /// </summary>
    AudioController GetController()
    {
        // Rotates through the queue once and takes the first released controller; the others go
        // back in the same order. The controller is listed as playing but not yet configured, and
        // SetMusic or SetSound clears IsReleased. A reused one takes a new ID, so an ID kept after
        // its sound ended cannot reach a later sound.
        if (sourceCachePool.Count==0)
        {
            return AddPlayingAudioList(CreatAudioController());
        }
        int count = sourceCachePool.Count;
        for (int i = 0; i < count; i++)
        {
            AudioController controller = sourceCachePool.Dequeue();
            if (controller.IsReleased)
            {
                AudioControllerDic.Remove(controller.ID);
                controller.ID = idPointer++;
                AudioControllerDic.Add(controller.ID, controller);
                return AddPlayingAudioList(controller);
            }
            sourceCachePool.Enqueue(controller);
        }
        return AddPlayingAudioList(CreatAudioController());
    }

    /// <summary>
    /// 控制器失活
    /// </summary>
    private void Lose(AudioController audioController)
    {
        // Removes the controller from the playing list first. Null or destroyed controllers stop
        // there; live ones are pooled once and disabled.
        if (playingAudio.Contains(audioController))
        {
            playingAudio.Remove(audioController);
        }
        if (audioController == null || audioController.IsDestroyed)
        {
            return;
        }
        if (!sourceCachePool.Contains(audioController))
        {
            sourceCachePool.Enqueue(audioController);
        }
        audioController.SetDisable();
    }
    #endregion

    #region sound和music通用
    /// <summary>
    /// 获取单个clip
    /// </summary>
    private AudioClip GetClip(string cname)
    {
        // A cached clip is returned directly. A miss or a null entry loads from Resources, and a
        // failed load caches nothing, so every later request retries and logs the error again.
        if (cname == null)
        {
            return null;
        }
        if (audioClipPool.ContainsKey(cname))
        {
            if (audioClipPool[cname] != null)
            {
                return audioClipPool[cname];
            }
        }
        if (CreatAudioClip(cname))
        {
            return audioClipPool[cname];
        }
        return null;
    }

    /// <summary>
    /// 获取clip组
    /// </summary>
    private AudioClip[] GetClip(string[] names)
    {
        if (names == null)
        {
            return null;
        }
        // Names that fail to load are dropped. The array can therefore be shorter than names and
        // its indices may not line up with it. If nothing loads, the result is null.
        Queue<AudioClip> queue = new Queue<AudioClip>();
        for (int i = 0; i < names.Length; i++)
        {
            if (GetClip(names[i]) != null)
            {
                queue.Enqueue(GetClip(names[i]));
            }
        }
        if (queue.Count == 0)
        {
            return null;
        }

        return queue.ToArray();
    }



    /// <summary>
    /// 创建一个AudioClip，并加入到audioClipPool中
    /// </summary>
    /// <param name="name"></param>
    /// <returns>是否读取成功</returns>
    private bool CreatAudioClip(string name)
    {
        // The path is relative to a Resources folder, under its "Audio" subfolder.
        AudioClip audioClip = Resources.Load<AudioClip>("Audio/" + name);
        if (audioClip == null)
        {
            Debug.Log(audioClip);
            Debug.LogError("读取音频资源失败："+name);
            return false;
        }

        if (audioClipPool.ContainsKey(name))
        {
            audioClipPool[name] = audioClip;
        }
        else
        {
            audioClipPool.Add(name, audioClip);
        }

        return true;
    }

    /// <summary>
    /// 创建一个控制器
    /// </summary>
    /// <returns></returns>
    private AudioController CreatAudioController()
    {
        // The constructor registers the ID in AudioControllerDic and creates the AudioSource
        // GameObject.
        return new AudioController(this);
    }
    #endregion
    #endregion
    /// <summary>
    /// Drives one AudioSource through a list of clips. It sequences the clips by real-time
    /// deadlines, fades volume in and out with volumescale, and can follow a Transform.
    /// </summary>
    [System.Serializable]
    private class AudioController
    {
        internal int ID;

        private AudioSource audioSource;

        private bool playing;

        /// <summary>
        /// endTime is the real time at which the current clip plus its gap ends. stopTime is the
        /// Time.time cut-off from SetRemainingLength, and 0 means none.
        /// </summary>
        private float endTime;
        private float stopTime;
        internal AudioClip[] audioClips { get; private set; }
        internal float minDistance
        {
            get
            {
                return audioSource.minDistance;
            }
            set
            {
                audioSource.minDistance = value;
            }
        }
        internal float maxDistance
        {
            get
            {
                return audioSource.maxDistance;
            }
            set
            {
                audioSource.maxDistance = value;
            }
        }
        internal float spatialBlend
        {
            get
            {
                return audioSource.spatialBlend;
            }
            set
            {
                audioSource.spatialBlend = value;
            }
        }
        internal float pitch
        {
            get
            {
                return audioSource.pitch;
            }
            set
            {
                audioSource.pitch = value;
            }
        }
        internal bool mute
        {
            get
            {
                return audioSource.mute;
            }
            set
            {
                audioSource.mute = value;
            }
        }

        private Transform target;
        private Vector3 pos;

        private bool random;
        private bool loop;

        /// <summary>
        /// stoping marks a fade-out in progress. volumescale is the 0 to 1 fade factor multiplied
        /// into the volume.
        /// </summary>
        private bool stoping;
        private float volumescale;


        internal AudioController(AudioManager audioManager)
        {
            // Parenting uses the static instance, so AudioManager.instance must be set before any
            // controller is built.
            ID = audioManager.idPointer++;
            audioManager.AudioControllerDic.Add(ID, this);

            IsPlayFinished = false;
            IsDestroyed = false;
            GameObject gameObject = new GameObject("AudioPlayer");
            audioSource = gameObject.AddComponent<AudioSource>();
            audioSource.transform.SetParent(AudioManager.instance.transform, false);
            audioSource.playOnAwake = false;
            audioSource.loop = false;
        }

        /// <summary>
        /// Index into audioClips. It is -1 before a sound's first clip and can equal Length after a
        /// waiting stop.
        /// </summary>
        internal int CurrIdex { get; private set; }

        /// <summary>
        /// 是否播放完成（完成时不循环）
        /// </summary>
        internal bool IsPlayFinished { get; private set; }

        internal bool IsDestroyed { get; private set; }

        internal bool IsMusic { get; private set; }

        internal bool IsReleased { get; private set; }

        internal float TransitionTime { get; private set; }

        internal float Volume { get; private set; }

        internal float MinInterval { get; private set; }

        internal float MaxInterval { get; private set; }

        internal float StartTime { get; private set; }

        /// <summary>
        /// 设置音乐
        /// </summary>
        /// <param name="transitionTime">过渡时间</param>
        /// <param name="random">随机播放</param>
        /// <param name="audioClips">音频列表</param>
        internal void SetMusic(float transitionTime, bool random, bool loop, params AudioClip[] audioClips)
        {
            // Empty input marks the controller finished and released, so Update returns it to the
            // pool.
            if (audioClips == null || audioClips.Length == 0 || audioClips[0] == null)
            {
                audioSource.Stop();
                IsPlayFinished = true;
                IsReleased = true;
                return;
            }

            stopTime = 0;
            IsPlayFinished = false;
            IsReleased = false;
            target = null;
            // Starting volumescale at 0 makes the music fade in. With a 1 s transition at 60 fps
            // it gains 1/60 per frame and reaches full volume after about 60 frames; a transition
            // of 0 jumps straight to 1.
            volumescale = 0;
            Volume = 1;

            StartTime = Time.realtimeSinceStartup;
            IsMusic = true;
            audioSource.loop = true;
            loop = true;
            stoping = false;
            pitch = 1;
            audioSource.spatialBlend = 0;
            audioSource.loop = true;
            pos = Vector3.zero;
            CurrIdex = 0;
            TransitionTime = transitionTime;
            if (audioClips.Length > 1)
            {
                this.random = random;
            }
            else
            {
                this.random = false;
            }
            // This tests the parameter, not the field, so a random request forces looping even
            // when a single clip turned this.random off.
            if (random)
            {
                this.loop = true;
            }
            else
            {
                this.loop = loop;
            }
            this.audioClips = audioClips;
            // Plays audioClips[0] at once. Because looping music skips the sequencing in OnUpdate,
            // the AudioSource loop alone repeats that clip.
            Play();
        }


        /// <summary>
        /// 设置音效
        /// </summary>
        /// <param name="target">跟随对象</param>
        /// <param name="pos">跟随对象坐标</param>
        /// <param name="space3d">音源模式</param>
        /// <param name="random">随机播放</param>
        /// <param name="pitch">音调</param>
        /// <param name="volume">音效</param>
        /// <param name="audioClips">音频列表</param>
        internal void SetSound(Transform target, Vector3 pos, float space3d, bool random, float pitch, bool loop, float volume, params AudioClip[] audioClips)
        {
            if (audioClips == null || audioClips.Length == 0 || audioClips[0] == null)
            {
                audioSource.Stop();
                IsPlayFinished = true;
                IsReleased = true;
                return;
            }
            // The interval is cleared on every reuse, so callers that need gaps call SetInterval
            // afterwards.
            SetInterval(0, 0);
            stopTime = 0;
            endTime = 0;
            IsPlayFinished = false;
            IsReleased = false;
            volumescale = 0;
            stoping = false;
            TransitionTime = 0;
            IsMusic = false;
            // There is no Play call here. On the first OnUpdate, endTime has already passed, so
            // CurrIdex goes from -1 to 0 (or a random index is picked) and Play starts the sound.
            CurrIdex = -1;
            StartTime = Time.realtimeSinceStartup;
            this.target = target;
            this.pos = pos;

            audioSource.loop = false;
            this.audioClips = audioClips;

            if (audioClips.Length > 1)
            {
                this.random = random;
            }
            else
            {
                this.random = false;
            }

            if (random)
            {
                this.loop = true;
            }
            else
            {
                this.loop = loop;
            }
            this.pitch = pitch;
            audioSource.spatialBlend = space3d;
            Volume = volume;

            // Three placements: no target uses pos in world space, a zero offset sits on the
            // target, and any other offset is scaled by lossyScale before TransformPoint.
            // TransformPoint applies scale too, so offset (1,0,0) on a target of uniform scale 2
            // lands 4 units along its x axis.
            if (target == null)
            {
                audioSource.transform.position = pos;
            }
            else if (pos == Vector3.zero)
            {
                this.pos = Vector3.zero;
                audioSource.transform.position = target.position;
            }
            else
            {
                this.pos = new Vector3(pos.x * target.lossyScale.x, pos.y * target.lossyScale.y, pos.z * target.lossyScale.z);
                audioSource.transform.position = target.TransformPoint(this.pos);
            }
        }

        internal void SetInterval(float minInterval, float maxInterval)
        {
            MinInterval = minInterval;
            MaxInterval = maxInterval;
        }

        /// <summary>
        /// Empty input, or a null first clip, leaves the current clips unchanged.
        /// </summary>
        internal void SetAudioClips(params AudioClip[] audioClips)
        {
            if (audioClips == null || audioClips.Length == 0 || audioClips[0] == null)
            {
                return;
            }
            this.audioClips = audioClips;
        }

        internal void SetOther()
        {

        }

        /// <summary>
        /// Clears the clips and target and marks the controller released so GetController can reuse
        /// it. The source is stopped, moved back under the manager and deactivated; Play
        /// reactivates it.
        /// </summary>
        internal void SetDisable()
        {
            audioClips = null;
            target = null;
            pos = Vector3.zero;
            IsReleased = true;
            if (audioSource!=null)
            {
                audioSource.Stop();
                audioSource.transform.SetParent(AudioManager.instance.transform);
                audioSource.transform.localPosition = Vector3.zero;
                audioSource.gameObject.SetActive(false);
            }
        }

        internal void OnUpdate(float deltaTime)
        {
            // If the AudioSource is gone, the controller releases itself, and Update nulls its
            // slot on this frame.
            if (!IsValid())
            {
                IsDestroyed = true;
                Release();
                playing = false;
                return;
            }
            // Moves the source to the target every frame, using the offset already scaled in
            // SetSound.
            if (target!=null)
            {
                if (pos == Vector3.zero)
                {
                    audioSource.transform.position = target.position;
                }
                else
                {
                    audioSource.transform.position = target.TransformPoint(pos);
                }
            }

            if (stoping)
            {
                // The fade-out ends when volumescale reaches 0, or at once when TransitionTime is
                // 0. Marking it finished lets Update pool it. Example: with TransitionTime 2 and
                // 0.5 s frames the factor steps 1, 0.75, 0.5, 0.25, 0.
                if (TransitionTime == 0 || volumescale <= 0)
                {
                    volumescale = 0;
                    audioSource.volume = 0;
                    IsPlayFinished = true;
                    return;
                }
                // Reads the manager's current volume each frame, so setting changes apply during
                // fades too.
                audioSource.volume = Volume * (IsMusic ? AudioManager.instance.MusicVolume : AudioManager.instance.SoundVolume) * volumescale;
                volumescale -= deltaTime / TransitionTime;
            }
            else
            {
                // Starts a fade using the stored TransitionTime once the SetRemainingLength
                // cut-off passes.
                if (stopTime>0 && Time.time> stopTime)
                {
                    Stop(TransitionTime, false);
                }

                if (TransitionTime == 0 || volumescale >= 1)
                {
                    volumescale = 1;
                }
                else
                {
                    volumescale += deltaTime / TransitionTime;
                }
                audioSource.volume = Volume * (IsMusic ? AudioManager.instance.MusicVolume : AudioManager.instance.SoundVolume) * volumescale;

                // Finished controllers and looping music skip clip sequencing.
                if (IsPlayFinished || (IsMusic && loop))
                {
                    return;
                }


                if (Time.realtimeSinceStartup >= endTime)
                {
                    if (random && loop)
                    {
                        // The int overload of Random.Range excludes the maximum, so 3 clips give
                        // 0, 1 or 2. The same clip can repeat.
                        CurrIdex = UnityEngine.Random.Range(0, audioClips.Length);
                        Play();
                    }
                    else
                    {
                        // Moves to the next clip in order. At the end it wraps to 0 when looping;
                        // otherwise it finishes.
                        CurrIdex++;
                        if (CurrIdex < audioClips.Length)
                        {
                            Play();
                        }
                        else
                        {
                            if (loop)
                            {
                                CurrIdex = 0;
                                Play();
                            }
                            else
                            {
                                IsPlayFinished = true;
                                playing = false;
                            }
                        }
                    }
                }
            }
        }

        private void Play()
        {
            // This guard covers the CurrIdex == Length state left by a waiting stop.
            if (CurrIdex >= audioClips.Length||audioClips[CurrIdex]==null)
            {
                return;
            }
            playing = true;
            audioSource.gameObject.SetActive(true);
            audioSource.clip = audioClips[CurrIdex];
            // endTime is the clip length plus a gap. The float Random.Range includes both ends, so
            // a 2.5 s clip with a 1–3 s interval moves on 3.5–5.5 real seconds later.
            if (MinInterval == MaxInterval)
            {
                endTime = Time.realtimeSinceStartup + audioClips[CurrIdex].length + MinInterval;
            }
            else
            {
                endTime = Time.realtimeSinceStartup + audioClips[CurrIdex].length + Random.Range(MinInterval, MaxInterval);
            }
            audioSource.Play();
        }

        /// <summary>
        /// There are two stop modes. waitFinished ends the sequence when the current clip finishes;
        /// otherwise the controller fades out from its current volumescale over transitionTime.
        /// </summary>
        internal void Stop(float transitionTime, bool waitFinished)
        {
            playing = false;
            TransitionTime = transitionTime;
            if (waitFinished && audioClips != null)
            {
                CurrIdex = audioClips.Length;
                audioSource.loop = false;
                // Sets the deadline to the time left in the current clip. Example: a 10 s clip at
                // 4 s ends 6 s from now, and the next advance passes the last index.
                endTime = Time.realtimeSinceStartup + (audioSource.clip.length - (audioSource.time % audioSource.clip.length));
                loop = false;
            }
            else
            {
                stoping = true;
            }
        }

        /// <summary>
        /// Forces looping so the clip sequence repeats until the cut-off. The default
        /// transitionTime of 0 then ends it on the next update with no fade.
        /// </summary>
        internal void SetRemainingLength(float l,float transitionTime=0)
        {
            TransitionTime = transitionTime;
            stopTime = Time.time+l;
            loop = true;
        }

        private bool IsValid()
        {
            if (IsDestroyed)
            {
                return false;
            }
            // A Unity object destroyed elsewhere compares equal to null, so this also catches an
            // AudioSource GameObject removed from outside.
            if (audioSource == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Destroys the GameObject and unregisters the ID. IsDestroyed then stops reuse, and Update
        /// nulls the playing slot.
        /// </summary>
        internal void Release()
        {
            playing = false;
            IsDestroyed = true;
            if (audioSource != null)
            {
                GameObject.Destroy(audioSource.gameObject);
            }
            if (AudioManager.instance.AudioControllerDic.ContainsKey(ID))
            {
                AudioManager.instance.AudioControllerDic.Remove(ID);
            }
            target = null;
            audioClips = null;
        }

        internal bool IsPlaying()
        {
            // Reports false during a fade-out even while the AudioSource is still audible.
            return !IsDestroyed && !stoping && !IsPlayFinished && audioSource.isPlaying;
        }
        internal bool IsPlaying(string clipName)
        {
            // The match succeeds when the requested name ends with the current clip's name.
            return !IsDestroyed && !stoping && !IsPlayFinished && (clipName.EndsWith(audioSource.clip.name)) && audioSource.isPlaying;
        }
    }
}
