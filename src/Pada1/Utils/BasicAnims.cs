/*
 * Coroutine helpers that move a position, scale, rotation or image color in a straight line from a
 * start value to an end value over a given number of seconds, one step per frame. When time runs
 * out they set the exact end value and call an optional callback. The two public move helpers
 * differ only in whether they read and write the Transform position or the Rigidbody2D position.
 * Both hand their setter to one private loop as a delegate. Callers must run the returned
 * enumerator with StartCoroutine.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Pada1.Utils {
    public class BasicAnims {

        public static IEnumerator GoToCoroutine<T>(T component, Vector3 endPosition, float seconds, System.Action<T> callback = null) where T : MonoBehaviour
        {
            // The start position is captured when the enumerator is created, not when the
            // coroutine first runs.
            return GoToCoroutine<T>(component, component.transform.position, endPosition, seconds, delegate (Vector3 v) {
                component.transform.position = v;
            }, callback);
        }

        public static IEnumerator RB2DGoToCoroutine<T>(T component, Vector3 endPosition, float seconds, System.Action<T> callback = null) where T : MonoBehaviour
        {
            // Needs a Rigidbody2D on the same object. The Vector3 passed to the setter is narrowed
            // to a Vector2 when assigned, so z is dropped.
            Rigidbody2D rb = component.GetComponent<Rigidbody2D>();
            return GoToCoroutine<T>(component, rb.position, endPosition, seconds, delegate (Vector3 v) {
                rb.position = v;
            }, callback);
        }

        private static IEnumerator GoToCoroutine<T>(T component, Vector3 startPosition, Vector3 endPosition, float seconds, System.Action<Vector3> move, System.Action<T> callback = null) where T : MonoBehaviour
        {
            float initTime = Time.time;
            float endTime = initTime + seconds;

            // The interpolation factor runs from 0 toward 1. For example, with seconds = 2, one
            // second in gives 0.5. If seconds is 0, the loop is skipped and the end value is set
            // at once.
            while (Time.time < endTime) {
                move(Vector3.Lerp(startPosition, endPosition, (Time.time - initTime) / seconds));
                yield return 0;
            }
            // The last frame inside the loop stops short of factor 1, so this final set is what
            // lands exactly on the end value.
            move(endPosition);

            if (callback != null)
            {
                callback(component);
            }
        }

        public static IEnumerator ScaleAnimCoroutine(Transform t, Vector3 initScale, Vector3 endScale, float seconds, System.Action<Transform> callback = null) {
            float initTime = Time.time;
            float endTime = initTime + seconds;

            // The start value is applied right away so the first frame shows it before any time
            // passes.
            t.localScale = initScale;

            while (Time.time < endTime) {
                t.localScale = Vector3.Lerp(initScale, endScale, (Time.time - initTime) / seconds);
                yield return 0;
            }

            t.localScale = endScale;

            if (callback != null) {
                callback(t);
            }
        }

        public static IEnumerator RotationAnimCoroutine(Transform t, Quaternion initRotation, Quaternion endRotation, float seconds, System.Action<Transform> callback = null) {
            float initTime = Time.time;
            float endTime = initTime + seconds;

            t.localRotation = initRotation;

            while (Time.time < endTime) {
                t.localRotation = Quaternion.Lerp(initRotation, endRotation, (Time.time - initTime) / seconds);
                yield return 0;
            }

            t.localRotation = endRotation;

            if (callback != null) {
                callback(t);
            }
        }

        public static IEnumerator ColorAnimCoroutine(Image image, Color initColor, Color endColor, float seconds, System.Action<Image> callback = null)
        {
            Debug.Log("Anim");

            float initTime = Time.time;
            float endTime = initTime + seconds;

            image.color = initColor;

            while (Time.time < endTime)
            {
                image.color = Color.Lerp(initColor, endColor, (Time.time - initTime) / seconds);
                yield return 0;
            }

            image.color = endColor;

            if (callback != null)
            {
                callback(image);
            }
        }
    }
}
