/*
 * Wires the button to Test.TryFinishMap on Awake and removes that listener on destroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestTryFinishMapButton : MonoBehaviour
{
    [SerializeField] private Button _button;


    private void Awake()
    {
        _button.onClick.AddListener(Test.TryFinishMap);
    }

    private void OnDestroy()
    {
        _button.onClick.RemoveListener(Test.TryFinishMap);
    }
}
