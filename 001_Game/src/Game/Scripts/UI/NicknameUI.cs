/*
 * Binds an input field to the saved player name. The field starts with the stored name, and every
 * edit is written back and saved at once.
 */
using Game.Scripts.Controllers;
using GeneralPackage;
using TMPro;
using UnityEngine;

namespace Game.Scripts.UI
{
    public class NicknameUI : MonoBehaviour
    {
        [SerializeField] private TMP_InputField _inputField;

        private void Awake()
        {
            Init();
        }

        private void Init()
        {
            // The saved name is shown before listening, so showing it does not save it again.
            _inputField.text = SaveManager.GameState.GeneralState.PlayerName;
            _inputField.onValueChanged.AddListener(OnValueChanged);
        }

        private void OnValueChanged(string newValue)
        {
            SaveManager.GameState.GeneralState.PlayerName = newValue;
            // Save runs on each change, so partial names typed along the way are stored too.
            SaveManager.Save();
        }

        private void OnDestroy()
        {
            _inputField.onValueChanged.RemoveAllListeners();
        }
    }
}
