/*
 * Turns a level's final value into a one-to-three star rating, slides a result panel into view and
 * pops the stars in one after another, with fireworks when more than one star is earned. It also
 * routes buttons to the next scene. CallResultPanel picks one of two scoring rules by the byTime
 * flag and writes the rating into the score field. The public ShowPanel then reads that field: it
 * shrinks the listed UI and runs the fireworks and the panel coroutines side by side. Each route
 * that uses C_Game_Controller saves player prefs first, and most of them pick the target scene
 * from the current boss.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ResultPanelController : MonoBehaviour
{

    [SerializeField]
    private GameObject resultPanel;
    [SerializeField]
    private float maxScoreByTime;
    [SerializeField]
    private bool byTime;
    [SerializeField]
    private GameObject fadeObj;

    [SerializeField]
    private Transform starsContainer;

    [SerializeField]
    private GameObject[] uiToHide;

    public ParticleSystem[] fireworks;
    public ParticleSystem[] fireworks2;

    private int score;

    /// <summary>
    /// Both scoring branches always assign score, so the value passed to ShowPanel comes from this
    /// call and never from an earlier one.
    /// </summary>
    public void CallResultPanel(float result)
    {
        ManagerGoogle.HideSmallBanner(true);
        if (byTime)
        {
            CalculatingScoreInTime(result, maxScoreByTime);
        }
        else
        {
            CalculatingScoreInResult(result);
        }
        ShowPanel(score);
    }

    public void HideResultPanel()
    {
        HidePanel();
    }

    public void HideUIObjects()
    {
        HideUi();
    }

    public void ShowUIObjects()
    {
        ShowUi();
    }

    /// <summary>
    /// With two or more stars, the win sound and the fireworks2 sequence start at once. They run
    /// alongside the panel coroutine, so they begin before the panel has finished sliding in.
    /// </summary>
    public void ShowPanel(int countStars)
    {
        HideUi();
        ManagerGoogle.HideSmallBanner(true);
       
        if (countStars > 1)
        {
            AudioController.PlaySound("win", StreamGroup.FX, 1f, false);
            StartCoroutine(PlayFireworks());
        }
        StartCoroutine(ShowPanelCoroutine(countStars));
    }

    /// <summary>
    /// Makes the same slide to y 15 as the coroutine but shows no stars. The wait object is not
    /// yielded, so the method returns while the tween is still running.
    /// </summary>
    private void ShowPanel()
    {
        AudioController.Play("Departure_side_windows").SetGroup(StreamGroup.FX).Start();
        HideUi();
        resultPanel.SetActive(true);
        fadeObj.SetActive(true);
        RectTransform rt = resultPanel.GetComponent<RectTransform>();
        rt.DOLocalMove(new Vector3(0, 15.0f, 0), 0.8f, true).SetEase(Ease.OutBack).WaitForCompletion();
    }

    /// <summary>
    /// Turns the fade off at once and slides the panel up to y 569 out of view. The panel object
    /// itself stays active.
    /// </summary>
    private void HidePanel()
    {
        fadeObj.SetActive(false);
        RectTransform rt = resultPanel.GetComponent<RectTransform>();
        rt.DOLocalMove(new Vector3(0, 569.0f, 0), 0.8f, true).SetEase(Ease.OutBack).WaitForCompletion();
    }

    /// <summary>
    /// Any result of 3 or more gives 3 stars and a result from 2 up to 3 gives 2. Anything below 2,
    /// even a negative value, gives 1. For example, 2.7 gives 2.
    /// </summary>
    private void CalculatingScoreInResult(float result)
    {
        if (result >= 3f)
        {
            score = 3;
        }
        else if (result >= 2f)
        {
            score = 2;
        }
        else if (result >= 1f)
        {
            score = 1;
        }
        else
        {
            score = 1;
        }
    }

    /// <summary>
    /// A larger result earns fewer stars. With maxScore 60, a result of 60 or more gives 1 star, 30
    /// up to 60 gives 2 and anything below 30 gives 3. For example, 45 gives 2.
    /// </summary>
    private void CalculatingScoreInTime(float result, float maxScore)
    {
        if ((maxScore * 1f) <= result)
        {
            score = 1;
        }
        else if ((maxScore * 0.5f) <= result)
        {
            score = 2;
        }
        else if ((maxScore * 0.1f) <= result)
        {
            score = 3;
        }
        else
        {
            score = 3;
        }
    }

    /// <summary>
    /// Scales each object to zero over 0.4 seconds without deactivating it, and ShowUi scales it
    /// back to one.
    /// </summary>
    private void HideUi()
    {
        for (int i = 0; i < uiToHide.Length; i++)
        {
            uiToHide[i].transform.DOScale(0.0f, 0.4f);
        }
    }

    private void ShowUi()
    {
        for (int i = 0; i < uiToHide.Length; i++)
        {
            uiToHide[i].transform.DOScale(1.0f, 0.4f);
        }
    }

    /// <summary>
    /// The star count is capped at the number of children. A single star shows the child at index
    /// 2, so that case needs at least three children. Otherwise stars 0 to count-1 appear in order,
    /// each waiting for the previous pop. For a count of 2, fireworks[0] plays, then star 0 pops,
    /// then fireworks[1] plays, then star 1 pops.
    /// </summary>
    IEnumerator ShowPanelCoroutine(int countStars)
    {
        resultPanel.SetActive(true);
        fadeObj.SetActive(true);
        RectTransform rt = resultPanel.GetComponent<RectTransform>();
        countStars = Mathf.Min(countStars, starsContainer.childCount);
        yield return rt.DOLocalMove(new Vector3(0, 15.0f, 0), 0.8f, true).SetEase(Ease.OutBack).WaitForCompletion();
        if (countStars == 1)
        {
            yield return ShowOneStart(starsContainer.GetChild(2));
            yield break;
        }
        for (var i = 0; i < Mathf.Min (countStars, starsContainer.childCount) ; i++)
        {
            if (fireworks.Length > i)
                fireworks[i].Play();
            yield return ShowOneStart(starsContainer.GetChild(i));
        }
    }

    /// <summary>
    /// Starts one fireworks2 system per second, each with its own sound at volume 0.3.
    /// </summary>
    IEnumerator PlayFireworks()
    {
        for (int i = 0; i < fireworks2.Length; i++)
        {
            fireworks2[i].Play();
            AudioController.Play("fireworks").SetGroup(StreamGroup.FX).SetVolume(0.3f).Start();
            yield return new WaitForSeconds(1.0f);
        }

    }

    /// <summary>
    /// Snaps the star to a tenth of its size, then grows it to full size over 0.5 seconds with an
    /// overshoot. The caller waits for this to finish.
    /// </summary>
    IEnumerator ShowOneStart(Transform star)
    {
        AudioController.Play("coins_passing_level").SetGroup(StreamGroup.FX).Start();
        star.localScale = Vector3.one * 0.1f;
        yield return star.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).WaitForCompletion();
    }

    /// <summary>
    /// Loads through Unity's SceneManager directly and saves nothing, unlike the routes below.
    /// </summary>
    public void LoadScene(string scene)
    {
        SceneManager.LoadScene(scene);
    }

    /// <summary>
    /// Picks the refill game for the current boss. Water and fire both lead to the pipes scene, and
    /// a boss not listed here causes no scene switch.
    /// </summary>
    public void GoToNextSceneSity()
    {
        C_Game_Controller.Instance.SavePlayerPrefs();
        switch (C_Game_Controller.Instance.currentBoss)
        {
            case Bosses.LavaMonster:
                SceneLoader.SwitchToScene(Scenes.GameRefillSliceIce);
                break;
            case Bosses.WaterMonster:
                SceneLoader.SwitchToScene(Scenes.GameRefillPipes);
                break;
            case Bosses.StoneMonster:
                SceneLoader.SwitchToScene(Scenes.GameRefillMirrors);
                break;
            case Bosses.FireMonster:
                SceneLoader.SwitchToScene(Scenes.GameRefillPipes);
                break;
            case Bosses.IceMonster:
                SceneLoader.SwitchToScene(Scenes.GameRefillWires);
                break;
        }
    }

    /// <summary>
    /// Sends the player from a refill game to the super fight matching the current boss.
    /// </summary>
    public void GoToNextSceneRefil()
    {
        C_Game_Controller.Instance.SavePlayerPrefs();
        switch (C_Game_Controller.Instance.currentBoss)
        {
            case Bosses.LavaMonster:
                SceneLoader.SwitchToScene(Scenes.FightSuper_Meteor);
                break;
            case Bosses.WaterMonster:
                SceneLoader.SwitchToScene(Scenes.FightSuper_Water);
                break;
            case Bosses.StoneMonster:
                SceneLoader.SwitchToScene(Scenes.FightSuper_Stone);
                break;
            case Bosses.FireMonster:
                SceneLoader.SwitchToScene(Scenes.FightSuper_Fire);
                break;
            case Bosses.IceMonster:
                SceneLoader.SwitchToScene(Scenes.FightSuper_Ice);
                break;
        }
    }

    /// <summary>
    /// Reloads the game controller after saving and before currentBoss is read, so the boss used to
    /// choose the fight scene is the one present after the reload.
    /// </summary>
    public void GoToNextSceneSuperFight()
    {
        C_Game_Controller.Instance.SavePlayerPrefs();
        C_Game_Controller.Instance.ReloadGameController();
        switch (C_Game_Controller.Instance.currentBoss)
        {
            case Bosses.LavaMonster:
                SceneLoader.SwitchToScene(Scenes.Fight_Meteor);
                break;
            case Bosses.WaterMonster:
                SceneLoader.SwitchToScene(Scenes.Fight_Water);
                break;
            case Bosses.StoneMonster:
                SceneLoader.SwitchToScene(Scenes.Fight_Stone);
                break;
            case Bosses.FireMonster:
                SceneLoader.SwitchToScene(Scenes.Fight_Fire);
                break;
            case Bosses.IceMonster:
                SceneLoader.SwitchToScene(Scenes.Fight_Ice);
                break;
        }
    }

    /// <summary>
    /// Ignores the boss and always returns to the intro scene.
    /// </summary>
    public void GoToNextSceneAllFight()
    {
        C_Game_Controller.Instance.SavePlayerPrefs();
        SceneLoader.SwitchToScene(Scenes.Intro);
    }

    public void GoToBoss()
    {
        C_Game_Controller.Instance.SavePlayerPrefs();
        SceneLoader.SwitchToScene(Scenes.RoadMylt);
    }

    public void GoToDressOff()
    {
        C_Game_Controller.Instance.SavePlayerPrefs();

        SceneLoader.SwitchToScene(Scenes.DressOff);
    }

}
