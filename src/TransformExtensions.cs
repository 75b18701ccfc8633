/*
 * Extension methods that start tweens on a Transform or GameObject. Each one makes sure the object
 * carries a TransformItem component, adding it on first use, and hands the request to that
 * component. The component runs the tween as a coroutine. A new request of the same kind stops the
 * running one, while moving, rotating, scaling and colour fades run side by side.
 */
using UnityEngine;

public static class TransformExtensions
{
    /// <summary>
    /// Eases toward the target's position, covering a fraction of the remaining gap each frame, so
    /// movement slows near the end.
    /// </summary>
    public static void MoveTo(this Transform _from, Transform _to, float _speed = 1f)
    {
        // The component is added only once, and later calls of any method here reuse it and its
        // running coroutines.
        if (!_from.GetComponent<TransformItem>())
        {
            _from.gameObject.AddComponent<TransformItem>();
        }

        TransformItem Item = _from.GetComponent<TransformItem>();
        Item.MoveToCorrectPlace(_from, _to, _speed);
    }
    /// <summary>
    /// Moves at a constant speed of _speed world units per second and stops exactly on the target.
    /// </summary>
    public static void MoveTowardsTo(this Transform _from, Transform _to, float _speed = 1f)
    {
        if (!_from.GetComponent<TransformItem>())
        {
            _from.gameObject.AddComponent<TransformItem>();
        }

        TransformItem Item = _from.GetComponent<TransformItem>();
        Item.MoveToCorrectPlaceTowards(_from, _to, _speed);
    }

    /// <summary>
    /// Follows the target transform's rotation, reading it again every frame, so a moving target is
    /// tracked.
    /// </summary>
    public static void Rotate(this Transform _from, Transform _to, float _speed = 1f)
    {
        if (!_from.GetComponent<TransformItem>())
        {
            _from.gameObject.AddComponent<TransformItem>();
        }

        TransformItem Item = _from.GetComponent<TransformItem>();
        Item.Rotate(_from, _to, _speed);
    }
    /// <summary>
    /// _to holds Euler angles in degrees, turned into a fixed rotation.
    /// </summary>
    public static void Rotate(this Transform _from, Vector3 _to, float _speed = 1f)
    {
        if (!_from.GetComponent<TransformItem>())
        {
            _from.gameObject.AddComponent<TransformItem>();
        }

        TransformItem Item = _from.GetComponent<TransformItem>();
        Item.Rotate(_from, _to, _speed);
    }

    /// <summary>
    /// Eases localScale toward the given vector.
    /// </summary>
    public static void Scale(this Transform _from, Vector3 _to, float _speed = 1f)
    {
        if (!_from.GetComponent<TransformItem>())
        {
            _from.gameObject.AddComponent<TransformItem>();
        }

        TransformItem Item = _from.GetComponent<TransformItem>();
        Item.Scale(_from, _to, _speed);
    }
    /// <summary>
    /// Uses the other transform's localScale, read every frame.
    /// </summary>
    public static void Scale(this Transform _from, Transform _to, float _speed = 1f)
    {
        if (!_from.GetComponent<TransformItem>())
        {
            _from.gameObject.AddComponent<TransformItem>();
        }

        TransformItem Item = _from.GetComponent<TransformItem>();
        Item.Scale(_from, _to, _speed);
    }

    /// <summary>
    /// Fades only the alpha of every SpriteRenderer under this object, inactive ones included, at
    /// _speed alpha units per second.
    /// </summary>
    public static void LerpColor(this Transform _from, float _colorTarget_a, float _speed = 1f)
    {
        if (!_from.GetComponent<TransformItem>())
        {
            _from.gameObject.AddComponent<TransformItem>();
        }

        TransformItem Item = _from.GetComponent<TransformItem>();
        Item.LerpColor(_from,_colorTarget_a,_speed);
    }

    /// <summary>
    /// Blends full colours; sprites carrying a ColorLimit blend toward their own staticColor
    /// instead.
    /// </summary>
    public static void LerpColor(this Transform _from, Color _col, float _speed = 1f)
    {
        if (!_from.GetComponent<TransformItem>())
        {
            _from.gameObject.AddComponent<TransformItem>();
        }

        TransformItem Item = _from.GetComponent<TransformItem>();
        Item.LerpColor(_from, _col, _speed);
    }

    public static void LerpColor(this GameObject _from, float _colorTarget_a, float _speed = 1f)
    {
        if (!_from.GetComponent<TransformItem>())
        {
            _from.gameObject.AddComponent<TransformItem>();
        }

        TransformItem Item = _from.GetComponent<TransformItem>();
        Item.LerpColor(_from.transform, _colorTarget_a, _speed);
    }

    /// <summary>
    /// Fades UI Image and Text components instead of sprites.
    /// </summary>
    public static void LerpColorUI(this GameObject _from, float _colorTarget_a, float _speed = 1f)
    {
        if (!_from.GetComponent<TransformItem>())
        {
            _from.gameObject.AddComponent<TransformItem>();
        }

        TransformItem Item = _from.GetComponent<TransformItem>();
        Item.LerpColorUI(_from.transform, _colorTarget_a, _speed);
    }

}
