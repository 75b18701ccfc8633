using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace PathologicalGames
{
    /// <summary>
    /// Constraint framework base class.
    /// </summary>
    [ExecuteInEditMode]
    [AddComponentMenu("")]
    public class ConstraintFrameworkBaseClass : MonoBehaviour
    {
        /// <summary>
        /// Any group awake functionality.
        /// </summary>
        protected virtual void Awake()
        {}

        /// <summary>
        /// Called when gameObject.SetActive(true) is called or enabled via the Editor.
        /// </summary>
        protected virtual void OnEnable()
        {
            // Each enable starts a new loop; with ExecuteInEditMode this also runs in the editor.
            InitConstraint();
        }

        /// <summary>
        /// Called when gameObject.SetActive(false) is called or disabled via the Editor.
        /// </summary>
        protected virtual void OnDisable()
        {
            // Stopping by name works only because the loop was started with the string overload.
            StopCoroutine("Constrain");
        }

        /// <summary>
        /// Start Constraining.
        /// </summary>
        protected virtual void InitConstraint()
        {
            // Must stay the string overload with this exact name so OnDisable can stop it.
            StartCoroutine("Constrain");
        }

        /// <summary>
        /// Coroutine Loop/Enumerator that handles the constraints.
        /// </summary>
        /// <returns>The constrain.</returns>
        protected virtual IEnumerator Constrain()
        {
            // Calls OnConstraintUpdate once per frame until disabled; subclasses override the
            // callback, not the loop.
            while (true)
            {
                OnConstraintUpdate();
                yield return null;
            }
        }

        /// <summary>
        /// Callback for each Constrain pass.
        /// </summary>
        protected virtual void OnConstraintUpdate()
        {
        }
    }
}
