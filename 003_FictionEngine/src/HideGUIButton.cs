/*
 * Clicking the button toggles a faded canvas: one click rewinds its fade and stops its CanvasGroup
 * blocking raycasts, the next plays it and restores them. The button is disabled while a popup is
 * displayed and re-enabled once that popup is validated.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class HideGUIButton : MonoBehaviour {
    public Helper.Animation.CanvasFade _canvasReceiver = default;
    CanvasGroup _group = default;
    Button _button = default;
    /// <summary>
    /// Starts true, so the first click rewinds the fade.
    /// </summary>
    bool _visible = true;

    void Awake() {
        _button = GetComponent<Button>();
        // Requires _canvasReceiver to be assigned before Awake.
        _group = _canvasReceiver.GetComponent<CanvasGroup>();
    }

    void Start() {
        Helper.Utilities.Popup.instance.OnDisplay += OnDisplayPopup;
        Helper.Utilities.Popup.instance.OnValidation += OnValidationPopup;
    }

    public void onClick() {
        if(_visible) {
            _canvasReceiver.Rewind();
            _group.blocksRaycasts = false;
        }
        else {
            _canvasReceiver.Play();
            _group.blocksRaycasts = true;
        }

        _visible = !_visible;
    }

    void OnDisplayPopup() {
        _button.interactable = false;
    }

    void OnValidationPopup() {
        _button.interactable = true;
    }
}
