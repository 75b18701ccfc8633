/*
 * Runs per-object tweens as coroutines on four independent channels: move, rotate, scale and
 * colour. Each channel keeps its running enumerator, so a new request stops the old coroutine
 * before starting a fresh one, and two tweens never fight over the same property. Every loop is a
 * do-while that takes at least one step and then waits for the end of the frame. The move, rotate
 * and scale flags are set on start and cleared only when the loop ends by itself, so a coroutine
 * that is stopped leaves its flag as it was.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TransformItem : MonoBehaviour
{

    #region MOVER
    public bool isInMoveNow = false;
    public bool isInScaleNow = false;
    public bool isInRotateNow = false;
    public bool isInColorLerpNow = false;

    /// <summary>
    /// Keeping the enumerator lets StopCoroutine stop exactly the instance this channel started.
    /// </summary>
    public IEnumerator curMover;
    public IEnumerator curScaler;
    public IEnumerator curRotator;
    public IEnumerator curColorLerper;

    public void StopMover()
    {
        if (curMover != null)
        {
            StopCoroutine(curMover);
        }
    }

    public void MoveToCorrectPlace(Transform _from, Transform _to, float _speed = 1f)
    {
        // Stopping first ensures the old mover no longer writes position once the new one starts.
        StopMover();

        curMover = IeMoveToCorrectPlace(_from, _to, _speed);
        StartCoroutine(curMover);
    }

    public void MoveToCorrectPlaceTowards(Transform _from, Transform _to, float _speed = 1f)
    {
        StopMover();

        curMover = IeMoveToCorrectPlaceTowards(_from, _to, _speed);
        StartCoroutine(curMover);
    }

    public IEnumerator IeMoveToCorrectPlace(Transform _from, Transform _to, float _speed = 1f)
    {
        isInMoveNow = true;
        do
        {
            // Lerp with t = deltaTime × speed covers that fraction of the remaining gap; at 60 fps
            // and speed 1, about 1/60 per frame, so the approach is exponential and ends within
            // 0.005 units. Passing through Vector2 sets z to 0.
            _from.position = Vector2.Lerp(_from.position, _to.position, Time.deltaTime * _speed);
            yield return new WaitForEndOfFrame();
        } while (Vector2.Distance(_from.position, _to.position) > 0.005f);
        isInMoveNow = false;
    }

    public IEnumerator IeMoveToCorrectPlaceTowards(Transform _from, Transform _to, float _speed)
    {
        isInMoveNow = true;
        do
        {
            // MoveTowards never overshoots and lands exactly on the target, so the exact-zero
            // distance test ends the loop; z is also set to 0.
            _from.position = Vector2.MoveTowards(_from.position, _to.position, Time.deltaTime * _speed);
            yield return new WaitForEndOfFrame();
        } while (Vector2.Distance(_from.position, _to.position) != 0);
        isInMoveNow = false;
    }

#endregion

    #region ROTATOR
    public void StopRotator()
    {
        if (curRotator != null)
        {
            StopCoroutine(curRotator);
        }
    }

    public void Rotate(Transform _from, Transform _to, float _speed = 1f)
    {
        StopRotator();

        curRotator = IeRotate(_from, _to, _speed);
        StartCoroutine(curRotator);
    }
    public void Rotate(Transform _from, Vector3 _to, float _speed = 1f)
    {
        StopRotator();

        curRotator = IeRotate(_from, _to, _speed);
        StartCoroutine(curRotator);
    }

    public IEnumerator IeRotate(Transform _from, Transform _to, float _speed = 1f)
    {
        isInRotateNow = true;
        do
        {
            // Quaternion == in Unity compares with a small tolerance, so this eased rotation does
            // end.
            _from.rotation = Quaternion.Lerp (_from.rotation , _to.rotation, Time.deltaTime * _speed);
            yield return new WaitForEndOfFrame();
        } while (_from.rotation != _to.rotation);
        isInRotateNow = false;
    }
    public IEnumerator IeRotate(Transform _from, Vector3 _to, float _speed = 1f)
    {
        isInRotateNow = true;
        do
        {
            // The target rotation is rebuilt from the Euler angles every frame and in the exit
            // test.
            _from.rotation = Quaternion.Lerp(_from.rotation, Quaternion.Euler(_to), Time.deltaTime * _speed);
            yield return new WaitForEndOfFrame();
        } while (_from.rotation != Quaternion.Euler(_to));
        isInRotateNow = false;
    }

    #endregion

    #region SCALER
    public void StopScale()
    {
        if (curScaler != null)
        {
            StopCoroutine(curScaler);
        }
    }

    public void Scale(Transform _from, Transform _to, float _speed = 1f)
    {
        StopScale();

        curScaler = IeScale(_from, _to, _speed);
        StartCoroutine(curScaler);
    }

    public void Scale(Transform _from, Vector3 _to, float _speed)
    {
        StopScale();

        curScaler = IeScale(_from, _to, _speed);
        StartCoroutine(curScaler);
    }

    public IEnumerator IeScale(Transform _from, Transform _to, float _speed = 1f)
    {
        isInScaleNow = true;
        do
        {
            // Unlike the movers, this uses Vector3 and keeps z; it stops within 0.005 of the
            // target scale.
            _from.localScale = Vector3.Lerp(_from.localScale, _to.localScale, Time.deltaTime * _speed);
            yield return new WaitForEndOfFrame();
        } while (Vector3.Distance(_from.localScale, _to.localScale) > 0.005f);
        isInScaleNow = false;
    }

    public IEnumerator IeScale(Transform _from, Vector3 _to, float _speed)
    {
        isInScaleNow = true;
        do
        {
            _from.localScale = Vector3.Lerp(_from.localScale, _to, Time.deltaTime * _speed);
            yield return new WaitForEndOfFrame();
        } while (Vector3.Distance(_from.localScale, _to) > 0.005f);
        isInScaleNow = false;
    }

    #endregion
    #region ColorLerp

    public void StopColorLerp()
    {
        if (curColorLerper != null)
        {
            StopCoroutine(curColorLerper);
        }
    }

    public void LerpColor(Transform _go, Color _colorTarget_a, float _speed = 1f)
    {
        StopColorLerp();

        curColorLerper = IeLerpColor(_go, _colorTarget_a, _speed);
        StartCoroutine(curColorLerper);
    }

    public void LerpColor(Transform _go, float _colorTarget_a, float _speed=1f)
    {
        StopColorLerp();
        curColorLerper = IeLerpColor(_go, _colorTarget_a, _speed);
        StartCoroutine(curColorLerper);
    }

    public void LerpColorUI(Transform _go, float _colorTarget_a, float _speed = 1f)
    {
        StopColorLerp();
        curColorLerper = IeLerpColorUI(_go, _colorTarget_a, _speed);
        StartCoroutine(curColorLerper);
    }

    /// <summary>
    /// The first sprite's alpha is the starting value for all sprites, so they jump to one shared
    /// alpha. For example, from 1 to 0 at speed 2 the fade takes 0.5 s. MoveTowards reaches the
    /// target exactly, which ends the loop.
    /// </summary>
    public static IEnumerator IeLerpColor(Transform _go, float _colorTarget_a, float _speed = 1f)
    {
        var sprites = _go.GetComponentsInChildren<SpriteRenderer>(true);
        // With no sprites the coroutine only logs and ends.
        if (sprites.Length == 0)
        {
            Debug.Log("!!!!!!!!!!!!!!!! No Colors To Lerp");
            yield break;
        }

        float _a = sprites[0].color.a;
        do
        {
            _a = Mathf.MoveTowards (_a, _colorTarget_a, Time.deltaTime * _speed);
            foreach (var spr in sprites)
            {
                spr.color = new Color(spr.color.r, spr.color.g, spr.color.b, _a);
            }

            yield return new WaitForEndOfFrame();
        } while (_a != _colorTarget_a);
    }
    /// <summary>
    /// Each sprite eases from its own colour by a fraction deltaTime × _speed per frame. A sprite
    /// whose ColorLimit has a staticColor of (0,0,0,0) is left untouched.
    /// </summary>
    public static IEnumerator IeLerpColor(Transform _go, Color _col, float _speed = 1f)
    {
        var sprites = _go.GetComponentsInChildren<SpriteRenderer>(true);
        if (sprites.Length == 0)
        {
            Debug.Log("!!!!!!!!!!!!!!!! No Colors To Lerp");
            yield break;
        }

        Color _color = sprites[0].color;

        do
        {
            // The exit test uses the first sprite's colour as read before this frame's step. Color
            // == compares with a tolerance, so the exponential ease can finish.
            _color = sprites[0].color;

            foreach (var spr in sprites)
            {
                if (spr.GetComponent<ColorLimit>())
                {
                    var colLim = spr.GetComponent<ColorLimit>();
                    if (colLim.staticColor != new Color(0, 0, 0, 0))
                    {
                        spr.color = Color.Lerp(spr.color, colLim.staticColor, Time.deltaTime * _speed);
                    }
                }
                else
                {
                    spr.color = Color.Lerp(spr.color, _col, Time.deltaTime * _speed);
                }
            }

            yield return new WaitForEndOfFrame();
        } while (_color != _col);



    }
    /// <summary>
    /// Only a missing Image ends the fade early. Texts follow the first Image's alpha, and with no
    /// Text present just the Images fade.
    /// </summary>
    public static IEnumerator IeLerpColorUI(Transform _go, float _colorTarget_a, float _speed)
    {
        var spritesUI = _go.GetComponentsInChildren<Image>(true);
        var texts = _go.GetComponentsInChildren<Text>(true);

        if (spritesUI.Length == 0)
        {
            Debug.Log("!!!!!!!!!!!!!!!! No Colors To Lerp");
            yield break;
        }

        float _a = spritesUI[0].color.a;
        do
        {
            _a = Mathf.MoveTowards(_a, _colorTarget_a, Time.deltaTime * _speed);

            foreach (var spr in spritesUI)
            {
                spr.color = new Color(spr.color.r, spr.color.g, spr.color.b, _a);
            }

            foreach (var text in texts)
            {
                text.color = new Color(text.color.r, text.color.g, text.color.b, _a);
            }

            yield return new WaitForEndOfFrame();
        } while (_a != _colorTarget_a);


    }
    #endregion
}
