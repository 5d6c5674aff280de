/*
 * Owns the interface sound effects: ten AudioSources loaded from Resources prefabs and
 * instantiated as children of this object in Awake, each exposed through its own Play method.
 * Every Play method checks the sound setting and that the source exists before playing, so with
 * sound off nothing is heard. The object is kept across scene loads, and because the sources are
 * its children they survive with it.
 */
using Middle;
using GALDETRO.Core;
using UnityEngine;

public class UISoundManager : SingletonMonoBehaviour<UISoundManager>
{

    private AudioSource click, back, close, open, victory, defeat, buy, confirm, sell, denied;

    void Awake()
    {
        // Each prefab path must exist under a Resources folder; the denied source comes from the
        // Tower folder, all others from the UI folder.
        click = Instantiate(Resources.Load<AudioSource>("AudioSources/UI/sfx_ui_click"), transform);
        back = Instantiate(Resources.Load<AudioSource>("AudioSources/UI/sfx_ui_back"), transform);
        open =Instantiate(Resources.Load<AudioSource>("AudioSources/UI/sfx_ui_popup_open"), transform);
        close =Instantiate(Resources.Load<AudioSource>("AudioSources/UI/sfx_ui_popup_close"),transform);
        victory =Instantiate(Resources.Load<AudioSource>("AudioSources/UI/sfx_ui_victory"),transform);
        defeat =Instantiate(Resources.Load<AudioSource>("AudioSources/UI/sfx_ui_defeat"),transform);
        buy =Instantiate(Resources.Load<AudioSource>("AudioSources/UI/sfx_ui_buy"),transform);
        confirm =Instantiate(Resources.Load<AudioSource>("AudioSources/UI/sfx_ui_confirm"), transform);
        sell = Instantiate(Resources.Load<AudioSource>("AudioSources/UI/sfx_tower_sell"), transform);
        denied = Instantiate(Resources.Load<AudioSource>("AudioSources/Tower/sfx_tower_denied"), transform);

        // ignoreListenerPause lets these sources keep playing while AudioListener.pause is set, so
        // menus opened over a paused game still give feedback.
        click.ignoreListenerPause = true;
        back.ignoreListenerPause = true;
        open.ignoreListenerPause = true;
        close.ignoreListenerPause = true;
        victory.ignoreListenerPause = true;
        defeat.ignoreListenerPause = true;
        buy.ignoreListenerPause = true;
        confirm.ignoreListenerPause = true;
        sell.ignoreListenerPause = true;
        denied.ignoreListenerPause = true;
    }

    public void Start()
    {
        // DontDestroyOnLoad only takes effect when this is a root GameObject.
        DontDestroyOnLoad(gameObject);
    }

    public void PlayClick()
    {
        // Play restarts a source that is already playing, so rapid clicks cut the previous click
        // short.
        if (Config.Instance.Sound == true && click)
        {
            click.Play();
        }
    }

    public void PlayBack()
    {
        if (Config.Instance.Sound == true && back)
        {
            back.Play();
        }
    }

    public void PlayClose()
    {
        if (Config.Instance.Sound == true && close)
        {
            close.Play();
        }
    }

    public void PlayOpen()
    {
        if (Config.Instance.Sound == true && open)
        {
            open.Play();
        }
    }

    public void PlayVictory()
    {
        if (Config.Instance.Sound == true && victory)
        {
            victory.Play();
        }
    }

    public void PlayDefeat()
    {
        if (Config.Instance.Sound == true && defeat)
        {
            defeat.Play();
        }
    }

    public void PlayBuy()
    {
        if (Config.Instance.Sound == true && buy)
        {
            buy.Play();
        }
    }

    public void PlayConfirm()
    {
        if (Config.Instance.Sound == true && confirm)
        {
            confirm.Play();
        }
    }

    public void PlaySell()
    {
        if (Config.Instance.Sound == true && sell)
        {
            sell.Play();
        }
    }

    public void PlayDenied()
    {
        if (Config.Instance.Sound == true && denied)
        {
            denied.Play();
        }
    }
}
