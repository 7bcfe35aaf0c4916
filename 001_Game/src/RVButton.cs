using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RVButton : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI _additionalText;
    [SerializeField] private ScaleUpObject _scaleUpObject;
    [SerializeField] private Button _startRVButton;
    [SerializeField] private Transform _additiveViewDummy;
    [SerializeField] private Image _icon;
    [SerializeField] private bool _isSendRVImpressionEvent;
    [SerializeField] private Animator _animator;
    [SerializeField] private string _startAnim;

    /// <summary>
    /// Lock state, kept separately from whether the button is shown.
    /// </summary>
    private bool _isLock;
    private Transform _transform;
    private Transform _followPoint;
    private string _placement;
    private string _source;
    private string _itemId;
    private double _value;
    private Action _onRVSuccessfully;

    /// <summary>
    /// Only this class can change it, so callers read visibility here and cannot set it.
    /// </summary>
    public bool IsShow { get; private set; }
    public Transform AdditiveViewDummy => _additiveViewDummy;

    public void Init(Transform followPoint)
    {
    }

    public void SetContent(Action onRVSuccessfully, string placement, string source, string itemId, double value)
    {
    }

    public void Show(bool withAnimation = true)
    {
    }

    public void Hide(bool withAnimation = true)
    {
    }

    public void SetUnlock(bool isUnlock)
    {
    }

    public void SetAdditionalText(string text)
    {
    }

    public void SetIcon(Sprite icon)
    {
    }

    private void LateUpdate()
    {
        // Subclasses get their per-frame time through OnLateUpdate; with deltaTime 0.02 and
        // timeScale 0.5 they receive 0.01.
        OnLateUpdate(Time.deltaTime * Time.timeScale);
    }

    /// <summary>
    /// Override hook called from LateUpdate every frame while the component is enabled.
    /// </summary>
    protected virtual void OnLateUpdate(float deltaTime)
    {
    }

    public void SetValue(double value)
    {
        // Replaces the value given in SetContent; the latest call wins.
        _value = value;
    }

    public void SetItemId(string itemId)
    {
        // Replaces the item id given in SetContent; the latest call wins.
        _itemId = itemId;
    }

    private void OnstartRVButtonClick()
    {
    }
}
