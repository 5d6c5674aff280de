/*
 * Keeps one menu music player alive across scene loads, loading its audio prefab from Resources
 * the first time Play needs it.
 */
using UnityEngine;

public class MenuBackgroundMusic : MonoBehaviour {

    public AudioSource music;

    private static MenuBackgroundMusic instance;
    public static MenuBackgroundMusic Instance
    {
        get
        {
            // instance is only assigned here, so after the object is destroyed the next access
            // builds a new empty GameObject carrying this component.
            if (instance == null)
            {
                instance = new GameObject().AddComponent<MenuBackgroundMusic>();
            }
            return instance;
        }
    }

    private void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void Play()
    {
        if (music)
        {
            if(!music.isPlaying) music.Play();
        }
        else
        {
           var go = Instantiate(Resources.Load(GeneralVariable.PrefabName.Instance.GetMenuBackgroundMusicPrefabName()) as GameObject);
           music = go.GetComponent<AudioSource>();
           music.Play();
           music.transform.parent = transform;
        }
        music.volume = Middle.Config.Instance.Music ? 1: 0;
    }

    public void Stop()
    {
        // Destroying the source clears music, so the next Play loads the prefab again.
        if (music) Destroy(music.gameObject);
    }

    public void TurnOff()
    {
        if (music) music.Pause();
    }

    public void TurnOn()
    {
        if (music)
        {
            music.UnPause();
            music.volume = 1f;
        }
    }
}
