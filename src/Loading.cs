/*
 * Keeps one persistent loading overlay that shows and hides in one of five styles. The fill and
 * Alpha styles work by setting a status that Update advances each frame, using countTime measured
 * in unscaled seconds. The Trapdoor style hands the motion to DOTween tweens instead. Every scene
 * load calls HideLoading through the sceneLoaded subscription. Reload shows the overlay, starts
 * the GameplayManager reload once showing has had time to finish, and then hides the overlay
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Gameplay;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
    enum LoadingStatus
    {
        Show, Hide, None
    }

    public enum LoadingType
    {
        Fill360, Fill180, Fill90, Alpha, Trapdoor
    }

    public LoadingType loadingType;

    public Text text;
    public Image imageFill;

    public Image trapdoorTop;
    public Image trapdoorBot;

    public Vector3 trapdoorTopOpenPos;
    public Vector3 trapdoorTopClosePos;
    public Vector3 trapdoorBotOpenPos;
    public Vector3 trapdoorBotClosePos;

    public static Loading Instance
    {
        get;
        set;

    }

    /// <summary>
    /// Show or Hide makes Update animate; the animation sets it back to None once the value reaches
    /// its end.
    /// </summary>
    private LoadingStatus loadingStatus;
    public float timeShow = 0.5f;
    public float timeHide = 0.5f;
    /// <summary>
    /// Unscaled seconds since the last ShowLoading or HideLoading reset it to zero.
    /// </summary>
    private float countTime;
    /// <summary>
    /// Both values start at 1, meaning fully shown, so a Show only animates after a Hide has
    /// brought the value below 1.
    /// </summary>
    private float fillAmount = 1f;
    private float alpha = 1f;

    Canvas canvas;

    void Awake()
    {
        if (Instance)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;
        DontDestroyOnLoad(gameObject);

        // Only reached by the surviving instance, so each scene load calls HideLoading once.
        SceneManager.sceneLoaded += SceneManager_sceneLoaded;
    }

    void SceneManager_sceneLoaded(Scene loadedScene, LoadSceneMode loadMode)
    {
        HideLoading();
    }

    // Use this for initialization
    void Start()
    {
        canvas = GetComponent<Canvas>();
        loadingStatus = LoadingStatus.None;

        // Only the radial styles change the Image setup; Alpha and Trapdoor keep the image as
        // configured.
        switch (loadingType)
        {
            case LoadingType.Fill360:
                imageFill.type = Image.Type.Filled;
                imageFill.fillMethod = Image.FillMethod.Radial360;
                break;
            case LoadingType.Fill180:
                imageFill.type = Image.Type.Filled;
                imageFill.fillMethod = Image.FillMethod.Radial180;
                break;
            case LoadingType.Fill90:
                imageFill.type = Image.Type.Filled;
                imageFill.fillMethod = Image.FillMethod.Radial90;
                break;
            default:
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        UpdateCamera();

        // Loading trapdoor.
        if (loadingType == LoadingType.Trapdoor)
        {
            return;
        }

        // Loading sprite
        if (ReferenceEquals(imageFill, null))
        {
            Debug.LogError("Sprite loading is null.");
            return;
        }

        switch (loadingStatus)
        {
            case LoadingStatus.Show:
                UpdateShowFillLoading();
                break;
            case LoadingStatus.Hide:
                UpdateHideFillLoading();
                break;
            default:
                break;
        }
    }

    void UpdateShowFillLoading()
    {
        switch (loadingType)
        {
            case LoadingType.Alpha:
                UpdateShowLoadingAlpha();
                break;
            default:
                UpdateShowLoadingFill();
                break;
        }
    }

    void UpdateHideFillLoading()
    {
        switch (loadingType)
        {
            case LoadingType.Alpha:
                UpdateHideLoadingAlpha();
                break;
            default:
                UpdateHideLoadingFill();
                break;
        }
    }

    void UpdateShowLoadingFill()
    {
        if (fillAmount < 1f)
        {
            // Unscaled time keeps the animation running while Time.timeScale is 0.
            countTime += Time.unscaledDeltaTime;
            // Example: with timeShow 0.5, after 0.25 seconds fillAmount is 0.5; once it passes 1
            // it is clamped and the status becomes None.
            fillAmount = countTime / timeShow;
            if (fillAmount > 1f)
            {
                fillAmount = 1f;
                loadingStatus = LoadingStatus.None;
            }

            imageFill.fillAmount = fillAmount;
        }
    }

    void UpdateShowLoadingAlpha()
    {
        if (alpha < 1f)
        {
            countTime += Time.unscaledDeltaTime;
            alpha = countTime / timeShow;
            if (alpha > 1f)
            {
                alpha = 1f;
                loadingStatus = LoadingStatus.None;
            }

            // The colour is rebuilt as white with the new alpha, replacing any tint on the image.
            imageFill.color = new Color(1f, 1f, 1f, alpha);
        }
    }

    void ShowLoadingTrapdoor()
    {
        // The doors are activated first because finishing a hide deactivates them.
        trapdoorTop.gameObject.SetActive(true);
        trapdoorBot.gameObject.SetActive(true);

        trapdoorTop.transform.DOLocalMove(trapdoorTopClosePos, timeShow);
        trapdoorBot.transform.DOLocalMove(trapdoorBotClosePos, timeShow);
    }

    void UpdateHideLoadingFill()
    {
        if (fillAmount > 0f)
        {
            countTime += Time.unscaledDeltaTime;
            // Example: with timeHide 0.5 and countTime 0.2, fillAmount is (0.5 - 0.2) / 0.5 = 0.6.
            fillAmount = (timeHide - countTime) / timeHide;
            if (fillAmount < 0f)
            {
                fillAmount = 0f;
                loadingStatus = LoadingStatus.None;
            }

            imageFill.fillAmount = fillAmount;
        }
    }

    void UpdateHideLoadingAlpha()
    {
        if (alpha > 0f)
        {
            countTime += Time.unscaledDeltaTime;
            // The fade uses half of timeHide: with timeHide 0.5 and countTime 0.125, alpha is
            // (0.25 - 0.125) / 0.25 = 0.5, and it reaches 0 at 0.25 seconds.
            alpha = (timeHide / 2f - countTime) / (timeHide / 2f);
            if (alpha < 0f)
            {
                alpha = 0f;
                loadingStatus = LoadingStatus.None;
            }

            imageFill.color = new Color(1f, 1f, 1f, alpha);
        }
    }

    void HideLoadingTrapdoor()
    {
        trapdoorTop.transform.DOLocalMove(trapdoorTopOpenPos, timeHide);
        // Only the bottom tween has the completion callback; both tweens share timeHide, so both
        // doors arrive before they are deactivated.
        trapdoorBot.transform.DOLocalMove(trapdoorBotOpenPos, timeHide).OnComplete(OnHideLoadingComplete);
    }

    void UpdateCamera()
    {
        if (canvas == null)
        {
            return;
        }

        if (canvas.worldCamera == null)
        {
            // The overlay survives scene changes, so the camera is re-pointed when the old one
            // disappears.
            canvas.worldCamera = Camera.main;
        }
    }

    public void ShowLoading()
    {
        if (loadingType == LoadingType.Trapdoor)
        {
            ShowLoadingTrapdoor();
        }
        else
        {
            countTime = 0;
            loadingStatus = LoadingStatus.Show;
            if (text == null)
            {
                Debug.LogError("Label Loading is null.");
            }
            else
            {
                text.enabled = true;
            }
        }
    }

    public void HideLoading()
    {
        if (loadingType == LoadingType.Trapdoor)
        {
            HideLoadingTrapdoor();
        }
        else
        {
            countTime = 0;
            loadingStatus = LoadingStatus.Hide;
            if (text == null)
            {
                Debug.LogError("Label Loading is null.");
            }
            else
            {
                text.enabled = false;
            }
        }
    }

    public void Reload()
    {
        // Invoke and WaitForSeconds use scaled time, so a paused game must be resumed for the
        // sequence to advance.
        Time.timeScale = 1.0f;
        ShowLoading();
        // Waiting timeShow lets the show animation finish before the reload starts.
        Invoke("OnReloadComplete", timeShow);
    }

    void OnReloadComplete()
    {
        GameplayManager.Instance.StartReload();

        StartCoroutine(IEOnReloadComplete());
    }

    IEnumerator IEOnReloadComplete()
    {
        // After StartReload, a 0.3 second pause passes before the overlay hides and the gameplay
        // is shown.
        yield return new WaitForSeconds(0.3f);
        HideLoading();
        GameplayManager.Instance.ShowAfterReload();
    }

    void OnHideLoadingComplete()
    {
        trapdoorTop.gameObject.SetActive(false);
        trapdoorBot.gameObject.SetActive(false);
    }
}
