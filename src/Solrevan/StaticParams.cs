/*
 * Static helpers for scene objects. Some coroutines move, rotate or scale a transform through a
 * TransformItem component and finish when it reports the motion done. Others fade the alpha or
 * colour of every SpriteRenderer, Image and Text under an object frame by frame, starting from the
 * first renderer's value and stopping once that value reaches the target. There are also instant
 * colour setters and small utilities for sorting layers, animator state checks, shuffled index
 * arrays, a fireworks effect and numbers read from names. The three static fields keep sound,
 * music and difficulty settings shared across scenes.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Solrevan
{
    public class StaticParams : MonoBehaviour
    {
        public static bool isSound = true; // физическое состояние звука
        public static bool isMusic = true; // физическое состояние музыки
        public static GameDifficulty currentGameDifficulty; // сложность выбранного уровня для запуска, перед запуском подбирается звезда

        /// <summary>
        /// Checks only the state on animator layer 0, so an animation playing on another layer
        /// returns false.
        /// </summary>
        public static bool CkeckIsThisAnimPlaying(Animator _animator, string _animationName)
        {
            return _animator.GetCurrentAnimatorStateInfo(0).IsName(_animationName);
        }

        /// <summary>
        /// Reuses a TransformItem on _from, or adds one, and starts the move there. The coroutine
        /// yields one frame and then waits while isInMoveNow is true, so a caller that yields on it
        /// resumes after the move ends. The other transform coroutines below follow the same
        /// pattern with their own flag.
        /// </summary>
        public static IEnumerator MoveToCorrectPlace(Transform _from, Transform _to, float _speed = 1)
        {
            if (_from.GetComponent<TransformItem>() == null)
            {
                _from.gameObject.AddComponent<TransformItem>();
            }

            var ti = _from.GetComponent<TransformItem>();
            ti.MoveToCorrectPlace(_from, _to, _speed);
            yield return null;

            yield return new WaitWhile(() => ti.isInMoveNow);
            yield break;
        }

        /// <summary>
        /// Uses the same wait as MoveToCorrectPlace, but starts
        /// TransformItem.MoveToCorrectPlaceTowards and has no default speed.
        /// </summary>
        public static IEnumerator MoveToCorrectPlaceTowards(Transform _from, Transform _to, float _speed)
        {
            if (_from.GetComponent<TransformItem>() == null)
            {
                _from.gameObject.AddComponent<TransformItem>();
            }

            var ti = _from.GetComponent<TransformItem>();
            ti.MoveToCorrectPlaceTowards(_from, _to, _speed);
            yield return null;

            yield return new WaitWhile(() => ti.isInMoveNow);
            yield break;
        }

        /// <summary>
        /// Rotation coroutines wait on isInRotateNow; this overload takes its target as a
        /// Transform.
        /// </summary>
        public static IEnumerator Rotate(Transform _from, Transform _to, float _speed = 1)
        {
            if (_from.GetComponent<TransformItem>() == null)
            {
                _from.gameObject.AddComponent<TransformItem>();
            }

            var ti = _from.GetComponent<TransformItem>();
            ti.Rotate(_from, _to, _speed);
            yield return null;

            yield return new WaitWhile(() => ti.isInRotateNow);
            yield break;
        }

        /// <summary>
        /// This overload takes the target as a Vector3 and waits on the same isInRotateNow flag.
        /// </summary>
        public static IEnumerator Rotate(Transform _from, Vector3 _to, float _speed = 1)
        {
            if (_from.GetComponent<TransformItem>() == null)
            {
                _from.gameObject.AddComponent<TransformItem>();
            }

            var ti = _from.GetComponent<TransformItem>();
            ti.Rotate(_from, _to, _speed);
            yield return null;

            yield return new WaitWhile(() => ti.isInRotateNow);
            yield break;
        }

        /// <summary>
        /// Scale coroutines wait on isInScaleNow; this overload takes a Vector3 target and the next
        /// one takes a Transform.
        /// </summary>
        public static IEnumerator Scale(Transform _from, Vector3 _to, float _speed = 1)
        {
            if (_from.GetComponent<TransformItem>() == null)
            {
                _from.gameObject.AddComponent<TransformItem>();
            }

            var ti = _from.GetComponent<TransformItem>();
            ti.Scale(_from, _to, _speed);
            yield return null;

            yield return new WaitWhile(() => ti.isInScaleNow);
            yield break;
        }

        public static IEnumerator Scale(Transform _from, Transform _to, float _speed = 1)
        {
            if (_from.GetComponent<TransformItem>() == null)
            {
                _from.gameObject.AddComponent<TransformItem>();
            }

            var ti = _from.GetComponent<TransformItem>();
            ti.Scale(_from, _to, _speed);
            yield return null;

            yield return new WaitWhile(() => ti.isInScaleNow);
            yield break;
        }

        /// <summary>
        /// A null or destroyed transform is skipped; otherwise every SpriteRenderer in the
        /// hierarchy, inactive ones included, gets the sorting layer.
        /// </summary>
        public static void SetLayer(Transform _Obj, string _LayerName)
        {
            if (_Obj)
            {
                var spriteRenders = _Obj.GetComponentsInChildren<SpriteRenderer>(true);
                foreach(var sp in spriteRenders)
                {
                    sp.sortingLayerName = _LayerName;
                }
            }
        }

        /// <summary>
        /// Fades Images and Texts together to one alpha. The shared alpha starts from the first
        /// Image and moves by _speed per second, so a fade from 1 to 0 at speed 2 takes about half
        /// a second. MoveTowards lands exactly on the target, so the inequality check ends the
        /// loop. Texts are faded only when at least one Image exists.
        /// </summary>
        public static IEnumerator LerpColorUI(GameObject _go, float _colorTarget_a, float _speed)
        {
            var spritesUI = _go.GetComponentsInChildren<Image>(true);
            var texts = _go.GetComponentsInChildren<Text>(true);
            if (spritesUI.Length == 0)
            {
                Debug.Log("!!!!!!!!!!!!!!!! No Colors To Lerp");
                yield break;
            }

            float _a = spritesUI[0].color.a;

            // The do-while takes at least one step even if the alpha already equals the target.
            do
            {
                _a = Mathf.MoveTowards(_a, _colorTarget_a, Time.deltaTime * _speed);

                foreach (var spriteUI in spritesUI)
                {
                    spriteUI.color = new Color(spriteUI.color.r, spriteUI.color.g, spriteUI.color.b, _a);
                }

                foreach (var text in texts)
                {
                    text.color = new Color(text.color.r, text.color.g, text.color.b, _a);
                }

                yield return new WaitForEndOfFrame();
            }
            while (_a != _colorTarget_a);
            yield break;
        }

        /// <summary>
        /// Works like the previous fade, but an Image whose name is a key in _list_Exclude is
        /// updated only while the shared alpha is below that key's value. With a value of 0.5 and a
        /// fade from 0 to 1, the image follows up to the last step under 0.5 and then keeps that
        /// alpha. Fading down from 1, it stays untouched until the alpha drops below 0.5. Images
        /// with the same name share one entry.
        /// </summary>
        public static IEnumerator LerpColorUI(GameObject _go, float _colorTarget_a, float _speed, Dictionary<string, float> _list_Exclude)
        {
            var list_Sprites = new List<Image>(_go.GetComponentsInChildren<Image>(true));
            var texts = _go.GetComponentsInChildren<Text>(true);
            if (list_Sprites.Count == 0)
            {
                Debug.Log("!!!!!!!!!!!!!!!! No Colors To Lerp");
                yield break;
            }

            float _a = list_Sprites[0].color.a; // цвет спрайта

            do
            {
                _a = Mathf.MoveTowards(_a, _colorTarget_a, Time.deltaTime * _speed);

                foreach (var spriteUI in list_Sprites)
                {
                    if (_list_Exclude.ContainsKey(spriteUI.name))
                    {
                        float _a_target; // цвет который мы делаем "лимитне", чтобы он не мог перейти определенную границу
                        _list_Exclude.TryGetValue(spriteUI.name, out _a_target);
                         
                        if (_a < _a_target)
                        {
                            spriteUI.color = new Color(spriteUI.color.r, spriteUI.color.g, spriteUI.color.b, _a);
                        }
                    }
                    else
                    {
                        spriteUI.color = new Color(spriteUI.color.r, spriteUI.color.g, spriteUI.color.b, _a);
                    }

                }

                foreach (var text in texts)
                {
                    text.color = new Color(text.color.r, text.color.g, text.color.b, _a);
                }

                yield return new WaitForEndOfFrame();
            }
            while (_a != _colorTarget_a);
            yield break;
        }

        /// <summary>
        /// Fades every SpriteRenderer in the hierarchy to a whole-number alpha such as 0 or 1. A
        /// sprite with a ColorLimit has its alpha clamped to the range 0 to colorLimit. It takes
        /// its RGB from staticColor unless that colour is all zero, in which case it keeps its own
        /// RGB. With a colorLimit of 0.6, a fade to 1 leaves that sprite at 0.6.
        /// </summary>
        public static IEnumerator LerpColor(GameObject _go, int _colorTarget_a, float _speed)
        {
            var sprites = _go.GetComponentsInChildren<SpriteRenderer>(true);

            float _a = sprites[0].color.a;

            do
            {
                _a = Mathf.MoveTowards(_a, _colorTarget_a, Time.deltaTime * _speed);

                foreach (var spriteRender in sprites)
                {
                    if (spriteRender.GetComponent<ColorLimit>())
                    {
                        var cl = spriteRender.GetComponent<ColorLimit>();

                        if(cl.staticColor != new Color(0, 0, 0, 0))
                        {
                            spriteRender.color = new Color(cl.staticColor.r, cl.staticColor.g, cl.staticColor.b, Mathf.Clamp(_a, 0, cl.colorLimit));
                        }
                        else
                        {
                            spriteRender.color = new Color(spriteRender.color.r, spriteRender.color.g, spriteRender.color.b, Mathf.Clamp(_a, 0, cl.colorLimit));
                        }

                    }
                    else
                    {
                        spriteRender.color = new Color(spriteRender.color.r, spriteRender.color.g, spriteRender.color.b, _a);
                    }
                }

                yield return new WaitForEndOfFrame();
            }
            while (_a != _colorTarget_a);
            yield break;
        }

        /// <summary>
        /// Float-target version of the fade above, with the same ColorLimit handling; it logs a
        /// message and returns when the object has no SpriteRenderer.
        /// </summary>
        public static IEnumerator LerpColor(GameObject _go, float _colorTarget_a, float _speed = 1)
        {
            var sprites = _go.GetComponentsInChildren<SpriteRenderer>(true);
            if (sprites.Length == 0)
            {
               Debug.Log("!!!!!!!!!!!!!!!! No Colors To Lerp");
               yield break;
            }

            float _a = sprites[0].color.a;

            do
            {
                _a = Mathf.MoveTowards(_a, _colorTarget_a, Time.deltaTime * _speed);

                foreach (var spriteRender in sprites)
                {
                    if (spriteRender.GetComponent<ColorLimit>())
                    {
                        var cl = spriteRender.GetComponent<ColorLimit>();

                        if (cl.staticColor != new Color(0, 0, 0, 0))
                        {
                            spriteRender.color = new Color(cl.staticColor.r, cl.staticColor.g, cl.staticColor.b, Mathf.Clamp(_a, 0, cl.colorLimit));
                        }
                        else
                        {
                            spriteRender.color = new Color(spriteRender.color.r, spriteRender.color.g, spriteRender.color.b, Mathf.Clamp(_a, 0, cl.colorLimit));
                        }

                    }
                    else
                    {
                        spriteRender.color = new Color(spriteRender.color.r, spriteRender.color.g, spriteRender.color.b, _a);
                    }
                }

                yield return new WaitForEndOfFrame();
            }
            while (_a != _colorTarget_a);
            yield break;
        }

        /// <summary>
        /// Blends each sprite toward _col by the fraction deltaTime * _speed every frame, so it
        /// covers a fixed share of the remaining gap rather than moving at a constant rate: at 60
        /// FPS and speed 1 that is about 1.7% of the gap per frame. Sprites with a ColorLimit blend
        /// toward its staticColor instead, or stay unchanged when that colour is all zero.
        /// </summary>
        public static IEnumerator LerpColor(GameObject _go, Color _col, float _speed = 1)
        {
            var sprites = _go.GetComponentsInChildren<SpriteRenderer>(true);
            if (sprites.Length == 0)
            {
                Debug.Log("!!!!!!!!!!!!!!!! No Colors To Lerp");
                yield break;
            }

            Color _a = sprites[0].color;

            do
            {
                foreach (var spriteRender in sprites)
                {
                    if (spriteRender.GetComponent<ColorLimit>())
                    {
                        var cl = spriteRender.GetComponent<ColorLimit>();

                        if (cl.staticColor != new Color(0, 0, 0, 0))
                        {
                            spriteRender.color = Color.Lerp(spriteRender.color, cl.staticColor, Time.deltaTime * _speed);
                        }
                    }
                    else
                    {
                        spriteRender.color = Color.Lerp(spriteRender.color, _col, Time.deltaTime * _speed);
                    }
                }
                // The loop ends when the first renderer's colour equals _col; the other renderers
                // are not checked.
                _a = sprites[0].color;

                yield return new WaitForEndOfFrame();
            }
            while (_a != _col);
            yield break;
        }


        /// <summary>
        /// Returns 0 to _max - 1 in random order by sorting on random keys, so 4 could give {2, 0,
        /// 3, 1}. A _max of 0 gives an empty array.
        /// </summary>
        public static int[] GenerateRandomMas(int _max)
        {
            System.Random _random = new System.Random();
            return Enumerable.Range(0, _max).OrderBy(n => _random.Next()).ToArray();
        }

        /// <summary>
        /// Sets the alpha at once on every Image, SpriteRenderer and Text in the hierarchy and
        /// keeps their RGB; unlike LerpColor, it does not apply ColorLimit.
        /// </summary>
        public static void SetColor(GameObject _go, float _colorTarget_a)
        {
            var spritesUI = _go.GetComponentsInChildren<Image>(true);
            var texts = _go.GetComponentsInChildren<Text>(true);
            var sprites = _go.GetComponentsInChildren<SpriteRenderer>(true);

            foreach (var spriteUI in spritesUI)
            {
                spriteUI.color = new Color(spriteUI.color.r, spriteUI.color.g, spriteUI.color.b, _colorTarget_a);
            }

            foreach (var spriteRender in sprites)
            {
                spriteRender.color = new Color(spriteRender.color.r, spriteRender.color.g, spriteRender.color.b, _colorTarget_a);
            }
            foreach (var text in texts)
            {
                text.color = new Color(text.color.r, text.color.g, text.color.b, _colorTarget_a);
            }
        }

        /// <summary>
        /// Overwrites the whole colour, alpha included, on the same three kinds of component.
        /// </summary>
        public static void SetColor(GameObject _go, Color _targetCol)
        {
            var spritesUI = _go.GetComponentsInChildren<Image>(true);
            var texts = _go.GetComponentsInChildren<Text>(true);
            var sprites = _go.GetComponentsInChildren<SpriteRenderer>(true);

            foreach (var spriteUI in spritesUI)
            {
                spriteUI.color = _targetCol;
            }

            foreach (var text in texts)
            {
                text.color = _targetCol;
            }

            foreach (var spriteRender in sprites)
            {
                spriteRender.color = _targetCol;
            }
        }

        /// <summary>
        /// Loads the prefab from Resources on each call and places it at the screen centre, 10
        /// units in front of the main camera, because ScreenToWorldPoint reads z as the distance
        /// from the camera.
        /// </summary>
        public static void PushEffectFireworks()
        {
            GameObject effect = Resources.Load("Effects/EffectsFireworks") as GameObject;
			Object.Instantiate(effect, Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * .5f, Screen.height * .5f, 10)), Quaternion.identity);
        }

        /// <summary>
        /// Reads the number in parentheses at the end of a name: "Item (3)" becomes "3)", then "3",
        /// then 3. Without a parenthesis IndexOf returns -1, so the whole name is parsed, and text
        /// that does not parse yields 0.
        /// </summary>
        public static int GetNumberFromName(string itemName)
        {
            int itemOfChilds = 0;

            string itemTextNumber = itemName.Substring(itemName.IndexOf("(") + 1);
            itemTextNumber = itemTextNumber.Replace(")", string.Empty);

            int.TryParse(itemTextNumber, out itemOfChilds);

            return itemOfChilds;
        }
    }
}
