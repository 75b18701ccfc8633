/*
 * Drives a set of parallax plans from a virtual camera position that moves by Movespeed each
 * frame, forward or, while goBack is set, backward. Each frame's change in that position is passed
 * to every plan, along with the last plan's secondPlanParalax as the maximum factor. Stop and Go
 * gate only Update, and Instance is set in Awake so other code can reach this object.
 */
using UnityEngine;

public class ParalaxBackground : MonoBehaviour
{
    public enum BackGroundColor {
        Green,
        Orange,
        Blue,
        Purple
    }

    public static ParalaxBackground Instance;
    public CloudsControler Clouds;
    public Camera Cam;
    public Transform ActionCamT;
    public ParalaxPlan[] Paralaxers;
    Vector2 Shift;
    public float CamPos;
    public float LastCamPos;
    Vector3 tmpV3;

    float max_y;
    float min_y;
    float gen_dist;

    public bool goBack = false;
    public float Movespeed;

    public SpriteRenderer Sky;
    public Sprite BlueSky;

    bool canMoove = true;

    void Awake()
    {
        Instance = this;
    }

    public void Release()
    {
        if (Paralaxers != null)
        {
            for (int i = 0; i < Paralaxers.Length; i++)
            {
                Paralaxers[i].Release();
            }
        }
    }

    public void SetSpeed(float t)
    {
        Movespeed = t;
    }

    public float GetSpeed()
    {
        return Movespeed;
    }
    // Use this for initialization
    void Start()
    {
        // Half the view width: with aspect 16/9 it is 12.9 × 1.78 × 0.5 ≈ 11.47.
        float cam_h_width = 12.9f * Cam.aspect * 0.5f;

        for (int i = 0; i < Paralaxers.Length; i++)
        {
            Paralaxers[i].Init(ActionCamT.position, cam_h_width);
        }

        ResetPlans();
        MovePlans();

        if (Clouds != null)
            Clouds.Init();
    }

    public void  SetUp(BackGroundColor color){
		// Assumes at least three plans; each one's Sprites is replaced by the result of
		// OBTAVEL.Utils.CopyArray.
		for(int i = 0; i<3; i++) {
			Paralaxers [i].Sprites = OBTAVEL.Utils.CopyArray (Paralaxers [i].Sprites);
		}
        if(Sky != null){
            Sky.sprite = BlueSky;
        }
    }

    public void ResetPlans()
    {
        // Only y of tmpV3 is ever written, so x and z stay 0.
        tmpV3.y = ActionCamT.position.y;
        transform.position = tmpV3;
    }

    void Update()
    {
        if (canMoove)
        {
            if (!goBack)
                MovePlans();
            else
                MovePlansBack();
            if (Clouds != null)
                Clouds.Process();
        }
    }

    public void MovePlans()
    {
        // At Movespeed 10 and a 0.02 s frame, CamPos grows by 0.2 and Shift.x is 0.2.
        CamPos += Time.deltaTime * Movespeed;
        Shift.x = CamPos - LastCamPos;
        for (int i = 0; i < Paralaxers.Length; i++)
        {
            Paralaxers[i].MoveBackground(Shift, ActionCamT.position, Paralaxers[Paralaxers.Length - 1].secondPlanParalax);
        }
        LastCamPos = CamPos;
    }

    public void MovePlansBack()
    {
        CamPos -= Time.deltaTime * Movespeed;
        Shift.x = CamPos - LastCamPos;
        for (int i = 0; i < Paralaxers.Length; i++)
        {
            Paralaxers[i].MoveBackgroundBack(Shift, ActionCamT.position, Paralaxers[Paralaxers.Length - 1].secondPlanParalax);
        }
        LastCamPos = CamPos;
    }

    public void Stop()
    {
        canMoove = false;
    }

    public void Go()
    {
        canMoove = true;
    }
}
