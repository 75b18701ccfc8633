using UnityEngine;

/// <summary>
/// One layer made of tiled backdrops. A tile that leaves the screen on the left is moved to the far
/// right end of the strip.
/// </summary>
public class ParalaxPlan : MonoBehaviour {
    public float y_max_shift;
    float SpriteShift;
    float LeftBound;
    float ScreenHalfWidth;
    protected int ActiveBackground;
    protected int ActiveSprite;

	public Sprite [] Sprites;
    public Transform BackgroundGroup;
    public Vector2 Offset;
    public Transform[] BacksT;
    public SpriteRenderer[] BacksSR;

    public delegate void CallBack();
    public static event CallBack SpriteChanged;

    Vector3 tmpV3;

    public float OverlapX;
    public float OfsetChangePosition;
    public float secondPlanParalax = 2f;
    public float backChangeInteval = 30f;

	public virtual void Release(){
	}

    public void Init(Vector2 CamPos, float screen_h_width)
    {
        // Tile step is the sprite width plus OverlapX, for example 20 + (-0.1) = 19.9. With no
        // renderers it stays 0.
        if (BacksSR.Length > 0)
            SpriteShift = BacksSR[0].bounds.size.x + OverlapX;
        ScreenHalfWidth = screen_h_width;

        ActiveSprite = 0;
        BackgroundGroup.position = new Vector3(CamPos.x + Offset.x, CamPos.y + Offset.y, BackgroundGroup.position.z);
        for (int i = 0; i < BacksT.Length; i++)
        {
            // Tile i sits at i * SpriteShift, so with the numbers above tile 2 sits at 2 * 19.9 =
            // 39.8, the step that recycling moves by. BacksSR must be as long as BacksT, and
            // Sprites must not be empty.
            BacksT[i].localPosition = Vector2.right * (i * SpriteShift);
            BacksSR[i].sprite = Sprites[ActiveSprite];
			SpawnDecoration (i);
        }

        ActiveBackground = 0;

    }

    public void MoveBackground(Vector2 shift, Vector2 CamPos, float max_paralax)
    {
        
        tmpV3 = BackgroundGroup.position;
        if (shift.x > 0)
        {
            // The layer moves secondPlanParalax times the shift. For example, shift 0.2 with
            // factor 2 moves it 0.4 left; Offset.x only places it in Init.
            tmpV3.x -= shift.x * secondPlanParalax;
        }

        // With Shift.y at 0, the plan whose factor equals the maximum gets no extra height. A
        // factor of 1 against a maximum of 2 adds half of y_max_shift.
        tmpV3.y = CamPos.y + Offset.y + (1f - secondPlanParalax / max_paralax) * (1f - shift.y) * y_max_shift;

        BackgroundGroup.position = tmpV3;
        RepositionBackground(CamPos.x);
    }

    /// <summary>
    /// Moves only on a negative shift and never recycles tiles.
    /// </summary>
    public void MoveBackgroundBack(Vector2 shift, Vector2 CamPos, float max_paralax)
    {
        tmpV3 = BackgroundGroup.position;
        if (shift.x < 0)
        {
            tmpV3.x -= shift.x * secondPlanParalax;
        }

        tmpV3.y = CamPos.y + Offset.y + (1f - secondPlanParalax / max_paralax) * (1f - shift.y) * y_max_shift;

        BackgroundGroup.position = tmpV3;
    }

    void RepositionBackground(float cam_pos)
    {
        if (BacksT.Length > 0)
        {
            // Calculate left bound cam position and check for out of screen it
            LeftBound = cam_pos - ScreenHalfWidth - SpriteShift * OfsetChangePosition;
            // A tile is recycled once it lies further left than the screen edge minus
            // OfsetChangePosition tile steps.
            if (BacksT[ActiveBackground].position.x < LeftBound)
            {
                // Move out of screen backgrounnd to right position
                tmpV3 = BacksT[ActiveBackground].localPosition;
                // The tile jumps ahead by the full strip length, for example 3 tiles * 19.9 =
                // 59.7.
                tmpV3.x += SpriteShift * BacksT.Length;
                BacksT[ActiveBackground].localPosition = tmpV3;

                // Change background sprite
                BacksSR[ActiveBackground].sprite = Sprites[ActiveSprite];
				SpawnDecoration ();
                // Move current active background number
                ActiveBackground = (ActiveBackground + 1) % BacksT.Length;
            }
            // A new sprite is picked once every backChangeInteval seconds on average (the default
            // 30). The next recycled tile takes whichever sprite was picked last.
            float rand = Random.value;
            if(rand<Time.deltaTime/backChangeInteval)
                SpriteChange();
        }
    }
    /// <summary>
    /// A hook for subclasses. The default -1 means the tile just recycled.
    /// </summary>
    public virtual void SpawnDecoration(int background = -1)
    {
        
    }

    void SpriteChange()
    {
        // The integer Range excludes its upper bound, so the result is always a valid Sprites
        // index.
        ActiveSprite = Random.Range(0, Sprites.Length);
    }
}
