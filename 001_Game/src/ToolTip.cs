/*
 * Floats a text popup upward from a randomized start point. Show picks the point, sets the text
 * and shows the view. StartMove then scales the popup in from zero and eases it up by _distance.
 * When the move ends, End waits 70% of _lifeTime and then fades the view out over the remaining
 * 30%.
 */
using DG.Tweening;
using GeneralPackage.Scripts.UI;
using TMPro;
using UnityEngine;

public class ToolTip : ActivateView
{
    [SerializeField] private TextMeshProUGUI _text;
    [SerializeField] private float _distance;
    [SerializeField] private float _lifeTime;
    [SerializeField] private AnimationCurve _moveCurve;
    [SerializeField] private bool _canReuse = false;
    private Vector3 _startPosition;
    private Coroutine _endCoroutine;

    public void Show(string text, Vector3 startPosition)
    {
        var pos = startPosition;
        // The start point shifts by up to one unit either side in x, and up to one unit upward in
        // y.
        pos.x = Random.Range(startPosition.x - 1, startPosition.x + 1);
        pos.y = Random.Range(startPosition.y, startPosition.y + 1);
        _startPosition = pos;
        Show(text);
    }

    private void Show(string text)
    {
        _text.text = text;
        base.Show();
        transform.localScale = Vector3.zero;
        transform.position = _startPosition;
        StartMove();
    }

    private void StartMove()
    {
        // Alpha goes back to 1 because End fades the view to zero.
        View.alpha = 1;
        transform.localScale = Vector3.zero;
        var positionY = _startPosition.y + _distance;

        transform.DOScale(1, 0.2f);
        
        // The rise always takes two seconds, whatever _lifeTime is.
        transform.DOMoveY(positionY, 2)
            .SetEase(_moveCurve)
            .OnComplete(() => _endCoroutine = StartCoroutine(End()));
    }

    private System.Collections.IEnumerator End()
    {
        yield return new WaitForSecondsRealtime(_lifeTime * 0.7f);
        View.DOFade(0, _lifeTime * 0.3f);
        yield return new WaitForSecondsRealtime(_lifeTime * 0.3f);
        Clear();
    }

    private void Clear()
    {
        if(_endCoroutine != null)
            StopCoroutine(_endCoroutine);
    }

    private void OnDestroy()
    {
        // This kills the tweens on the transform; the fade tween targets View instead.
        transform.DOKill();
        Clear();
    }

    private void LogValue(float value)
    {
        Debug.Log("     value:" + value.ToString());
    }
}
