/*
 * Shows a consent window whose OK button closes and destroys it and then calls the callback given
 * to Init. The other two buttons open the privacy policy URL from shared settings and the
 * terms-of-use URL set in the inspector. Init must run first, since listeners are attached only
 * there.
 */
using GeneralPackage.Scripts.Common;
using UnityEngine;
using UnityEngine.UI;

public class GDPRWindowUI : MonoBehaviour
{
    [SerializeField] private Button okButton;
    [SerializeField] private Button privacyPolicyButton;
    [SerializeField] private Button termsOfUseButton;
    [SerializeField] private string urlTermsOfUse;

    private System.Action _onOk;
    
    public void Init(System.Action onOk)
    {
        _onOk = onOk;
        okButton.onClick.AddListener(OnOkButtonClicked);
        privacyPolicyButton.onClick.AddListener(OnPrivacyPolicyButtonClicked);
        termsOfUseButton.onClick.AddListener(OnTermsOfUseButtonClicked);
    }

    private void OnOkButtonClicked()
    {
        // Close runs before the callback, so every listener is removed and destruction is
        // requested before the caller reacts.
        Close();
        _onOk?.Invoke();
    }

    private void OnPrivacyPolicyButtonClicked()
    {
        Application.OpenURL(GeneralSettings.Instance.PrivacyPolicyUrl);
    }

    private void OnTermsOfUseButtonClicked()
    {
        Application.OpenURL(urlTermsOfUse);
    }

    private void Close()
    {
        okButton.onClick.RemoveListener(OnOkButtonClicked);
        privacyPolicyButton.onClick.RemoveListener(OnPrivacyPolicyButtonClicked);
        termsOfUseButton.onClick.RemoveListener(OnTermsOfUseButtonClicked);
        Destroy(gameObject);
    }
}
