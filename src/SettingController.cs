/*
 * Settings screen that binds a sensitivity slider and a sound toggle to stored values. InitState
 * loads the values into the controls, and each change is written straight back.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingController : AbsExtraScreenController
{
    [SerializeField]
    private Slider sliderSensitivity;
    [SerializeField]
    private Toggle tglSound;

    public override void InitConstant()
    {
        base.InitConstant();
        sliderSensitivity.maxValue = DataConfig.MAX_SENSITIVITY;
        // InitState runs before the listeners are added, so loading the stored values does not
        // fire OnChangeSensitivity or OnToggleSound.
        InitState();
        sliderSensitivity.onValueChanged.AddListener(OnChangeSensitivity);
        tglSound.onValueChanged.AddListener(OnToggleSound);
    }

    public override void InitState()
    {
        base.InitState();
        sliderSensitivity.value = dataController.UserProfile.dataPlayer.sensitivity;
        // The toggle shows whether sound is on, which is the inverse of quiet mode.
        tglSound.isOn = !AudioAssistant.instance.quiet_mode;
    }

    public void OnChangeSensitivity(float value)
    {
        dataController.UserProfile.UpdateSensitivity(value);
    }

    public void OnToggleSound(bool isOn)
    {
        AudioAssistant.instance.quiet_mode = !isOn;
    }
}
