/*
 * Keeps one persistent overlay object alive across scenes and runs a timed reload sequence over
 * it. Reload sets the time scale back to normal, calls Open, waits one second, then asks
 * GameplayManager to start the reload. After 0.3 seconds more it calls Close and asks
 * GameplayManager to show the result.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Gameplay;

public class BlackLoading : MonoBehaviour
{
    public Text text;
    public Image image;

    /// <summary>
    /// Set by the first Awake to run; any later copy destroys its own game object.
    /// </summary>
    public static BlackLoading Instance
    {
        get;
        set;

    }

    void Awake()
    {
        if (Instance)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
        }

        DontDestroyOnLoad(gameObject);
    }

	// Use this for initialization
	void Start ()
	{
	    if (text != null)
	    {
	        text.enabled = false;
	    }
	    else
	    {
	        Debug.LogError("Text = null");
	    }
	}
	
	// Update is called once per frame
	void Update () {
	    // The object outlives scene changes, so the Canvas camera is re-pointed at Camera.main
	    // whenever it is missing.
	    if (GetComponent<Canvas>().worldCamera == null)
	    {
	        GetComponent<Canvas>().worldCamera = Camera.main;
	    }
	}

    public void Open()
    {
        
    }

    public void Close()
    {
        
    }

    void OnOpenComplete()
    {
        if (text != null)
        {
            text.enabled = true;
        }
        else
        {
            Debug.LogError("Text = null");
        }
    }


    void OnCloseComplete()
    {
        
    }

    public void Reload()
    {
        // Invoke and WaitForSeconds run on scaled time, so a paused game would otherwise never
        // reach OnReloadComplete.
        Time.timeScale = 1.0f;
        Open();
        Invoke("OnReloadComplete", 1.0f);
    }

    IEnumerator IEClose()
    {
        yield return new WaitForSeconds(2.0f);
        Close();
    }

    void OnReloadComplete()
    {
        GameplayManager.Instance.StartReload();

        StartCoroutine(IEOnReloadComplete());
    }

    IEnumerator IEOnReloadComplete()
    {
        yield return new WaitForSeconds(0.3f);
        Close();
        GameplayManager.Instance.ShowAfterReload();
    }
}
