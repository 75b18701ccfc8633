/*
 * Keeps the score and drives the result panel. While enabled, it hooks AddScore to static events
 * from several obstacle, crowd, cloud, stone, meteor and house classes. Each event adds one point,
 * raises ScoreUP, updates the text and copies the total to C_Game_Controller. The remaining
 * methods pass show and hide requests to the result panel or reveal the attack button.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using OBTAVEL;
using OBTAVEL.Audio;

public class UIController : MonoBehaviour {

    public static UIController Instance;
    public ResultPanelController resultPanel;
    public GameObject BtnJump;
    public int Score;
    public Text ScoreTxt;

    

    void Awake()
    {
          // The most recent Awake wins, and Instance is never cleared.
          Instance = this;
    }

    void Start()
    {

        if (ScoreTxt != null)
            ScoreTxt.text = "0";
    }
    protected virtual void OnEnable()
    {
        // Each subscription here is undone in OnDisable, so static events stop calling a disabled
        // or destroyed controller.
        Obsticle.ActCloseHit += AddScore;
        Obsticle.ActFarHit += AddScore;

        APersMassovkaPlayground.ShotIn += AddScore;
        AObstacleControllerIce.ShotIn += AddScore;
        CloudSmallController.ShotIn += AddScore;

        C_Stone_superFight.ShotIn += AddScore;
        C_Meteor_superFight.ShotIn += AddScore;

        HouseController_Fire.AllHouseExtinguished += AddScore;
        
    }

    protected virtual void OnDisable()
    {
        Obsticle.ActCloseHit -= AddScore;
        Obsticle.ActFarHit -= AddScore;

        APersMassovkaPlayground.ShotIn -= AddScore;
        AObstacleControllerIce.ShotIn -= AddScore;
        CloudSmallController.ShotIn -= AddScore;

        C_Stone_superFight.ShotIn -= AddScore;
        C_Meteor_superFight.ShotIn -= AddScore;

        HouseController_Fire.AllHouseExtinguished -= AddScore;
        
    }

    private void AddScore()
    {
        // Every event is worth exactly one point, whatever its source.
        Score++;
        if (ScoreUP != null)
            ScoreUP();
        if (ScoreTxt != null)
            ScoreTxt.text = Score.ToString();
        
        // C_Game_Controller.Instance must already exist whenever any subscribed event fires.
        C_Game_Controller.Instance.score = Score;
    }

    public void ShowBtnAttack()
    {
        AudioController.Play("hp - 61").SetGroup(StreamGroup.VOICE).Start();
        // Grows the button from its current scale to full size over 1 s, overshooting slightly
        // before settling.
        BtnJump.transform.DOScale(Vector3.one, 1f).SetEase(Ease.OutBack);
    }

    public void ShowFinalScore(float score)
    {
        //--- calling UI win
        resultPanel.CallResultPanel(score);                
        Vibration.Vibrate(50);
    }

    public void HideFinalScore()
    {
        
        resultPanel.HideResultPanel();        
               
    }

    public void HideUIObjects()
    {
        resultPanel.HideUIObjects();
    }

    public void ShowUIObjects()
    {
        resultPanel.ShowUIObjects();
    }

    public delegate void Call();
    /// <summary>
    /// Raised after the score is incremented, before the text is updated.
    /// </summary>
    public static event Call ScoreUP;
}
