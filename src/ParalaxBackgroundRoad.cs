/*
 * Same parallax drive as ParalaxBackground but forward only, without clouds or a stop switch:
 * Update advances CamPos by Movespeed every frame and passes the frame's shift to each plan.
 * Instance is set in Awake.
 */
using UnityEngine;

public class ParalaxBackgroundRoad : MonoBehaviour
{
    public static ParalaxBackgroundRoad Instance;

    public Camera Cam;
    public Transform ActionCamT;
    public ParalaxPlan[] Paralaxers;
    Vector2 Shift;
    [HideInInspector]
    public float CamPos;
    [HideInInspector]
	public float LastCamPos;
    Vector3 tmpV3;

    float max_y;
    float min_y;
    float gen_dist;

    public float Movespeed;

    // Use this for initialization
    void Start()
    {
        // 12.9 × aspect × 0.5; with aspect 2 it gives 12.9.
        float cam_h_width = 12.9f * Cam.aspect * 0.5f;

        for (int i = 0; i < Paralaxers.Length; i++)
        {
            Paralaxers[i].Init(ActionCamT.position, cam_h_width);
        }

        ResetPlans();
        MovePlans();
    }

    void Update()
    {
        MovePlans();
    }

    void Awake()
    {
        Instance = this;
    }

    public void Release(){
        if (Paralaxers != null)
        {
            for (int i = 0; i < Paralaxers.Length; i++)
            {
                Paralaxers[i].Release();
            }
        }
    }

    public void SetSpeed(float t){
        Movespeed = t;
    }

    public float GetSpeed(){
        return Movespeed;
    }

    public void ResetPlans()
    {
        tmpV3.y = ActionCamT.position.y;
        transform.position = tmpV3;
    }

    public void MovePlans()
    {
        CamPos += Time.deltaTime * Movespeed;
        // Shift.x holds only this frame's advance; Shift.y is never written here and stays 0.
        Shift.x = CamPos - LastCamPos;
        for (int i = 0; i < Paralaxers.Length; i++)
        {
            // The last plan's secondPlanParalax serves as the maximum factor for every plan's
            // vertical offset.
            Paralaxers[i].MoveBackground(Shift, ActionCamT.position, Paralaxers[Paralaxers.Length - 1].secondPlanParalax);
        }
        LastCamPos = CamPos;
    }
} 
