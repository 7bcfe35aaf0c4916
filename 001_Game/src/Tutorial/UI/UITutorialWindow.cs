/*
 * Shows tutorial popups made of a text and an image. Init builds a page and activates the window.
 * The close button runs the page's OnClose, then shows the next queued page in order or hides the
 * window when the queue is empty.
 */
using System;
using System.Collections.Generic;
using Tutorial.UI.Data;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Tutorial.UI
{
    public class UITutorialWindow : MonoBehaviour
    {
        [SerializeField] private Button _closeBtn;
        [SerializeField] private TextMeshProUGUI _text;
        [SerializeField] private Image _image;
        
        private Queue<ShowUITutorialData> _datas;
        private ShowUITutorialData _currentData;

        private void Awake()
        {
            _datas = new Queue<ShowUITutorialData>();
            
            // The window starts hidden; Init is what activates it.
            Hide();
            
            _closeBtn.onClick.AddListener(Close);
        }

        public void Init(string text, Sprite sprite, Action onClose)
        {
            // The new page replaces the current one at once instead of going through the queue.
            _currentData = new ShowUITutorialData { Text = text, Sprite = sprite, OnClose = onClose };

            Init();
        }

        private void AddData(ShowUITutorialData newData)
        {
            _datas.Enqueue(newData);
        }

        private bool TryShowNext()
        {
            // An empty queue returns false, and Close then hides the window.
            if (_datas.Count <= 0)
            {
                return false;
            }

            _currentData = _datas.Dequeue();
            Init();
            
            return true;
        }

        private void Init()
        {
            SetContent();
            Show();
        }

        private void SetContent()
        {
            _text.text = _currentData.Text;
            _image.sprite = _currentData.Sprite;
        }

        private void Show()
        {
            gameObject.SetActive(true);
        }

        private void Hide()
        {
            gameObject.SetActive(false);
        }

        private void Close()
        {
            // The closing page's callback runs before _currentData is overwritten by the next
            // queued page.
            _currentData.Clear();
            if (!TryShowNext())
            {
                Hide();
            }
        }

        private void OnDestroy()
        {
            _closeBtn.onClick.RemoveListener(Close);
        }
    }
}
