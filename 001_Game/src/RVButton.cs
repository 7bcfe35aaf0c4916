using System;
using GeneralPackage.Scripts.Ads;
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

    /// <summary>
    /// Buttons placed in a scene or a prefab get no Init call, so their click is wired here.
    /// </summary>
    private void Awake()
    {
        Init(_followPoint);
    }

    /// <summary>
    /// Wires the click once, however often it is called; a null follow point leaves the button
    /// where it is.
    /// </summary>
    public void Init(Transform followPoint)
    {
        _transform = transform;
        _followPoint = followPoint;

        _startRVButton.onClick.RemoveListener(OnStartRVButtonClick);
        _startRVButton.onClick.AddListener(OnStartRVButtonClick);
    }

    public void SetContent(Action onRVSuccessfully, string placement, string source, string itemId, double value)
    {
        _onRVSuccessfully = onRVSuccessfully;
        _placement = placement;
        _source = source;
        _itemId = itemId;
        _value = value;
    }

    public void Show(bool withAnimation = true)
    {
        IsShow = true;
        gameObject.SetActive(true);

        if (withAnimation)
            _scaleUpObject.ScaleUp();
        else
            _scaleUpObject.ForceScaleUp();

        if (_animator != null && !string.IsNullOrEmpty(_startAnim))
            _animator.Play(_startAnim);
    }

    /// <summary>
    /// The button goes at once, so it can't be tapped while it shrinks.
    /// </summary>
    public void Hide(bool withAnimation = true)
    {
        IsShow = false;

        if (withAnimation)
            _scaleUpObject.ScaleDown();
        else
            _scaleUpObject.ForceScaleDown();

        gameObject.SetActive(false);
    }

    public void SetUnlock(bool isUnlock)
    {
        _isLock = !isUnlock;
    }

    public void SetAdditionalText(string text)
    {
        _additionalText.text = text;
    }

    public void SetIcon(Sprite icon)
    {
        _icon.sprite = icon;
    }

    private void LateUpdate()
    {
        // Subclasses get their per-frame time through OnLateUpdate; deltaTime is already scaled by
        // timeScale.
        OnLateUpdate(Time.deltaTime);
    }

    /// <summary>
    /// Override hook called from LateUpdate every frame while the component is enabled.
    /// </summary>
    protected virtual void OnLateUpdate(float deltaTime)
    {
        if (_followPoint != null)
            _transform.position = _followPoint.position;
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

    /// <summary>
    /// A locked button shows no video; the reward comes through the content's callback once the
    /// video is watched.
    /// </summary>
    private void OnStartRVButtonClick()
    {
        if (_isLock)
            return;

        AdsController.SetAdsData(new AdsData { Place = _placement, Source = _source, ItemId = _itemId, Value = _value });
        AdsController.Instance.AdsRewardedLogic.ActivateWithRewardedVideo(_onRVSuccessfully, _placement, _source, _itemId, _value);
    }
}
