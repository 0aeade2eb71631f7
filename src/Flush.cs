/*
 * Makes an image blink by fading its alpha up and down every half second, for as long as the
 * component is enabled. Disabling the component stops the coroutine, and enabling it starts a new
 * one.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Flush : MonoBehaviour
{
    [SerializeField] private Image _image;

    private Coroutine _flushRoutine;

    private void OnEnable()
    {
        _flushRoutine = StartCoroutine(DoFlush());
    }

    private void OnDisable()
    {
        if (_flushRoutine != null)
        {
            StopCoroutine(_flushRoutine);
            _flushRoutine = null;
        }
    }

    private IEnumerator DoFlush()
    {
        var wfs = new WaitForSeconds(0.5f);
        while (true)
        {
            // Each fade lasts as long as the wait that follows it, so each fade has its full half
            // second before the next starts; the true argument makes the fade ignore
            // Time.timeScale.
            _image.CrossFadeAlpha(1f, 0.5f, true);
            yield return wfs;
            _image.CrossFadeAlpha(0f, 0.5f, true);
            yield return wfs;
        }
    }
}
